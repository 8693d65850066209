/*
 * Runs a pencil-box dress-up step with three item bars: sharpeners on FirstBar, erasers on
 * SecondBar and pencils on ThirdBar. Clicking a tab button opens one bar and removes the locks
 * that PlayerPrefs records as unlocked. Clicking an item either puts it straight into the pouch or
 * opens the unlock dialogue, which offers a rewarded video. When the video completes, the
 * ConsoliAds event handler unlocks the item that GameManager holds. Picking one item of each kind
 * sets three flags, and Update turns these into a delayed Next button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ConsoliLib;
using UnityEngine.UI;

public class SceneFourPencil : BaseMenu
{
    public GameObject FirstBar;
    public GameObject SecondBar;
    public GameObject ThirdBar;
    public GameObject Erasers;
    public GameObject Sharpners;
    public GameObject Pencils;
    public GameObject UnlockDialogue;
    public GameObject AllPouchItems;

    /// <summary>
    /// Each flag turns true when an item of that category reaches the pouch. Update reads the three
    /// flags together and resets them.
    /// </summary>
    bool Eraser, Sharpner, Pencil;

    public GameObject NextButton;
    public GameObject VideoNotAvailavle;
    public GameObject Particles;

    void Start()
    {
		GA_Analytics.LogScreen ("PencilBoxScene");
        Eraser = false;
        Sharpner = false;
        Pencil = false;
    }

    void Update()
    {
        // Resetting the flags before the coroutine starts means it runs once per completed set and
        // not again on every later frame.
        if(Eraser && Sharpner && Pencil)
        {
            
            Eraser = false;
            Sharpner = false;
            Pencil = false;
            StartCoroutine(ShowNextButton());
            
        }
    }

    IEnumerator ShowNextButton ()
    {
        yield return new WaitForSeconds(1.5f);
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        NextButton.SetActive(true);
        Particles.SetActive(true);
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.LevelCompleted);
    }

    /// <summary>
    /// The button's GameObject name picks the bar: "1", "2" or "3". Any other name falls to default
    /// and changes nothing, not even which bar is visible.
    /// </summary>
    public void ShowRequiredBars (GameObject other)
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);   
        switch(other.name)
        {
           
            case "1":
                Debug.Log("Case 1");
                FirstBar.SetActive(true);
                SecondBar.SetActive(false);
                ThirdBar.SetActive(false);
                // Bar children 5 to 9 match the saved keys "Sharpner1" to "Sharpner5". For
                // example, i = 2 reads "Sharpner3" and hides the Lock of child 7.
                for (int i = 0; i< 5; i++)
                {
                    if(PlayerPrefs.GetInt("Sharpner"+(i+1)) == 1)
                    {
                        FirstBar.transform.GetChild(i+5).transform.Find("Lock").gameObject.SetActive(false);
                    }
                }
                break;

            case "2":
                Debug.Log("Case 2");
                FirstBar.SetActive(false);
                SecondBar.SetActive(true);
                ThirdBar.SetActive(false);
                for (int i = 0; i< 5; i++)
                {
                    if(PlayerPrefs.GetInt("Eraser"+(i+1)) == 1)
                    {
                        SecondBar.transform.GetChild(i+5).transform.Find("Lock").gameObject.SetActive(false);
                    }
                }
                break;

            case "3":
                Debug.Log("Case 3");
                FirstBar.SetActive(false);
                SecondBar.SetActive(false);
                ThirdBar.SetActive(true);  
                for (int i = 0; i< 5; i++)
                {
                    if(PlayerPrefs.GetInt("Pencil"+(i+1)) == 1)
                    {
                        // On the pencil bar the offset is 4, not 5, so "Pencil1" unlocks child 4,
                        // "Pencil2" unlocks child 5, and so on.
                        ThirdBar.transform.GetChild(i+4).transform.Find("Lock").gameObject.SetActive(false);
                    }
                }
                break;

            default:
                break;
            
        }
        
    }

    public void ShowUnlockDialogue (GameObject other)
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);
        // While the dialogue is open, clicks on other items are ignored, so the stored item cannot
        // change before the player answers.
        if(!UnlockDialogue.activeSelf)
        {
            // AfterRewardedVideo reads the item back from here, because the ad event carries no
            // information about which item was clicked.
            GameManager.Instance.PencilSceneUnlockedItem = other;

            // Every preview in the dialogue is hidden first, so that at most one preview, chosen
            // below, is shown when the dialogue opens.
            for (int i = 0; i< 5; i++)
            {
                Sharpners.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            
            for (int i = 0; i< 5; i++)
            {
                Erasers.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            
            for (int i = 0; i< 4; i++)
            {
                Pencils.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }

            // check stays false only if the item is neither already in the pouch nor free to take.
            // A false check is what opens the unlock dialogue further down.
            var check = false;

            

            if(other.transform.parent.name == "FirstBar")
            {
                Debug.Log("FirastBar");
                // This loop finds a pouch sharpener with the same name. If that sharpener is
                // already active, the dialogue is skipped.
                for (int i = 0; i < 5; i++)
                {
                    if(other.name == AllPouchItems.transform.Find ("Sharpners").GetChild(i).gameObject.name)
                    {
                        Debug.Log("Item sharpner is founded");
                        if(AllPouchItems.transform.Find ("Sharpners").GetChild(i).gameObject.activeSelf)
                        {
                            check = true;
                            Debug.Log("And item is already unlocked");
                        }
                    }
                }

                // Item "1" in each bar is always free. It fills the first pouch slot without any
                // ad.
                if(other.name == "1")
                {
                    AllPouchItems.transform.Find ("Sharpners").GetChild(0).gameObject.SetActive(true);
                    check = true;
                    Sharpner = true;
                }
                else if(!FirstBar.transform.Find(other.name).transform.GetChild(0).gameObject.activeSelf)
                {
                    AllPouchItems.transform.Find("Sharpners").gameObject.transform.Find(other.name).gameObject.SetActive(true);
                    
                    check = true;
                    Sharpner = true;
                }
                
               
            }

            if(other.transform.parent.name == "SecondBar")
            {
                Debug.Log("SecondBar");
                for (int i = 0; i < 5; i++)
                {
                    // Unlike the sharpener loop, this test also matches every child when the item
                    // is "1". For that item the branch below sets check anyway.
                    if(other.name == AllPouchItems.transform.Find ("Erasers").GetChild(i).gameObject.name || other.name == "1")
                    {
                        Debug.Log("Item Eraser is founded");
                        if(AllPouchItems.transform.Find ("Erasers").GetChild(i).gameObject.activeSelf)
                        {
                            check = true;
                            Debug.Log("And item is already unlocked");
                        }
                    }
                }

                if(other.name == "1")
                {
                    AllPouchItems.transform.Find ("Erasers").GetChild(0).gameObject.SetActive(true);
                    check = true;
                    Eraser = true;
                }
                else if(!SecondBar.transform.Find(other.name).transform.GetChild(0).gameObject.activeSelf)
                {
                    AllPouchItems.transform.Find("Erasers").gameObject.transform.Find(other.name).gameObject.SetActive(true);
                    
                    check = true;
                    Eraser = true;
                }
            }

            if(other.transform.parent.name == "ThirdBar")
            {
                Debug.Log("ThirdBar");
                for (int i = 0; i < 4; i++)
                {
                    if(other.name == AllPouchItems.transform.Find ("Pencils").GetChild(i).gameObject.name || other.name == "1")
                    {
                        Debug.Log("Item pencil is founded");
                        if(AllPouchItems.transform.Find ("Pencils").GetChild(i).gameObject.activeSelf)
                        {
                            check = true;
                            Debug.Log("And item is already unlocked");
                        }
                    }
                }

                if(other.name == "1")
                {
                    AllPouchItems.transform.Find ("Pencils").GetChild(0).gameObject.SetActive(true);
                    check = true;
                    Pencil = true;
                }
                else if(!ThirdBar.transform.Find(other.name).transform.GetChild(0).gameObject.activeSelf)
                {
                    AllPouchItems.transform.Find("Pencils").gameObject.transform.Find(other.name).gameObject.SetActive(true);
                    
                    check = true;
                    Pencil = true;
                }
            }


            // The preview chosen here has the same name as the clicked item. For example, item "3"
            // on SecondBar shows Erasers/"3".
            if(!check)
            {
                UnlockDialogue.SetActive(true);
                if(other.transform.parent.name == "FirstBar")
                {
                    Sharpners.transform.Find(other.name).gameObject.SetActive(true);
                }
                if(other.transform.parent.name == "SecondBar")
                {
                    Erasers.transform.Find(other.name).gameObject.SetActive(true);
                }
                if(other.transform.parent.name == "ThirdBar")
                {
                    Pencils.transform.Find(other.name).gameObject.SetActive(true);
                }
            }
            
        }
    }


    /// <summary>
    /// The handler is attached only while this menu is enabled. Other menus that listen to the same
    /// ad event do not run this scene's unlock while it is inactive.
    /// </summary>
    void OnEnable()
    {	
        ConsoliAds.onRewardedVideoAdCompletedEvent += AfterRewardedVideo;
    }
	
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AfterRewardedVideo;
    }


    /// <summary>
    /// Only the ad request happens here. The unlock itself waits for the completion event, so a
    /// video the player does not finish unlocks nothing.
    /// </summary>
    public void YesUnlock()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);
        if (ConsoliAds.Instance.IsRewardedVideoAvailable ((int)ConsoliConstants.ADZONETYPE.REWARDED)) 
        {
            ConsoliAds.Instance.ShowRewardedVideo ((int)ConsoliConstants.ADZONETYPE.REWARDED);
        } 
        else 
        {
            VideoNotAvailavle.SetActive (true);
            // The coroutine is started by its name as a string, so renaming HideVideoMessage
            // breaks this call silently.
            StartCoroutine ("HideVideoMessage");
        }
    }

    IEnumerator HideVideoMessage ()
    {
        yield return new WaitForSeconds (2f);
        VideoNotAvailavle.SetActive (false);
    }

    public void AfterRewardedVideo()
    {
        GameManager.Instance.PencilSceneUnlockedItem.transform.Find("Lock").gameObject.SetActive(false);
        // int.Parse needs the item's name to be numeric, such as "4". It throws on any other name.
        // The number becomes the suffix of the save key that ShowRequiredBars reads.
        var number = int.Parse(GameManager.Instance.PencilSceneUnlockedItem.name);
        if(GameManager.Instance.PencilSceneUnlockedItem.transform.parent.name == "FirstBar")
        {
            // The saved value 1 makes the item's lock disappear the next time this bar is opened.
            PlayerPrefs.SetInt("Sharpner"+number, 1);
            Sharpner = true;
            AllPouchItems.transform.Find("Sharpners").Find(GameManager.Instance.PencilSceneUnlockedItem.name).gameObject.SetActive(true);
        }

        if(GameManager.Instance.PencilSceneUnlockedItem.transform.parent.name == "SecondBar")
        {
            PlayerPrefs.SetInt("Eraser"+number, 1);
            Eraser = true;
            AllPouchItems.transform.Find("Erasers").Find(GameManager.Instance.PencilSceneUnlockedItem.name).gameObject.SetActive(true);
        }
        if(GameManager.Instance.PencilSceneUnlockedItem.transform.parent.name == "ThirdBar")
        {
            PlayerPrefs.SetInt("Pencil"+number, 1);
            Pencil = true;
            AllPouchItems.transform.Find("Pencils").Find(GameManager.Instance.PencilSceneUnlockedItem.name).gameObject.SetActive(true);
        }
        UnlockDialogue.SetActive(false);
    }

    public void NoUnlock()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);
        UnlockDialogue.SetActive(false);
    }

    /// <summary>
    /// These GameManager flags tell the level-selection menu to unlock the cat scene and play its
    /// effects once this menu is popped.
    /// </summary>
    public void NextStage()
    {
        Debug.Log("Next Stage is ON!!");
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[1]);
        GameManager.Instance.CatSceneUnlocked = true;
        GameManager.Instance.CheckParticlesOnLevelSelection = true;
        GameManager.Instance.CheckPencilScene = true;
        GameManager.Instance.CheckNextButton = true;
        MenuManager.Instance.PopMenu();
    }

   
}
