/*
 * Runs the first cleaning level by polling GameManager counters every frame. The counters cover
 * misplaced objects, garbage, water puddles, and whether the bathtub and flush sub-scenes are
 * done. As the counts reach zero, hints move from objects to garbage to puddles, and the bathtub
 * then glows. The bathtub and flush are opened as separate menus, and their done flags drive the
 * final state here. The level ends with a Next button whose handler resets the counters for a
 * replay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneOne : BaseMenu
{
    public GameObject Garbage;
    public GameObject MissplacedObjects;
    public GameObject WaterPuddleOne;
    public GameObject WaterPuddleTwo;

    public GameObject HintOne;
    public GameObject HintTwo;
    public GameObject HintThree;

    public GameObject DirtyFlush;
    public GameObject CleanFlush;
    public GameObject FlushGlow;

    public GameObject CleanBathtub;
    public GameObject BathtubGlow;

    public GameObject Broom;
    public GameObject FakeBathtub;

    public GameObject NextStageButton;
    public GameObject DialogueCanvas;
    public GameObject ObjectiveCanvas;
    public GameObject LevelLogic;

    public GameObject Particles;
    public GameObject Particles1;
    public GameObject Particles2;

    public GameObject TextOnTub;
    public GameObject TextOnFlush;

    public GameObject CongratulationsWindow;

    /// <summary>
    /// Once set by BathtubScene, this flag stops Update from switching the hint buttons again.
    /// </summary>
    public bool HintCheck;

    /// <summary>
    /// CheckLevel and CountForCongrats each let a one-time effect in Update fire only once,
    /// although its condition stays true on later frames.
    /// </summary>
    bool CheckLevel;
    bool CountForCongrats;

    void Start()
    {
        CheckLevel = false;
        CountForCongrats = false;
        
			GA_Analytics.LogScreen ("LevelOne");
        SoundManager.Instance.PlayBackGround((int)ESoundTypes.LevelsBackgroundMusic);
        // The saved counter is 0 only on the first run. It is raised to 1 and saved right away, so
        // the intro dialogue is shown only once.
        if (PlayerPrefs.GetInt("FirstTimeSceneOneSelection") == 0)
        {
            PlayerPrefs.SetInt("FirstTimeSceneOneSelection", PlayerPrefs.GetInt("FirstTimeSceneOneSelection") + 1);
            PlayerPrefs.Save();
            DialogueCanvas.SetActive(true);
        }
        
        // Two garbage children and seven misplaced objects are enabled here. These counts match
        // the starting values that NextStage writes back into GameManager.
        for (int i = 0; i < 2; i++)
        {
            Garbage.transform.GetChild(i).GetComponent<ToolController>().enabled = true;
        }

        for (int i = 0; i < 7; i++)
        {
            MissplacedObjects.transform.GetChild(i).GetComponent<ToolController>().enabled = true;
        }

        // If the intro dialogue is not showing, the objective screen comes first and play stays
        // off until Instructions is called.
        if (!DialogueCanvas.activeSelf)
        {
            ObjectiveCanvas.SetActive(true);
            LevelLogic.SetActive(false);
        }
    }

    void Update()
    {
        // The BathtubSceneDone test stops the glow and effects from coming back after the bathtub
        // sub-scene has been finished.
        if (GameManager.Instance.SceneOneWaterPuddles <= 0 && GameManager.Instance.GarbageCount <= 0 && GameManager.Instance.TotalObjectsInSceneOne <= 0 && !GameManager.Instance.BathtubSceneDone)
        {
            Debug.Log("Glow tub is on ");
            Broom.SetActive(false);
            BathtubGlow.SetActive(true);
            if(!CheckLevel)
            {
                Particles.SetActive(true);
                SoundManager.Instance.PlayOneShots(SoundManager.Instance.LevelCompleted);
                TextOnTub.SetActive(true);
                CheckLevel = true;
            }
            GameManager.Instance.CheckTubGlow = true;
            FakeBathtub.SetActive(false);
        }

        // Hints follow a fixed order. When objects and garbage are both cleared, hint three
        // (puddles) shows; when only the objects are cleared, hint two (garbage) shows. If garbage
        // is cleared before the objects, neither branch runs and hint one stays.
        if (GameManager.Instance.GarbageCount <= 0 && GameManager.Instance.TotalObjectsInSceneOne <= 0 && !HintCheck)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(false);
            HintThree.SetActive(true);
        }
        else if (GameManager.Instance.TotalObjectsInSceneOne <= 0 && !HintCheck)
        {
            HintOne.SetActive(false);
            HintTwo.SetActive(true);
            // The first child of LevelLogic serves as a one-time marker. Its particles and sound
            // play only on the frame it is first turned on.
            if(!LevelLogic.transform.GetChild(0).gameObject.activeSelf)
            {
                LevelLogic.transform.GetChild(0).gameObject.SetActive(true); 
                Particles1.SetActive(true);
                SoundManager.Instance.PlayOneShots(SoundManager.Instance.LevelCompleted);
            }
            
            HintThree.SetActive(false);
        }

        // Both sub-scenes must be done for the final state. When only the bathtub is done, the
        // else branch moves the player's focus to the flush.
        if (GameManager.Instance.FlushSceneDone && GameManager.Instance.BathtubSceneDone)
        {
            Debug.Log("Flush n Bath scene is oky");
            DirtyFlush.SetActive(false);
            FlushGlow.SetActive(false);
            CleanFlush.SetActive(true);
            TextOnFlush.SetActive(false);
            NextStageButton.SetActive(true);
            
            if(!CountForCongrats)
            {	
                CongratulationsWindow.SetActive(true);
                SoundManager.Instance.PlayOneShots(SoundManager.Instance.LevelCompleted);
                CountForCongrats = true;
            }
        }
        else if (GameManager.Instance.BathtubSceneDone)
        {
            Debug.Log("Bath scene is oky");
            DirtyFlush.SetActive(false);
            FlushGlow.SetActive(true);
            
            TextOnFlush.SetActive(true);
            FakeBathtub.SetActive(false);
            BathtubGlow.SetActive(false);
            CleanBathtub.SetActive(true);
        }
    }
    
    IEnumerator HideWindow ()
    {
        yield return new WaitForSeconds(2f);
        CongratulationsWindow.SetActive(false);
    }

    public void Instructions()
    {
        Debug.Log("Continue");
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        ObjectiveCanvas.SetActive(false);
        LevelLogic.SetActive(true);
    }

    public void NextStage()
    {
        // The values 2, 2 and 7 restore the starting puddle, garbage and object counts, so the
        // level can be played again from the beginning.
        GameManager.Instance.SceneOneWaterPuddles = 2;
        GameManager.Instance.GarbageCount = 2;
        GameManager.Instance.TotalObjectsInSceneOne = 7;
        GameManager.Instance.FlushSceneDone = false;
        GameManager.Instance.BathtubSceneDone = false;
        CongratulationsWindow.SetActive(false);
        SoundManager.Instance.StopBackGround((int)ESoundTypes.LevelsBackgroundMusic);
        GameManager.Instance.KitchenSceneUnlocked = true;
        GameManager.Instance.CheckParticlesOnLevelSelection = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }

    public void BathtubScene()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        // Entering the bathtub hides every hint and, through HintCheck, keeps Update from showing
        // them again.
        HintCheck = true;
        HintOne.SetActive(false);
        HintTwo.SetActive(false);
        HintThree.SetActive(false);
        TextOnTub.SetActive(false);
        Debug.Log("Bath scene is on!");
        MenuManager.Instance.PushMenu(GameManager.GameState.SceneOneBathtub);
    }

    public void FlushScene()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        Debug.Log("Flush scene is on!");
        MenuManager.Instance.PushMenu(GameManager.GameState.SceneOneFlush);
    }

    public void HintOneFunction()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        for (int i = 0; i < 7; i++)
            {
                MissplacedObjects.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
            }
            HintOne.transform.Find("Text").gameObject.SetActive(true);
            // Invoke finds the close method by its name as a string after 2 seconds, so renaming
            // HintOneFunctionClose breaks this call silently.
            Invoke("HintOneFunctionClose",2f);
        
    }

    public void HintTwoFunction()
    {
        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
        for (int i = 0; i < 2; i++)
            {
                Garbage.transform.GetChild(i).Find("HintChild").gameObject.SetActive(true);
            }
            HintTwo.transform.Find("Text").gameObject.SetActive(true);
            // This works like hint one, but marks the two garbage children.
            Invoke("HintTwoFunctionClose",2f);
        
    }

    public void HintThreeFunction()
    {

        SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
            WaterPuddleOne.transform.Find("HintChild").gameObject.SetActive(true);
            WaterPuddleTwo.transform.Find("HintChild").gameObject.SetActive(true);
            HintThree.transform.Find("Text").gameObject.SetActive(true);
            // The two puddles are separate fields and not children of one parent, so each
            // HintChild is turned on and off by itself.
            Invoke("HintThreeFunctionClose",2f);
        
    }

    public void HintOneFunctionClose()
    {
        HintOne.transform.Find("Text").gameObject.SetActive(false);
        for (int i = 0; i < 7; i++)
        {
            MissplacedObjects.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }   
    }
    public void HintTwoFunctionClose()
    {
        HintTwo.transform.Find("Text").gameObject.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            Garbage.transform.GetChild(i).Find("HintChild").gameObject.SetActive(false);
        }    
    
    }
    public void HintThreeFunctionClose()
    {
        HintThree.transform.Find("Text").gameObject.SetActive(false);
        
            WaterPuddleOne.transform.Find("HintChild").gameObject.SetActive(false);
            WaterPuddleTwo.transform.Find("HintChild").gameObject.SetActive(false);
        
    }
}
