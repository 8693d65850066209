/*
 * Runs the kitchen level: Update polls the shared GameManager counters every frame and, from them,
 * picks which hint button shows, reveals the handkerchief, swaps the sink for its highlighted
 * version and finally shows the completion window. The hint buttons light up their objects for 1.5
 * seconds through OFFHint. SinkStage opens the dish-washing menu. When that menu's NextStage sets
 * DiningSceneUnlocked and CheckforFirstUpdate, the completion block here fires once. NextStage
 * here zeroes the counters and clears CheckforFirstUpdate before going to level selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Kitchen-level menu. Update reads the shared GameManager counters every frame, and one-shot bool
/// latches keep each milestone from firing more than once.
/// </summary>
public class SceneTwo : BaseMenu
{
    /// <summary>
    /// Latch so the handkerchief is enabled at most once per scene instance.
    /// </summary>
    public bool InvokeCheck;
    /// <summary>
    /// Latch so the sink highlight, its particles and its sound run at most once.
    /// </summary>
    public bool SinkHighlightCheck;
    /// <summary>
    /// Latch so the completion window, sound and Rate Us check run at most once.
    /// </summary>
    public bool LoadingSceneCheck;
    public GameObject Hankerchief;
    public GameObject Crockery;
    public GameObject Garbage;
    public GameObject CupboardItems;
    public GameObject HintOne;
    public GameObject HintTwo;
    public GameObject HintThree;
    public GameObject HintFour;
    public GameObject FridgeHint;
    public GameObject KitchenCounterHint;
    public GameObject SinkHighlight;
    public GameObject Sink;
    public GameObject NextStageButton;
    public GameObject SinkText;
    public GameObject ObjectiveWindow;
    public GameObject Particles;
    public GameObject CongratulationsWindow;
    int count;
    public GameObject RateUs;

    void Start()
    {
        ObjectiveWindow.SetActive(true);
        GA_Analytics.LogScreen("LevelTwo");
        count = 0;
        Singleton<SoundManager>.Instance.PlayBackGround((int)ESoundTypes.LevelsBackgroundMusic);
    }

    void Update()
    {
        // Completion needs all three flags. CheckforFirstUpdate is set by
        // SceneTwoDishWashing.NextStage and cleared by NextStage here, and LoadingSceneCheck stops
        // a repeat in the same instance.
        if (Singleton<GameManager>.Instance.DiningSceneUnlocked && !LoadingSceneCheck && Singleton<GameManager>.Instance.CheckforFirstUpdate)
        {
            CongratulationsWindow.SetActive(true);
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            // Waits two seconds in HideWindow, then may offer Rate Us.
            StartCoroutine(HideWindow());
            LoadingSceneCheck = true;
            HintOne.SetActive(false);
            HintTwo.SetActive(false);
            HintThree.SetActive(false);
            HintFour.SetActive(false);
            NextStageButton.SetActive(true);
            SinkText.SetActive(false);
            Sink.SetActive(true);
            SinkHighlight.SetActive(false);
        }
        // Two removed stains hide the plain sink and show the highlighted one. CheckForSink is
        // raised on GameManager for other code to read.
        if (Singleton<GameManager>.Instance.StainsRemoved >= 2 && !SinkHighlightCheck)
        {
            Debug.Log("Update 2");
            SinkHighlightCheck = true;
            Sink.SetActive(false);
            Particles.SetActive(true);
            SinkHighlight.SetActive(true);
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            SinkText.SetActive(true);
            Debug.Log("Sink Scene is on");
            Singleton<GameManager>.Instance.CheckForSink = true;
        }

        #region Hand kerchief Work
        // Unlike the hint chain below, this check needs ItemsForHankerchief to equal exactly 8,
        // not at least 8.
        if (Singleton<GameManager>.Instance.SceneTwoCrockeryPlaced >= 2 && Singleton<GameManager>.Instance.SceneTwoCupsPlaced >= 2 && Singleton<GameManager>.Instance.ItemsForHankerchief == 8 && !InvokeCheck)
        {
            InvokeCheck = true;
            Hankerchief.SetActive(true);
        }
        // The furthest stage reached picks the hint. For example, items 8, cups 2 and crockery 1
        // fall to the second branch, which shows HintThree. Items 5 match no branch, so the hints
        // keep their current state, and HintOne is never switched on here.
        if (Singleton<GameManager>.Instance.SceneTwoCrockeryPlaced >= 2 && Singleton<GameManager>.Instance.SceneTwoCupsPlaced >= 2 && Singleton<GameManager>.Instance.ItemsForHankerchief >= 8)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(false);
            HintThree.SetActive(false);

            // Once dining is unlocked, no hint remains, so HintFour stays hidden.
            if (Singleton<GameManager>.Instance.DiningSceneUnlocked)
            {
                HintFour.SetActive(false);
            }
            else
            {
                HintFour.SetActive(true);
            }
        }
        else if (Singleton<GameManager>.Instance.SceneTwoCupsPlaced >= 2 && Singleton<GameManager>.Instance.ItemsForHankerchief >= 8)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(false);
            HintThree.SetActive(true);
            HintFour.SetActive(false);
        }
        else if (Singleton<GameManager>.Instance.ItemsForHankerchief >= 8)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(true);
            HintThree.SetActive(false);
            HintFour.SetActive(false);
        }
        #endregion

    }

    IEnumerator HideWindow()
    {
        yield return new WaitForSeconds(2f);
        // GetInt returns 0 for a missing key, so the prompt shows on each completion until
        // YesRateUs stores 1.
        if (PlayerPrefs.GetInt("RateUs") == 0)
        {
            RateUs.SetActive(true);

        }
    }
    /// <summary>
    /// Opens the store page, then records and saves the flag at once so HideWindow stops offering
    /// the prompt.
    /// </summary>
    public void YesRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fun.messy.house.cleanup&hl=en");
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
        RateUs.SetActive(false);
    }
    public void CloseObjectiveWindow()
    {
        ObjectiveWindow.SetActive(false);
    }
    /// <summary>
    /// Needs Garbage to have at least 8 children, each with a child named HintChild. Otherwise
    /// GetChild or the null from Find throws partway through.
    /// </summary>
    public void HintOneFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        for (int i = 0; i < 8; i++)
        {
            Garbage.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
        }
        HintOne.transform.Find("Text").gameObject.SetActive(true);
        StartCoroutine(OFFHint());
    }
    public void HintTwoFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        for (int i = 0; i < 2; i++)
        {
            CupboardItems.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
        }
        HintTwo.transform.Find("Text").gameObject.SetActive(true);
        StartCoroutine(OFFHint());
    }
    public void HintThreeFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        for (int i = 0; i < 2; i++)
        {
            Crockery.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
        }
        HintThree.transform.Find("Text").gameObject.SetActive(true);
        StartCoroutine(OFFHint());
    }
    public void HintFourFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        FridgeHint.SetActive(true);
        KitchenCounterHint.SetActive(true);
        HintFour.transform.Find("Text").gameObject.SetActive(true);
        StartCoroutine(OFFHint());
    }
    /// <summary>
    /// Hides every hint marker and text, whichever button started it. A second hint pressed within
    /// 1.5 seconds is cut short by the first coroutine's timeout.
    /// </summary>
    IEnumerator OFFHint()
    {
        yield return new WaitForSeconds(1.5f);
        HintOne.transform.Find("Text").gameObject.SetActive(false);
        HintTwo.transform.Find("Text").gameObject.SetActive(false);
        HintThree.transform.Find("Text").gameObject.SetActive(false);
        HintFour.transform.Find("Text").gameObject.SetActive(false);
        for (int i = 0; i < 8; i++)
        {
            Garbage.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }
        for (int i = 0; i < 2; i++)
        {
            CupboardItems.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }
        for (int i = 0; i < 2; i++)
        {
            Crockery.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }
        FridgeHint.SetActive(false);
        KitchenCounterHint.SetActive(false);
    }
    /// <summary>
    /// Opens the dish-washing menu. Its NextStage later sets the flags that the completion block in
    /// Update reads.
    /// </summary>
    public void SinkStage()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SceneTwoDishWashing);
    }
    /// <summary>
    /// Resets the level counters so a replay starts from zero. Clearing CheckforFirstUpdate keeps
    /// the completion block from firing on the next visit.
    /// </summary>
    public void NextStage()
    {
        Singleton<GameManager>.Instance.SceneTwoCrockeryPlaced = 0;
        Singleton<GameManager>.Instance.SceneTwoCupsPlaced = 0;
        Singleton<GameManager>.Instance.ItemsForHankerchief = 0;
        Singleton<GameManager>.Instance.StainsRemoved = 0;
        Singleton<GameManager>.Instance.CheckforFirstUpdate = false;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[1]);
        Singleton<SoundManager>.Instance.StopBackGround((int)ESoundTypes.LevelsBackgroundMusic);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
}
