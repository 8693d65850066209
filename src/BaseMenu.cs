using UnityEngine;

public class BaseMenu : MonoBehaviour
{
    /// <summary>
    /// Back pops this menu, showing the one beneath as it was left.
    /// </summary>
    public virtual void OnBackBtnPress()
    {
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
