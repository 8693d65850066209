using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the menus as a stack: navigationStack holds the GameState of each open menu, the top one
/// shown.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
    // One prefab for each GameState, in GameState order; each holds the menu class of its state.
    public GameObject[] Menus;
    public Stack<int> navigationStack = new Stack<int>();
    Stack<GameObject> openMenus = new Stack<GameObject>();

    void Start()
    {
        PushMenu(Singleton<GameManager>.Instance.initialState);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            openMenus.Peek().GetComponent<BaseMenu>().OnBackBtnPress();
        }
    }

    /// <summary>
    /// Hides the open menu and opens a new copy of the state's menu, so its Start runs at every
    /// opening.
    /// </summary>
    public void PushMenu(GameManager.GameState state)
    {
        if (openMenus.Count > 0)
        {
            openMenus.Peek().SetActive(false);
        }
        GameObject menu = Instantiate(Menus[(int)state]);
        menu.SetActive(true);
        openMenus.Push(menu);
        navigationStack.Push((int)state);
        Singleton<GameManager>.Instance.GameStateChanged();
    }

    /// <summary>
    /// Closes the open menu and shows again the one beneath it as it was left.
    /// </summary>
    public void PopMenu()
    {
        Destroy(openMenus.Pop());
        navigationStack.Pop();
        openMenus.Peek().SetActive(true);
        Singleton<GameManager>.Instance.GameStateChanged();
    }
}
