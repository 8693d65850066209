/*
 * Runs the bathtub cleaning screen: it shows the step hints and plays the closing sequence after
 * the scrubbing is done. SceneOneBathtubDroppable raises CheckForBathBrush and CheckForBathLiquid
 * on GameManager. Update polls these flags every frame, shows the next hint and clears the flag so
 * each hint appears once. StopTheShower then starts a timed Invoke chain: CloseBubbles after 4 s,
 * DelayInShowerStopping 2 s later, and DisableTheShower 1 s after that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SceneOneBathtub : BaseMenu
{

    #region Variables

    public GameObject Bubbles;
    public GameObject Shower;
    public GameObject CleaningLiquid;
    public GameObject NextStageButton;
    public GameObject OuterLiquid;
    public GameObject InstructionsForBathTub;
    public GameObject BrushText;
    public GameObject LiquidText;
    public GameObject FoamText;
    public GameObject ShowerText;
    bool CheckBText;
    bool CheckLText;
    public GameObject Particles;
    #endregion


    #region Bilt_In Function
    // Use this for initialization
    void Start()
    {
        InstructionsForBathTub.SetActive(true);
        GA_Analytics.LogScreen("BathTubScene");
        Singleton<SoundManager>.Instance.StopBackGround((int)ESoundTypes.LevelsBackgroundMusic);
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag right after reacting keeps the hint from being shown again every
        // frame. The droppable sets it again only when its brush step ends.
        if (Singleton<GameManager>.Instance.CheckForBathBrush)
        {
            Debug.Log("Brush is okay");
            LiquidText.SetActive(true);
            Singleton<GameManager>.Instance.CheckForBathBrush = false;

        }

        if (Singleton<GameManager>.Instance.CheckForBathLiquid)
        {
            Debug.Log("Liquid is okay");
            FoamText.SetActive(true);
            Singleton<GameManager>.Instance.CheckForBathLiquid = false;

        }
    }
    #endregion
    #region Public_Functions
    public void StopTheShower()
    {
        ShowerText.SetActive(false);
        Singleton<SoundManager>.Instance.PlayBackGround(3);
        // Invoke looks up the method by name, so renaming CloseBubbles would quietly break the
        // chain. The shower sound on background channel 3 keeps playing until
        // DelayInShowerStopping stops it, about 6 s later.
        Invoke("CloseBubbles", 4);

    }
    public void CloseBubbles()
    {
        // Expects at least ten TweenScale components under Bubbles. PlayReverse shrinks each
        // bubble back.
        for (int i = 0; i < 10; i++)
        {
            Bubbles.GetComponentsInChildren<TweenScale>()[i].PlayReverse();
        }
        CleaningLiquid.SetActive(false);
        Invoke("DelayInShowerStopping", 2f);
    }

    public void DelayInShowerStopping()
    {
        Bubbles.SetActive(false);
        Particles.SetActive(true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
        Shower.transform.Find("ParticleSystem").gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.StopBackGround(3);
        Invoke("DisableTheShower", 1f);
        // The button appears at once, while the shower object is hidden 1 s later.
        NextStageButton.SetActive(true);
    }

    public void DisableTheShower()
    {
        Shower.SetActive(false);
    }
    public void NextStage()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        // Both looping channels, shower (3) and liquid (4), are stopped in case either is still
        // running when the player leaves.
        Singleton<SoundManager>.Instance.StopBackGround(3);
        Singleton<SoundManager>.Instance.StopBackGround(4);
        Singleton<GameManager>.Instance.BathtubSceneDone = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }


    public void OnClickBrush()
    {
        BrushText.SetActive(false);
    }

    public void OnClickFoam()
    {
        FoamText.SetActive(false);
    }

    public void OnClickLiquid()
    {
        LiquidText.SetActive(false);
    }

    IEnumerator OffLiquidSound()
    {
        yield return new WaitForSeconds(1.5f);
        Singleton<SoundManager>.Instance.StopBackGround(4);
    }

    public void OnClickBathtubInstruction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[4]);
        InstructionsForBathTub.SetActive(true);
    }

    public void ShowShowerText()
    {
        ShowerText.SetActive(true);
    }
    #endregion

    IEnumerator OffInstruction()
    {
        yield return new WaitForSeconds(2f);
        InstructionsForBathTub.SetActive(false);
    }

}
