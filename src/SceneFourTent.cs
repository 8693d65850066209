/*
 * Lets the player pick a tent colour, previewing each swatch in a shared "Current" image. Locked
 * colours open a dialogue that offers a rewarded video, and the clicked item is kept in
 * GameManager until the ad completes. A tent's unlock is saved in PlayerPrefs as "Tent" plus the
 * item name. Within the scene, a swatch tagged "4-TentPurchased" counts as already bought. The
 * chosen sprite is handed to GameManager when the stage ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ConsoliLib;
using UnityEngine.UI;

public class SceneFourTent : BaseMenu
{
	public GameObject DialogueBox;
	public GameObject AllColors;
	public GameObject TentColors;

	public GameObject[] ListOfTents;
	public GameObject VideoNotAvailable;

	void Start ()
	{
		GA_Analytics.LogScreen ("TentScene");
		// Tents 1 to 3 map to ListOfTents indices 0 to 2, so the saved key "Tent2" unlocks
		// ListOfTents[1].
		for (int i = 0; i < 3 ; i++) 
		{
			if (PlayerPrefs.GetInt ("Tent" + (i + 1)) == 1) 
			{
				ListOfTents [i].transform.Find ("Lock").gameObject.SetActive (false);
			}
		}
	}

	public void ShowUnlockDialogue(GameObject other)
	{
		GameManager.Instance.SceneFourTentUnlockedItem = other;
		Debug.Log("Item" + GameManager.Instance.SceneFourTentUnlockedItem);
		// A tagged swatch needs no work, so clicking it again does nothing.
		if(TentColors.transform.Find(other.name).tag != "4-TentPurchased")
		{	
			if(PlayerPrefs.GetInt("Tent"+ other.name) != 1)
			{
				
				DialogueBox.SetActive(true);

				// All three previews are hidden before the one matching the item's name is shown.
				for(int i=0; i<3; i++)
				{
					AllColors.transform.GetChild(i).gameObject.SetActive(false);
				}

				AllColors.transform.Find(other.name).gameObject.SetActive(true);
			}
			else
			{
				// If the colour was unlocked in an earlier session but is not yet tagged, it is
				// tagged and applied at once without a dialogue.
				TentColors.transform.Find(GameManager.Instance.SceneFourTentUnlockedItem.name).tag = "4-TentPurchased";
				GameManager.Instance.SceneFourTentUnlockedItem.transform.Find("Lock").gameObject.SetActive(false);
				TentColors.transform.Find("Current").gameObject.GetComponent<Image>().sprite =  TentColors.transform.Find(GameManager.Instance.SceneFourTentUnlockedItem.name).gameObject.GetComponent<Image>().sprite;
			}
		}
	}

	void OnEnable()
	{	
		ConsoliAds.onRewardedVideoAdCompletedEvent += AfterRewardedVideo;
	}
	
	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= AfterRewardedVideo;
	}


	public void YesUnlock()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);
		if (ConsoliAds.Instance.IsRewardedVideoAvailable ((int)ConsoliConstants.ADZONETYPE.REWARDED)) 
		{
			ConsoliAds.Instance.ShowRewardedVideo ((int)ConsoliConstants.ADZONETYPE.REWARDED);
		} 
		else 
		{
			VideoNotAvailable.SetActive (true);
			StartCoroutine ("HideVideoMessage");
		}
	}


	IEnumerator HideVideoMessage ()
	{
		yield return new WaitForSeconds (2f);
		VideoNotAvailable.SetActive (false);
	}
	
	public void AfterRewardedVideo()
	{
		TentColors.transform.Find(GameManager.Instance.SceneFourTentUnlockedItem.name).tag = "4-TentPurchased";
		GameManager.Instance.SceneFourTentUnlockedItem.transform.Find("Lock").gameObject.SetActive(false);
		TentColors.transform.Find("Current").gameObject.GetComponent<Image>().sprite =  TentColors.transform.Find(GameManager.Instance.SceneFourTentUnlockedItem.name).gameObject.GetComponent<Image>().sprite;
		// The key uses the item name directly, so item "2" saves "Tent2", which Start reads back.
		PlayerPrefs.SetInt("Tent"+ GameManager.Instance.SceneFourTentUnlockedItem.name, 1);
		DialogueBox.SetActive(false);
	}
	
	public void NoUnlock()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.ItemClick);
		DialogueBox.SetActive(false);
	}

	/// <summary>
	/// The shown sprite is saved before it is swapped, so DontShowTentColors can restore it when
	/// the preview ends.
	/// </summary>
	public void ShowTentColors (GameObject other)
	{
		GameManager.Instance.SceneFourTentCurrentItem = TentColors.transform.Find("Current").gameObject.GetComponent<Image>().sprite;
		TentColors.transform.Find("Current").GetComponent<Image>().sprite =  TentColors.transform.Find(other.name).GetComponent<Image>().sprite;
	}

	public void DontShowTentColors (GameObject other)
	{
		
		// After a purchase the previewed sprite is kept, because the swatch is now tagged. An
		// unpurchased preview goes back to the saved sprite.
		if(TentColors.transform.Find(other.name).tag != "4-TentPurchased")
		{
			TentColors.transform.Find("Current").GetComponent<Image>().sprite = GameManager.Instance.SceneFourTentCurrentItem;
		}
		
	}

	public void NextStageButton()
	{
		ConsoliAds.Instance.ShowInterstitial (1);
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.Buttons[0]);
		// The wall-marks count goes back to 0 and the final tent sprite is stored for later scenes
		// before this menu is popped.
		GameManager.Instance.TotalMarksOnTheWall = 0;
		GameManager.Instance.LastColorOfTent = TentColors.transform.Find("Current").gameObject.GetComponent<Image>().sprite;
		GameManager.Instance.TentStageDone = true;
		MenuManager.Instance.PopMenu ();
	}
}
