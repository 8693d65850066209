/*
 * Runs the dish-washing stage. A dialogue shows only on the first visit, tracked in PlayerPrefs.
 * Picking a utensil disables the other utensil buttons and brings its front copy forward. Sponge
 * and handkerchief scrubbing start and stop sound 6 and switch instruction texts. Once GameManager
 * counts four finished objects, the next-stage button appears, and NextStage sets the flags
 * SceneTwo waits for and pops this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTwoDishWashing : BaseMenu
{
    public GameObject InFrontDirtyUtensils;
    public GameObject Test;
    public GameObject NextStageButton;
    public GameObject DialogueCanvas;
    public GameObject TestPoints;
    public GameObject DirtyUtensils;
    public GameObject TextForItems;
    public GameObject TextForFoam;
    public GameObject TextForTowel;
    public GameObject Particles;
    /// <summary>
    /// Latch so the completion effects in Update run at most once.
    /// </summary>
    public bool NextStageCheck;
    public Camera Cam;
    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("DishWashingScene");
        Singleton<SoundManager>.Instance.PlayBackGround(3);
        // The key reads 0 when absent, and bumping it to 1 keeps the dialogue from reappearing.
        if (PlayerPrefs.GetInt("FirstTimeSceneTwoWashingSelection") == 0)
        {
            PlayerPrefs.SetInt("FirstTimeSceneTwoWashingSelection", PlayerPrefs.GetInt("FirstTimeSceneTwoWashingSelection") + 1);
            PlayerPrefs.Save();
            DialogueCanvas.SetActive(true);
        }
    }
    void Update()
    {
        // Four finished objects complete the stage.
        if (Singleton<GameManager>.Instance.TotalObjectsInSceneDishWash >= 4 && !NextStageCheck)
        {
            NextStageCheck = true;
            Particles.SetActive(true);
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
            TextForItems.SetActive(false);
            NextStageButton.SetActive(true);
        }
    }
    /// <summary>
    /// Matches by object name, so only "Hankerchief" and "Sponge" start the scrubbing sound; any
    /// other object is ignored.
    /// </summary>
    public void ScrapSound(GameObject other)
    {
        if (other.transform.name == "Hankerchief")
        {
            TextForTowel.SetActive(false);
            Singleton<SoundManager>.Instance.PlayBackGround(6);
        }
        else if (other.transform.name == "Sponge")
        {
            TextForFoam.SetActive(false);
            Singleton<SoundManager>.Instance.PlayBackGround(6);
        }
    }
    public void ShowText()
    {

    }
    public void ScrapSoundOFF(GameObject other)
    {
        if (other.transform.name == "Hankerchief")
        {
            Singleton<SoundManager>.Instance.StopBackGround(6);
        }
        else if (other.transform.name == "Sponge")
        {
            // The towel instruction appears on releasing the sponge only once GameManager reports
            // the item sponged.
            if (Singleton<GameManager>.Instance.IsSponged)
            {
                TextForTowel.SetActive(true);
            }
            Singleton<SoundManager>.Instance.StopBackGround(6);
        }
    }
    public void ItemClickSound()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
    }
    /// <summary>
    /// Needs a child of InFrontDirtyUtensils with the same name as the clicked object. Otherwise
    /// Find returns null and this throws.
    /// </summary>
    public void DisplayDirtyUtensilInFront(GameObject other)
    {
        InFrontDirtyUtensils.transform.Find(other.transform.name).gameObject.SetActive(true);
        other.gameObject.SetActive(false);
        TestPoints.SetActive(true);
        TextForFoam.SetActive(true);
    }
    /// <summary>
    /// Moves the canvas to world space so it stays put while the camera moves. Resetting before
    /// PlayForward restarts the tween from its first frame on every call.
    /// </summary>
    public void HarlemShake()
    {
        Test.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        Cam.GetComponent<TweenPosition>().ResetToBeginning();
        Cam.GetComponent<TweenPosition>().PlayForward();
    }
    /// <summary>
    /// Stops the tween and puts the camera back at (0, 0, -10) before the canvas follows the camera
    /// again.
    /// </summary>
    public void StopHarlemShake()
    {
        Cam.GetComponent<TweenPosition>().enabled = false;
        Cam.transform.position = new Vector3(0, 0, -10);

        Test.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
    }
    /// <summary>
    /// Assumes DirtyUtensils has at least six children with Button components, disabled so only one
    /// utensil is handled at a time.
    /// </summary>
    public void DisableOtherUtensils(GameObject other)
    {
        TextForItems.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            DirtyUtensils.transform.GetChild(i).GetComponent<Button>().enabled = false;
        }
        DisplayDirtyUtensilInFront(other.gameObject);
    }
    /// <summary>
    /// These GameManager flags are what the completion check in SceneTwo.Update waits for.
    /// </summary>
    public void NextStage()
    {
        Singleton<SoundManager>.Instance.StopBackGround(3);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
        Singleton<GameManager>.Instance.DiningSceneUnlocked = true;
        Singleton<GameManager>.Instance.CheckParticlesOnLevelSelection = true;
        Singleton<GameManager>.Instance.CheckforFirstUpdate = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
