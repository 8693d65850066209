/*
 * Accepts an item dropped onto a slot whose object has the same name. It plays a click, raises the
 * slot image's alpha, disables the slot's collider, hides the dragged item and decrements
 * TotalObjectsInSceneOne.
 */
using UnityEngine;
using UnityEngine.UI;
public class SceneOneCorrectDroppable : MonoBehaviour
{

    #region Variables
    public bool IsChangingAlpha;
    #endregion


    #region Public_Function
    public void OnTriggerEnter2D(Collider2D other)
    {

        if (gameObject.name == other.gameObject.name && !IsChangingAlpha)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            IsChangingAlpha = true;
            Color color = GetComponent<Image>().color;
            color.a = 255;
            GetComponent<Image>().color = color;
            GetComponent<BoxCollider2D>().enabled = false;
            other.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.TotalObjectsInSceneOne--;
            IsChangingAlpha = false;
        }

    }

    #endregion
}
