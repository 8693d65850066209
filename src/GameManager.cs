/*
 * Holds the game's shared state in one singleton component. It keeps inspector settings, the
 * per-scene progress counters and flags that scene scripts read and change through
 * GameManager.Instance, and a copy of the top of the menu navigation stack. Whenever the
 * GameStateChanged action is invoked, the handler copies the navigation stack's top entry into
 * Stack_Peek as a GameState. On Start it resets each scene counter and flag it lists to a starting
 * value. It then creates every item key and one-time PlayerPrefs key with 0 if the key is missing
 * and saves, so stored values carry over between launches.
 */
using UnityEngine;
public class GameManager : Singleton<GameManager> {
    [Header("Core Tweakers")]
    [Space(5)]
    public GameState initialState;
    [Space(5)]
    public GameState Stack_Peek;
    public NavigationManager navigationManager = new NavigationManager();
    /// <summary>
    /// While this component is enabled, invoking this action refreshes Stack_Peek.
    /// </summary>
    public System.Action GameStateChanged;
    #region TemporaryAttribs
    [Space(10)]
    [Header("Temp Attribs")]
    [Space(5)]
    public int GamePlayCount;
    public bool Call_Rate_Us;
    #endregion
    #region ScriptVariables
    [Header("Script Variables")]
    [Space(5)]
    //// Scene One ........
    public bool KitchenSceneUnlocked;
    public bool BedroomSceneUnlocked;
    public bool DiningSceneUnlocked;
    public bool CatSceneUnlocked;
    public int GarbageCount; 
    public int TotalObjectsInSceneOne;
    public int SceneOneWaterPuddles;
    public bool CleaningLiquidAppliedFirst;    
    public bool BathtubSceneDone;
    public bool SceneOneBathtubColorSwitch;
    public bool CheckForBathBrush;
    public bool CheckForBathLiquid;
    public bool CheckForBathFoam;
    public int ShowerCheck;
    public bool EverythingCleaned;
    public bool FlushSceneDone;
    public bool CheckForFlushGermsCleaner;
    public bool CheckForFlushLiquid;
    public bool CheckForFlushFoam;
    ////Scene Two Taking care of the objects..
    public int ItemsForHankerchief;
    public int StainsRemoved;
    public int SceneTwoCupsPlaced;
    public int SceneTwoCrockeryPlaced;
    public bool CheckForSink;
    ///Scene Two Utensils.
    public bool IsSponged;
    public int TotalObjectsInSceneDishWash;
    public bool SceneTwoMeterFillSponge;
    public bool SceneTwoMeterFillCloth;
    /// <summary>
    /// Amount added to a meter's fillAmount on each sponge or cloth contact. Start sets it to 0.01,
    /// so a meter going from 0 to 1 takes about 100 contacts.
    /// </summary>
    public float SceneTwoDishWashBarFillRate;
    //// Scene Three ...
    public int DirtRemovedCount;
    public GameObject CurrentClothe;    
    public GameObject SceneThreeSelectedCloth;
    public Sprite SceneThreeDisplayItem;    
    public int TotalMarksOnTheWall;
    public int BooksRemoved;
    public int MinorItemsCount;
    //// Scene Four
    //Scene Four Pencil Part 
    public bool CheckPencilScene;
    public bool CheckNextButton;
    ///// Scene Four Tent Part...
    public GameObject SceneFourTentUnlockedItem;
    public Sprite SceneFourTentCurrentItem;
    public Sprite LastColorOfTent;
    public bool TentStageDone;
    public bool CheckForTent;
    public bool CheckForBag;

    //// Scene Four Pencil Part
    public GameObject PencilSceneUnlockedItem;
    // Scene Five...
    public GameObject CatSceneUnlockedItem;
    public GameObject CatSceneCurrentItem;
    public bool CatCleaned;
    public bool CatSceneSpongeMeterFill;
    public bool CheckDialog;
    //// Glow fro Level Completed...
    public bool CheckFlushGlow;
    public bool CheckTubGlow;
    //// Glow fro Level Completed...  SceneOne End
    public bool CheckforFirstUpdate;
    public bool CheckParticlesOnLevelSelection;
    #endregion
    //Script Variables...
    public enum GameState
    {
        StartGameScene = 0,
        LevelSelection = 1,
        SceneOne = 2,SceneOneBathtub=3,SceneOneFlush=4,
        SceneTwo=5,SceneTwoDishWashing=6,
        SceneThree=7,
        SceneFour=8,SceneFourTent=9,SceneFourPencil=10,
        SceneFive=11
    };
    #region CoreFuns    
    private void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable stops duplicate subscriptions
        // from piling up across disable and enable cycles.
        GameStateChanged += OnGameStateChanged;
    }
    private void OnDisable()
    {
        GameStateChanged -= OnGameStateChanged;
    }
    public void OnGameStateChanged()
    {
        // Peek reads the top entry without removing it, so navigation itself is left unchanged.
        Stack_Peek = (GameState)Singleton<MenuManager>.Instance.navigationStack.Peek();
    }
    #endregion
    // Use this for initialization
    void Start () {
        // Resets runtime progress each time this component starts. Fields not assigned here, such
        // as IsSponged or GamePlayCount, keep their serialized or default values.
        KitchenSceneUnlocked = false;
		BedroomSceneUnlocked= false;
		DiningSceneUnlocked= false;
		CatSceneUnlocked= false;
		// Only these three counters start above zero: two garbage items, seven scene one objects
		// and two puddles. Every other counter set here starts at zero.
		GarbageCount=2;
        TotalObjectsInSceneOne = 7;
        SceneOneWaterPuddles = 2;
        CleaningLiquidAppliedFirst = false;
        SceneOneBathtubColorSwitch = false;
        BathtubSceneDone = false;
        FlushSceneDone = false;
		TotalObjectsInSceneDishWash=0;
		ShowerCheck=0;
		ItemsForHankerchief=0;
		StainsRemoved=0;
		SceneTwoCupsPlaced=0;
		SceneTwoCrockeryPlaced=0;
		DirtRemovedCount=0;
		TotalMarksOnTheWall=0;
		BooksRemoved=0;
		MinorItemsCount=0;
		TentStageDone=false;
		CatCleaned=false;
		SceneTwoMeterFillSponge=false;
		SceneTwoMeterFillCloth=false;
		SceneTwoDishWashBarFillRate=.01f;
		CatSceneSpongeMeterFill=false;
		CheckPencilScene=false;
		CheckNextButton=false;
		CheckFlushGlow=false;        
		CheckTubGlow=false;        
        CheckForSink=false;
        CheckForTent = false;
        CheckForBag = false;
        CheckForBathBrush = false;
        CheckForBathLiquid = false;
        CheckForBathFoam = false;
        CheckForFlushGermsCleaner = false;
        CheckForFlushLiquid = false;
        CheckForFlushFoam = false;
        CheckforFirstUpdate = false;
        CheckParticlesOnLevelSelection = false;
        CheckDialog = false;
        // Each loop creates numbered keys starting at 1. For example, i = 0 gives "Sharpner1" and
        // i = 4 gives "Sharpner5". A key is only written when it is absent, so a value already
        // stored keeps it.
        for (int i = 0; i <5; i++)
        {
            if (!PlayerPrefs.HasKey("Sharpner" + (i + 1)))
            {
                PlayerPrefs.SetInt("Sharpner" + (i + 1), 0);
            }
        }
        for (int i = 0; i <5; i++)
        {
            if (!PlayerPrefs.HasKey("Eraser" + (i + 1)))
            {
                PlayerPrefs.SetInt("Eraser" + (i + 1), 0);
            }
        }
        for (int i = 0; i <4; i++)
        {
            if (!PlayerPrefs.HasKey("Pencil" + (i + 1)))
            {
                PlayerPrefs.SetInt("Pencil" + (i + 1), 0);
            }
        }
        for (int i = 0; i <3; i++)
        {
            if (!PlayerPrefs.HasKey("Tent" + (i + 1)))
            {
                PlayerPrefs.SetInt("Tent" + (i + 1), 0);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (!PlayerPrefs.HasKey("TableCloth" + (i + 1)))
            {
                PlayerPrefs.SetInt("TableCloth" + (i + 1), 0);
            }
        }
        for (int i = 0; i <5; i++)
        {
            if (!PlayerPrefs.HasKey("Vases" + (i + 1)))
            {
                PlayerPrefs.SetInt("Vases" + (i + 1), 0);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (!PlayerPrefs.HasKey("CatCollar" + (i + 1)))
            {
                PlayerPrefs.SetInt("CatCollar" + (i + 1), 0);
            }
        }
        // Single flags follow the same rule: each is created as 0 only if no value is stored yet.
        if (!PlayerPrefs.HasKey("RateUs"))
        {
            PlayerPrefs.SetInt("RateUs", 0);
        }
        if (!PlayerPrefs.HasKey("RemoveAds"))
        {
            PlayerPrefs.SetInt("RemoveAds", 0);
        }
        if (!PlayerPrefs.HasKey("FirstTimeLevelSelection"))
        {
            PlayerPrefs.SetInt("FirstTimeLevelSelection", 0);
        }
        if (!PlayerPrefs.HasKey("FirstTimeSceneOneSelection"))
        {
            PlayerPrefs.SetInt("FirstTimeSceneOneSelection", 0);
        }
        if (!PlayerPrefs.HasKey("FirstTimeSceneTwoWashingSelection"))
        {
            PlayerPrefs.SetInt("FirstTimeSceneTwoWashingSelection", 0);
        }
        // Writes the new keys to storage now instead of waiting for the application to quit.
        PlayerPrefs.Save();
	}
}
