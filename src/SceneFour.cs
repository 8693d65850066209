/*
 * Runs a room-tidying level whose progress lives in GameManager counters: MinorItemsCount from
 * MinorItemsCompletion, and TotalMarksOnTheWall and BooksRemoved from SceneFourDroppable. Update
 * polls them every frame and advances stages: eight minor items bring the cloth and hint two, four
 * wall marks add hint three and the bag arrow, and four books as well light the tent. Private
 * one-shot flags make each particle burst and sound play once. The tent and pencil sub-stages open
 * through MenuManager and report back through TentStageDone and CheckPencilScene, and
 * NextStageButton resets the counters before leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SceneFour : BaseMenu {

    public GameObject Cloth, Bag, TentHighlight,AllHints , WallMarks, Books , BagArrow, BagHighlight, HintOne,HintTwo,HintThree,
        Particles1,Particles2,Particles3 ;

    private bool CheckOneParticle, CheckTwoParticle, CheckThreeParticle;
    public GameObject TextForTent, TextForBag, UiBehind;
    public bool WallMarksCheck, MinorItemsCheck, ClothCheck, BigArrowCheck;
    public GameObject NextButton, CongratulationsWindow;
    private bool CheckForWindow;
    public GameObject ObjectiveWindow;

    [Header("HintOneRefrences")]
    [Space(5)]
    public GameObject PlantFallen, Lamp, Clock, Robot, PlantPot, Picture, Pillow, Drum;



    // Use this for initialization
    void Start ()
    {
        CheckOneParticle = false;
        CheckTwoParticle = false;
        CheckThreeParticle = false;
        CheckForWindow = false;
        ObjectiveWindow.SetActive(true);
        GA_Analytics.LogScreen("LevelFour");
        Singleton<SoundManager>.Instance.PlayBackGround((int)ESoundTypes.LevelsBackgroundMusic);
    }
    public void HideObjectiveWindow()
    {
        ObjectiveWindow.SetActive(false);
    }
    // Update is called once per frame
    void Update ()
    {

        // There is no latch here, so the button is activated again on every frame while the flag
        // holds.
        if (Singleton<GameManager>.Instance.CheckNextButton)
        {
            NextButton.SetActive(true);
        }
        // Once the pencil stage reports done, the bag highlight is shown and CheckForBag is set
        // every frame, while CheckForWindow limits the congratulations window and sound to one
        // showing.
        if (Singleton<GameManager>.Instance.CheckPencilScene)
        {
            TextForBag.SetActive(false);
            Debug.Log("show Highlighted bad");
            BagHighlight.SetActive(true);
            Singleton<GameManager>.Instance.CheckForBag = true;
            if(!CheckForWindow)
            {
                CongratulationsWindow.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
                CheckForWindow = true;
            }
            
        }
        // Eight matches the eight HintOne item references, and reaching it releases the cloth used
        // to wipe the wall marks.
        if(Singleton<GameManager>.Instance.MinorItemsCount >= 8 && !ClothCheck)
        {
            ClothCheck = true;
            Cloth.SetActive(true);

        }
        // All three tallies are required; for example, 8 items, 4 marks and 3 books stays in the
        // arrow stage until the fourth book reaches the bag.
        if (Singleton<GameManager>.Instance.MinorItemsCount >= 8 && Singleton<GameManager>.Instance.TotalMarksOnTheWall >= 4 && Singleton<GameManager>.Instance.BooksRemoved >= 4 &&!MinorItemsCheck)
        {
            MinorItemsCheck = true;
            BagArrow.SetActive(false);
            TentHighlight.SetActive(true);
            if (!CheckThreeParticle)
            {
                Particles3.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
                CheckThreeParticle = true;
                TextForTent.SetActive(true);
            }
        }
        // The chain tests the furthest stage first, so only one stage's hints are applied in each
        // frame. When the tent is done, its sprite changes to GameManager.LastColorOfTent and the
        // bag object is hidden.
        if (Singleton<GameManager>.Instance.TentStageDone)
        {
            HintThree.SetActive(false);
            TentHighlight.SetActive(false);
            TentHighlight.transform.parent.GetComponent<Image>().sprite = Singleton<GameManager>.Instance.LastColorOfTent;
            BagHighlight.SetActive(true);
            if(!Singleton<GameManager>.Instance.CatSceneUnlocked)
            {
                TextForBag.SetActive(true);
            }
            Bag.SetActive(false);
        }
        else if (Singleton<GameManager>.Instance.TotalMarksOnTheWall >= 4 && Singleton<GameManager>.Instance.MinorItemsCount >= 8)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(false);
            HintThree.SetActive(true);
            if(!CheckTwoParticle)
            {
                Particles2.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
                CheckTwoParticle = true;
            }
            if(!BigArrowCheck)
            {
                BigArrowCheck = true;
                BagArrow.SetActive(true);
            }

        }
        else if(Singleton<GameManager>.Instance.MinorItemsCount >= 8 )
        {
            if (!CheckOneParticle)
            {
                Particles1.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
                CheckOneParticle = true;
            }
            
            HintOne.SetActive(false);
            HintTwo.SetActive(true);
            HintThree.SetActive(false);

        }

    }
    IEnumerator HideWindow()
    {
        yield return new WaitForSeconds(2f);
        CongratulationsWindow.SetActive(false);
    }
    public void NextStageButton()
    {
        // The counters live on GameManager, so without this reset the next visit would start with
        // stages already passed.
        Singleton<GameManager>.Instance.MinorItemsCount = 0;
        Singleton<GameManager>.Instance.TotalMarksOnTheWall = 0;
        Singleton<GameManager>.Instance.BooksRemoved = 0;
        Singleton<GameManager>.Instance.TentStageDone = false;
        Singleton<GameManager>.Instance.CheckPencilScene = false;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);

        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
    public void MinorItemsCompletion(GameObject other)
    {
        // AllHints must have a child named exactly like the item, and that child must hold
        // "HintChild", or Find returns null here.
        AllHints.transform.Find(other.name).Find("HintChild").gameObject.SetActive(false);
        Singleton<GameManager>.Instance.MinorItemsCount += 1;

    }
    public void TentStageButton()
    {
        Debug.Log("Tent stage is on!");
        TextForTent.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);

        // The tent screen reports completion back through GameManager.TentStageDone, which Update
        // reads.
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SceneFourTent);

    }
    public void PencilStageButton()
    {
        TextForBag.SetActive(false);
        Debug.Log("Pencil stage is on!");
        Cloth.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);

        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SceneFourPencil);
    }
    /// <summary>
    /// Each hint button lights its highlights for two seconds; OFFHints clears all three groups, so
    /// overlapping presses end when the first timer fires.
    /// </summary>
    public void HintOneFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        HintOne.transform.Find("Text").gameObject.SetActive(true);
        PlantFallen.transform.Find("HintChild").gameObject.SetActive(true);
        Clock.transform.Find("HintChild").gameObject.SetActive(true);
        Pillow.transform.Find("HintChild").gameObject.SetActive(true);
        PlantPot.transform.Find("HintChild").gameObject.SetActive(true);
        Robot.transform.Find("HintChild").gameObject.SetActive(true);
        Drum.transform.Find("HintChild").gameObject.SetActive(true);
        Picture.transform.Find("HintChild").gameObject.SetActive(true);
        Lamp.transform.Find("HintChild").gameObject.SetActive(true);
        StartCoroutine(OFFHints());
        
    }
    public void HintTwoFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        HintTwo.transform.Find("Text").gameObject.SetActive(true);
        // Assumes WallMarks has at least four children, matching the four-mark threshold.
        for(int i =0; i < 4;i+=1)
        {
            WallMarks.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
        }
        
        StartCoroutine(OFFHints());
    }
    public void HintThreeFunction()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        HintThree.transform.Find("Text").gameObject.SetActive(true);
        for (int i = 0; i < 4; i += 1)
        {
            // Assumes Books has at least four children, matching the four-book threshold.
            Books.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
        }
        StartCoroutine(OFFHints());
    }
    /// <summary>
    /// Clears every hint group whichever button started it, including groups that were never shown.
    /// </summary>
    IEnumerator OFFHints()
    {
         yield return new WaitForSeconds(2f);
        HintOne.transform.Find("Text").gameObject.SetActive(false);
        HintTwo.transform.Find("Text").gameObject.SetActive(false);
        HintThree.transform.Find("Text").gameObject.SetActive(false);

        PlantFallen.transform.Find("HintChild").gameObject.SetActive(false);
        Clock.transform.Find("HintChild").gameObject.SetActive(false);
        Pillow.transform.Find("HintChild").gameObject.SetActive(false);
        PlantPot.transform.Find("HintChild").gameObject.SetActive(false);
        Robot.transform.Find("HintChild").gameObject.SetActive(false);
        Drum.transform.Find("HintChild").gameObject.SetActive(false);
        Picture.transform.Find("HintChild").gameObject.SetActive(false);
        Lamp.transform.Find("HintChild").gameObject.SetActive(false);
        for (int i = 0; i < 4; i += 1)
        {
            WallMarks.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }
        for (int i = 0; i < 4; i += 1)
        {
            Books.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }
    }
    
}
