/*
 * Runs the toilet flush screen. SceneOneFlushDroppable raises hint flags and increments
 * ShowerCheck. Update shows each hint and clears its flag, and once ShowerCheck reaches 3 it
 * slides the shower in, a single time. ClickToDoShowerBuisness plays the shower sound and, after 4
 * s, hides the cleaning objects and sets EverythingCleaned. FlushButtonClick needs that flag
 * before it animates the flush, swaps the dirty water for clean water and, 1.2 s later, shows the
 * particles and the next-stage button.
 */
using UnityEngine;

public class SceneOneFlush : BaseMenu
{

    #region Variables
    public bool InvokeCheck;

    public GameObject Shower;
    public GameObject Bubbles;
    public GameObject LiquidCleaner;
    public GameObject LidStains;
    public GameObject CleanWater;
    public GameObject DirtyWater;
    public GameObject FlushButton;
    public GameObject NextStageButton;
    public GameObject GermsCleanerText;
    public GameObject LiquidText;
    public GameObject FoamText;
    public GameObject ShowerText;
    public GameObject FlushButtonText;
    public GameObject Particles;
    #endregion

    #region Built_In Function
    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("FlushScene");
    }

    // Update is called once per frame
    void Update()
    {
        // The check uses >= so it still fires if the count passes three, and InvokeCheck makes it
        // fire only once.
        if (Singleton<GameManager>.Instance.ShowerCheck >= 3 && !InvokeCheck)
        {
            InvokeCheck = true;
            Invoke("ShowerIsOn", 0);
        }
        if (Singleton<GameManager>.Instance.CheckForFlushGermsCleaner)
        {
            LiquidText.SetActive(true);
            Singleton<GameManager>.Instance.CheckForFlushGermsCleaner = false;
        }

        if (Singleton<GameManager>.Instance.CheckForFlushLiquid)
        {
            FoamText.SetActive(true);
            Singleton<GameManager>.Instance.CheckForFlushLiquid = false;
        }
    }
    #endregion

    #region Scene Functions

    public void NextStage()
    {
        // Reset so that a later visit counts the three cleaning steps from zero.
        Singleton<GameManager>.Instance.ShowerCheck = 0;
        Singleton<GameManager>.Instance.FlushSceneDone = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }

    public void ClickOnSpray()
    {
        GermsCleanerText.SetActive(false);
    }

    public void ClickOnLiquid()
    {
        LiquidText.SetActive(false);
    }

    public void ClickOnFoam()
    {
        Debug.Log("Foam click");
        FoamText.SetActive(false);
    }
    public void ShowShowerText()
    {
        ShowerText.SetActive(true);
    }

    public void ShowFlushButton()
    {
        FlushButtonText.SetActive(true);
    }
    #endregion

    #region Public Functions
    public void ShowerIsOn()
    {
        Shower.GetComponent<TweenPosition>().enabled = true;
    }

    public void ClickToDoShowerBuisness()
    {
        ShowerText.SetActive(false);
        Singleton<SoundManager>.Instance.PlayBackGround(3);
        // The shower sound on background channel 3 plays for these 4 s and is stopped in
        // DisableBubblesAndCleaner.
        Invoke("DisableBubblesAndCleaner", 4);
    }

    public void DisableBubblesAndCleaner()
    {
        Singleton<SoundManager>.Instance.StopBackGround(3);
        FlushButton.transform.parent.GetComponent<TweenScale>().enabled = true;
        Shower.SetActive(false);
        Bubbles.SetActive(false);
        LiquidCleaner.SetActive(false);
        LidStains.SetActive(false);
        // Without this flag, FlushButtonClick only plays its sound and hides its hint.
        Singleton<GameManager>.Instance.EverythingCleaned = true;
    }

    public void FlushButtonClick()
    {
        FlushButtonText.SetActive(false);
        // The sound and the hidden hint happen on every click. The animation and water swap happen
        // only after cleaning is finished.
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.FlushSound);
        if (Singleton<GameManager>.Instance.EverythingCleaned)
        {
            FlushButton.GetComponent<Animator>().enabled = true;
            DirtyWater.SetActive(false);
            CleanWater.SetActive(true);
            Invoke("StopFlushButtonAnimation", 1.2f);
        }
    }

    public void StopFlushButtonAnimation()
    {
        Particles.SetActive(true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
        FlushButton.GetComponent<Animator>().enabled = false;
        NextStageButton.SetActive(true);
    }
    #endregion

    public override void OnBackBtnPress()
    {
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SceneOne);

    }
}
