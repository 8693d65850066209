/*
 * Runs the main menu screen. On start it logs the screen to analytics, shows the top banner ad and
 * starts background track 1. The play button pushes the level selection state onto the menu
 * manager, and the back button opens an exit panel whose choices quit the game or close the panel.
 */
using UnityEngine;

public class StartGameScene : BaseMenu {
    public GameObject Exit;
	// Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("MainMenu");
        ConsoliAds.Instance.ShowBanner(ConsoliAds.BannerPos.TOP);
        Singleton<SoundManager>.Instance.PlayBackGround(1);
    }
    public void NextStage() {
        Debug.Log("Next stage button");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
    //call for exit..
    public override void OnBackBtnPress()
    {
        // A back press asks for confirmation instead of quitting right away.
        Exit.SetActive(true);
    }
    public void YesExit()
    {
        Application.Quit();
    }
    public void NoExit()
    {
        Exit.SetActive(false);
    }
    public void MoreApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
    }
}
