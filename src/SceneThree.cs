/*
 * Runs the third level's clean-then-decorate flow. Dirt pieces raise the shared
 * GameManager.DirtRemovedCount, and once Update sees it at 3 the broom is hidden and the
 * tablecloth and vase pickers appear. Unlocks are stored in PlayerPrefs under "TableCloth" or
 * "Vases" plus the item name, with a value of 1 meaning unlocked. Picking a locked item stores it
 * in GameManager.SceneThreeSelectedCloth and opens UnlockDialogue. YesUnlock shows a rewarded
 * video, and AfterRewardedVideo, subscribed only while enabled, applies, tags and saves that item.
 */
using UnityEngine;
using System.Collections;
using ConsoliLib;
using UnityEngine.UI;

    public class SceneThree : BaseMenu {

        /// <summary>
        /// Holds one child per vase item, named as the picker buttons are, plus "CurrentVase",
        /// whose Image shows the vase on display.
        /// </summary>
        public GameObject UpRightVases;
        /// <summary>
        /// TableClothes mirrors UpRightVases for tablecloths, with "CurrentClothe" as the displayed
        /// child.
        /// </summary>
        public GameObject Broom, TableClothes, TableClothesBar, ShowVaseBarButton, NextStageButton, VaseBar1, VaseBar2, VaseBarsWhole, UnlockDialogue,TextOne,TextTwo,Window, VideoNotAvailable,DecorationText,Particles;
        /// <summary>
        /// Makes the reveal in Update run once, since the counter can stay at 3 for many frames.
        /// </summary>
        public bool DirtCheck=false;
        void Start()
        {
            Window.SetActive(true);
            GA_Analytics.LogScreen("LevelThree");
            Singleton<SoundManager>.Instance.PlayBackGround((int)ESoundTypes.LevelsBackgroundMusic);
            // Lock icons sit at TableClothesBar/BarBack/"1".."3"/Lock; a stored 1 hides the
            // matching lock.
            for (int i = 1; i <= 3; i++)
            {
                if (PlayerPrefs.GetInt("TableCloth" + i.ToString()) == 1)
                {
                    TableClothesBar.transform.Find("BarBack").transform.Find(i.ToString()).transform.Find("Lock").gameObject.SetActive(false);
                }
            }
            // Vases 1 to 3 live under VaseBar1 and 4 to 5 under VaseBar2; for example "Vases4"
            // equal to 1 hides VaseBar2/4/Lock.
            for (int i = 1; i <= 5; i++)
            {
                if (i <= 3 && PlayerPrefs.GetInt("Vases" + i.ToString()) == 1)
                {
                    VaseBar1.transform.Find(i.ToString()).transform.Find("Lock").gameObject.SetActive(false);
                }
                if (i > 3 && PlayerPrefs.GetInt("Vases" + i.ToString()) == 1)
                {
                    VaseBar2.transform.Find(i.ToString()).transform.Find("Lock").gameObject.SetActive(false);
                }
            }
        }
        void Update()
        {
            if(Singleton<GameManager>.Instance.DirtRemovedCount == 3 && DirtCheck==false)
            {
                Debug.Log("asdsadasd");
                DirtCheck = true;
                Broom.SetActive(false);
                TableClothesBar.SetActive(true);
                // The button's parent is enabled too, because a child stays hidden while its
                // parent is inactive.
                ShowVaseBarButton.transform.parent.gameObject.SetActive(true);
                ShowVaseBarButton.SetActive(true);
            }
        }
        public void ShowText()
        {
            // TextTwo appears only if exactly two dirt pieces are gone when this is called.
            if(Singleton<GameManager>.Instance.DirtRemovedCount == 2)
            {
                TextTwo.SetActive(true);
            }
        }
        public void CloaseWindow()
        {
            Window.SetActive(false);
        }
        public void HideFirstText()
        {
            TextOne.SetActive(false);
        }
        public void ShowClothBar()
        {
            VaseBarsWhole.SetActive(false);
            TableClothesBar.SetActive(true);
        }
        /// <summary>
        /// Swaps the "CurrentVase" object for its sibling "StraightVase" and plays particles, a
        /// sound and a message that hides after 3 seconds.
        /// </summary>
        public void PickUpTheVase(GameObject other)
        {
            TextTwo.SetActive(false);
            if (other.name=="CurrentVase")
            {
                Particles.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.LevelCompleted);
                other.transform.parent.Find("StraightVase").gameObject.SetActive(true);
                other.gameObject.SetActive(false);
                DecorationText.SetActive(true);
                StartCoroutine(HideTextForDecoration());
            }
            else if (other.name=="StraightVase")
            {
                Debug.Log("Do nothing");
            }
            // The shared counter goes up on every call, whichever branch ran.
            Singleton<GameManager>.Instance.DirtRemovedCount++;
        }
        IEnumerator HideTextForDecoration()
        {
            // WaitForSeconds counts scaled time, so a zero time scale would keep the text up.
            yield return new WaitForSeconds(3);
            DecorationText.SetActive(false);
        }
        public void ShowVaseBars()
        {
            VaseBarsWhole.SetActive(true);
            TableClothesBar.SetActive(false);
        }
        public void NextStage()
        {
          
            Debug.Log("Next stage is on");
            Singleton<SoundManager>.Instance.StopBackGround((int)ESoundTypes.LevelsBackgroundMusic);
            Singleton<GameManager>.Instance.BedroomSceneUnlocked = true;
            Singleton<GameManager>.Instance.CheckParticlesOnLevelSelection = true;
            // Resetting the shared counter lets the next level that uses it start from zero.
            Singleton<GameManager>.Instance.DirtRemovedCount = 0;
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelection);
        }
        public void DelayForNextStageButton()
        {
            // Invoke looks the method up by its string name, so renaming RequiredDelay stops the
            // button from appearing, with no compile error.
            Invoke("RequiredDelay", 3);
        }
        public void RequiredDelay()
        {
            NextStageButton.SetActive(true);
        }
        public void ChangePlantSound()
        {
            TextTwo.SetActive(false);
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
        }
        public void ShowVaseBar1()
        {
            VaseBar1.SetActive(true);
            VaseBar2.SetActive(false);
        }
        public void ShowVaseBar2()
        {
            VaseBar1.SetActive(false);
            VaseBar2.SetActive(true);
        }
        public void ShowUnlockBox(GameObject other)
        {
            // The item is stored before any check, so AfterRewardedVideo knows which item a
            // finished video unlocks.
            Singleton<GameManager>.Instance.SceneThreeSelectedCloth = other;
            Debug.Log("ShowUnlockbox");
            // Items already tagged "3-Purchased" in this scene are ignored here; their sprite was
            // applied when the tag was set.
            if (TableClothes.transform.Find(other.name).tag != "3-Purchased")
            {
                Debug.Log("Tag is Empty");
                // Only buttons whose grandparent is "ClothesBar" go on; the vase picker uses
                // VaseShowUnlockBox.
                if (other.transform.parent.parent.name == "ClothesBar")
                {
                    // Hides all 3 cloth and 5 vase previews in the dialogue, so only the one
                    // turned on below shows.
                    for (int i = 0; i < 3; i++)
                    {
                        UnlockDialogue.transform.Find("ClothesToUnlock").GetChild(i).gameObject.SetActive(false);
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        UnlockDialogue.transform.Find("VasesToUnlock").GetChild(i).gameObject.SetActive(false);
                    }
                    // An item unlocked in an earlier session is applied and tagged at once,
                    // without the dialogue.
                    if (PlayerPrefs.GetInt("TableCloth" +other.name)==1)
                    {
                        TableClothes.transform.Find("CurrentClothe").GetComponent<Image>().sprite = TableClothes.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).GetComponent<Image>().sprite;
                        TableClothes.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).tag = "3-Purchased";
                    }
                    else
                    {
                       UnlockDialogue.SetActive(true);
                       UnlockDialogue.transform.Find("ClothesToUnlock").Find(other.name).gameObject.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as ShowUnlockBox for vases, with "VasesBar", UpRightVases and the "Vases" key;
        /// it reuses the SceneThreeSelectedCloth field.
        /// </summary>
        public void VaseShowUnlockBox(GameObject other)
        {
            Singleton<GameManager>.Instance.SceneThreeSelectedCloth = other;
            Debug.Log("ShowUnlockboxFoeVase");
            if (UpRightVases.transform.Find(other.name).tag != "3-Purchased")
            {
                Debug.Log("Tag is Empty");
                if (other.transform.parent.parent.name == "VasesBar")
                {
                    for (int i = 0; i < 3; i++)
                    {
                        UnlockDialogue.transform.Find("ClothesToUnlock").GetChild(i).gameObject.SetActive(false);
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        UnlockDialogue.transform.Find("VasesToUnlock").GetChild(i).gameObject.SetActive(false);
                    }
                    if (PlayerPrefs.GetInt("Vases" + other.name) == 1)
                    {
                        UpRightVases.transform.Find("CurrentVase").GetComponent<Image>().sprite = UpRightVases.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).GetComponent<Image>().sprite;
                        UpRightVases.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).tag = "3-Purchased";
                    }
                    else
                    {
                        UnlockDialogue.SetActive(true);
                        UnlockDialogue.transform.Find("VasesToUnlock").Find(other.name).gameObject.SetActive(true);
                    }
                }
            }
        }
    void OnEnable()
    {
        // The completion event is static, so removing the handler in OnDisable keeps a disabled or
        // destroyed scene from receiving later completions.
        ConsoliAds.onRewardedVideoAdCompletedEvent += AfterRewardedVideo;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AfterRewardedVideo;
    }
    public void YesUnlock()
        {
            Debug.Log("Unlocked Yeah!");
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
                // The item is unlocked only when the completion event fires, not here; with no
                // video ready, the notice shows for 2 seconds and the item stays locked.
                if (ConsoliAds.Instance.IsRewardedVideoAvailable((int)ConsoliConstants.ADZONETYPE.REWARDED))
                {
                    Debug.Log("Rewarded Video is avalable");
                    ConsoliAds.Instance.ShowRewardedVideo((int)ConsoliConstants.ADZONETYPE.REWARDED);
                }
                else
                {
                    VideoNotAvailable.SetActive(true);
                    StartCoroutine(HideVideoMessage());
                }
        }
        IEnumerator HideVideoMessage()
        {
            yield return new WaitForSeconds(2);
            VideoNotAvailable.SetActive(false);
        }
        public void AfterRewardedVideo()
        {
            // Chooses the cloth or vase branch by the stored item's grandparent name, the same
            // test the two unlock-box methods use.
            if (Singleton<GameManager>.Instance.SceneThreeSelectedCloth.transform.parent.parent.name == "ClothesBar")
            {

                TableClothes.transform.Find("CurrentClothe").GetComponent<Image>().sprite = TableClothes.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).GetComponent<Image>().sprite;
                TableClothes.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).tag = "3-Purchased";
                // Saving the key makes Start hide this lock and ShowUnlockBox apply the item
                // directly in later sessions.
                PlayerPrefs.SetInt("TableCloth" + Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name, 1);
            }
            else if (Singleton<GameManager>.Instance.SceneThreeSelectedCloth.transform.parent.parent.name == "VasesBar")
            {
                UpRightVases.transform.Find("CurrentVase").GetComponent<Image>().sprite = UpRightVases.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).GetComponent<Image>().sprite;
                UpRightVases.transform.Find(Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name).tag = "3-Purchased";
                PlayerPrefs.SetInt("Vases" + Singleton<GameManager>.Instance.SceneThreeSelectedCloth.name, 1);
            }
            // The stored item's own Lock child is hidden whichever branch ran, then the dialogue
            // closes.
            Singleton<GameManager>.Instance.SceneThreeSelectedCloth.transform.Find("Lock").gameObject.SetActive(false);
            UnlockDialogue.SetActive(false);
        }
        public void NoUnlock()
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Buttons[0]);
            UnlockDialogue.SetActive(false);
        }
        public void CheckingItemOutClothes(GameObject other)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            // Keeps the sprite shown before the preview in GameManager.SceneThreeDisplayItem so
            // StopCheckingItemOutClothes can put it back.
            Singleton<GameManager>.Instance.SceneThreeDisplayItem = TableClothes.transform.Find("CurrentClothe").gameObject.GetComponent<Image>().sprite;
            TableClothes.transform.Find("CurrentClothe").GetComponent<Image>().sprite = TableClothes.transform.Find(other.name).GetComponent<Image>().sprite;
        }
        public void StopCheckingItemOutClothes(GameObject other)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            // A purchased item keeps the preview as its display. For example, previewing an
            // unpurchased "2" and then stopping restores the saved sprite, but if "2" is tagged
            // "3-Purchased" its sprite stays.
            if (TableClothes.transform.Find(other.name).tag != "3-Purchased")
            {
                TableClothes.transform.Find("CurrentClothe").GetComponent<Image>().sprite = Singleton<GameManager>.Instance.SceneThreeDisplayItem;
            }
        }
        public void CheckingItemOutVases(GameObject other)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            // Uses the same SceneThreeDisplayItem field as the cloth preview, so the two previews
            // overwrite each other's saved sprite.
            Singleton<GameManager>.Instance.SceneThreeDisplayItem = UpRightVases.transform.Find("CurrentVase").gameObject.GetComponent<Image>().sprite;
            UpRightVases.transform.Find("CurrentVase").GetComponent<Image>().sprite = UpRightVases.transform.Find(other.name).GetComponent<Image>().sprite;
        }
        public void StopCheckingItemOutVases(GameObject other)
        {
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ItemClick);
            if (UpRightVases.transform.Find(other.name).tag != "3-Purchased")
            {
                UpRightVases.transform.Find("CurrentVase").GetComponent<Image>().sprite = Singleton<GameManager>.Instance.SceneThreeDisplayItem;
            }
        }
    }
