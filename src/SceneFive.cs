/*
 * Runs the collar-dressing screen after the cat has been washed. Collars unlocked in earlier
 * sessions are read from PlayerPrefs keys "CatCollar1" to "CatCollar3", and locked ones are
 * unlocked by watching a rewarded video. Item buttons call ShowPurchaseDialogue, which stores the
 * tapped item in GameManager.CatSceneUnlockedItem. The rewarded-video completion event then calls
 * AfterRewardedVideo, which reads that same field, so the dialogue must be opened before the video
 * plays. CheckingItemOut and StopCheckingItemOut swap a previewed collar against
 * GameManager.CatSceneCurrentItem, and Update watches GameManager.CatCleaned, set by
 * SceneFiveDroppable, to reveal the next-stage button.
 */
using System.Collections;
using UnityEngine;
using ConsoliLib;
using UnityEngine.UI;

public class SceneFive : BaseMenu {

    public GameObject PurchaseDialogue , Cat, NextStageButton, ItemsBar;
    public bool NextStageCheck;
    public GameObject VideoNotAvailable, RateUs, TextForSponge, TextForCollar;


    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("LevelFive");
        Singleton<SoundManager>.Instance.PlayBackGround((int)ESoundTypes.LevelsBackgroundMusic);
        // Item bar children are named "1" to "3", matching the saved keys, so key "CatCollar2"
        // holding 1 clears the Lock on child "2".
        for (int i = 1; i <= 3; i += 1)
        {
            if (PlayerPrefs.GetInt("CatCollar" + i) == 1)
            {
                ItemsBar.transform.Find(i.ToString()).transform.Find("Lock").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (Singleton<GameManager>.Instance.CatCleaned && !NextStageCheck)
        {
            // NextStageCheck latches, so the button and rate prompt are activated once rather than
            // every frame, and closing the prompt keeps it closed.
            NextStageCheck = true;
            NextStageButton.SetActive(true);
            // The RateUs key stays 0 until YesRateUs stores 1, so the prompt returns on each wash
            // until the player accepts.
            if(PlayerPrefs.GetInt("RateUs")==0)
            {
                RateUs.SetActive(true);
            }
        }
    }
    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable means AfterRewardedVideo only runs while this
        // screen is enabled, and re-enabling does not add the handler twice.
        ConsoliAds.onRewardedVideoAdCompletedEvent += AfterRewardedVideo;
    }
    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AfterRewardedVideo;

    }
    public void YesUnlock()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[(int)MenuButtons.ExtraButtons]);
        // When no video is ready, a message shows for two seconds and the item stays locked.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable((int)ConsoliConstants.ADZONETYPE.REWARDED))
        {
            ConsoliAds.Instance.ShowRewardedVideo((int)ConsoliConstants.ADZONETYPE.REWARDED);
        }
        else
        {
            VideoNotAvailable.SetActive(true);
            StartCoroutine(HideVideoMessage());
        }
    }
    private IEnumerator HideVideoMessage()
    {
        yield return new WaitForSeconds(2f);
        VideoNotAvailable.SetActive(false);
    }
    /// <summary>
    /// Clears the item's Lock, makes it the worn item, tags the matching cat child "5-Purchased",
    /// shows only its collar and saves the unlock. It depends on CatSceneUnlockedItem having been
    /// set by ShowPurchaseDialogue.
    /// </summary>
    public void AfterRewardedVideo()
    {
        Singleton<GameManager>.Instance.CatSceneUnlockedItem.transform.Find("Lock").gameObject.SetActive(false);
        Singleton<GameManager>.Instance.CatSceneCurrentItem = Singleton<GameManager>.Instance.CatSceneUnlockedItem;
        Cat.transform.Find(Singleton<GameManager>.Instance.CatSceneUnlockedItem.name).gameObject.tag = "5-Purchased";
        // All three collars are hidden first so only one is worn; for item "3", only "Collar3"
        // ends up active.
        Cat.transform.Find("Collar1").gameObject.SetActive(false);
        Cat.transform.Find("Collar2").gameObject.SetActive(false);
        Cat.transform.Find("Collar3").gameObject.SetActive(false);
        Cat.transform.Find("Collar" + Singleton<GameManager>.Instance.CatSceneUnlockedItem.name).gameObject.SetActive(true);
        PlayerPrefs.SetInt("CatCollar" + Singleton<GameManager>.Instance.CatSceneUnlockedItem.name, 1);
        PurchaseDialogue.SetActive(false);
    }
    public void NoUnlock()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[(int)MenuButtons.ExtraButtons]);
        PurchaseDialogue.SetActive(false);
    }
    /// <summary>
    /// Has three outcomes: a saved unlock is worn at once, a cat child already tagged "5-Purchased"
    /// just shows its collar, and any other item opens the purchase dialogue.
    /// </summary>
    public void ShowPurchaseDialogue(GameObject other)
    {
        TextForCollar.SetActive(false);
        Singleton<GameManager>.Instance.CatSceneUnlockedItem = other;
        // The dialogue's three collar previews are cleared so that only the tapped item's collar
        // appears in it.
        PurchaseDialogue.transform.Find("Collar1").gameObject.SetActive(false);
        PurchaseDialogue.transform.Find("Collar2").gameObject.SetActive(false);
        PurchaseDialogue.transform.Find("Collar3").gameObject.SetActive(false);
        if(PlayerPrefs.GetInt("CatCollar" + other.name) != 1)
        {
            // The tag counts as owned even without the saved flag, so no dialogue opens.
            if(Cat.transform.Find(other.gameObject.name).tag == "5-Purchased")
            {
                Cat.transform.Find("Collar" + other.name).gameObject.SetActive(true);
            }
            else
            {
                PurchaseDialogue.transform.Find("Collar" + other.gameObject.name).gameObject.SetActive(true);
                PurchaseDialogue.SetActive(true);
            }
           
        }
        else
        {
            // This repeats the wearing steps of AfterRewardedVideo without clearing the Lock,
            // which Start already did for saved items, and without saving again.
            Singleton<GameManager>.Instance.CatSceneCurrentItem = Singleton<GameManager>.Instance.CatSceneUnlockedItem;
            Cat.transform.Find(Singleton<GameManager>.Instance.CatSceneUnlockedItem.name).gameObject.tag = "5-Purchased";
            Cat.transform.Find("Collar1").gameObject.SetActive(false);
            Cat.transform.Find("Collar2").gameObject.SetActive(false);
            Cat.transform.Find("Collar3").gameObject.SetActive(false);
            Cat.transform.Find("Collar" + Singleton<GameManager>.Instance.CatSceneUnlockedItem.name).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// If the previewed item is owned, it becomes the worn item. For example, wearing "1" and
    /// previewing owned "2" makes "2" current, so StopCheckingItemOut hides "Collar2" and then
    /// shows it again.
    /// </summary>
    public void CheckingItemOut(GameObject other)
    {
        if(Singleton<GameManager>.Instance.CatSceneCurrentItem != null)
        {
            Cat.gameObject.transform.Find("Collar" + Singleton<GameManager>.Instance.CatSceneCurrentItem.name).gameObject.SetActive(false);
        }
        if(Cat.transform.Find(other.gameObject.name).tag == "5-Purchased")
        {
            Singleton<GameManager>.Instance.CatSceneCurrentItem = other;

        }
        Cat.gameObject.transform.Find("Collar" + other.name).gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the preview and restores the worn collar, so for an unowned preview the previous
    /// collar returns.
    /// </summary>
    public void StopCheckingItemOut(GameObject other)
    {
        Cat.gameObject.transform.Find("Collar" + other.name).gameObject.SetActive(false);
        if (Singleton<GameManager>.Instance.CatSceneCurrentItem != null)
        {
            Cat.gameObject.transform.Find("Collar" + Singleton<GameManager>.Instance.CatSceneCurrentItem.name).gameObject.SetActive(true);
        }

    }
    public void StartCatAnimation()
    {
        Cat.GetComponent<Animator>().enabled = true;
    }
    public void StopCatAnimation()
    {
        
        // Invoke works by method name, so renaming CatAnimationStopDelay would silently cancel the
        // stop; until it fires six seconds later, the Animator keeps running.
        Invoke("CatAnimationStopDelay", 6f);
    }
    public void CatAnimationStopDelay()
    {
        Cat.GetComponent<Animator>().enabled = false;
    }
    public void CatSound()
    {
        Singleton<SoundManager>.Instance.PlayBackGround((int)ESoundTypes.CatAnimation);
    }
    public void CatSoundStop()
    {
        
        // Stopping the sound re-enables the Animator.
        Cat.GetComponent<Animator>().enabled = true;
        Singleton<SoundManager>.Instance.StopBackGround((int)ESoundTypes.CatAnimation);
    }
    IEnumerator StopCatSound()
    {
        // Waits 1.8 seconds, plays the purr, then waits 1.8 seconds more and plays it again.
        yield return new WaitForSeconds(1.8f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.CatPuringSound);
        yield return new WaitForSeconds(1.8f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.CatPuringSound);

    }
    public void NextStage()
    {
        Singleton<SoundManager>.Instance.StopBackGround((int)ESoundTypes.LevelsBackgroundMusic);
        // CatCleaned is cleared so that Update does not show the button as soon as this scene
        // opens next time.
        Singleton<GameManager>.Instance.CatCleaned = false;
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
    public void YesRateUs()
    {
        // Opens the store page, then stores 1 under RateUs and saves at once so that Update never
        // shows the prompt again.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tidygame&hl=en");
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
        RateUs.SetActive(false);
    }
    public void NoRateUs()
    {
        // Declining only hides the prompt, so the key stays 0 and the prompt returns after the
        // next wash.
        RateUs.SetActive(false);
    }
}
