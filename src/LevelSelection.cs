/*
 * Runs the level-selection menu. On start it shows an interstitial ad, plays a one-off completion
 * effect if the game manager flagged it, logs the screen, and shows an intro dialogue on the first
 * visit. It then reveals each room whose unlock flag is set. A purring sound repeats every five
 * seconds through Invoke until a selection or back action cancels it. Each selection plays a click
 * and pushes a game state onto the menu manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : BaseMenu
{
	public GameObject Kitchen;
	public GameObject Bedroom;
	public GameObject Dining;
	public GameObject CatScene;
	public GameObject Girl;
	public GameObject DialogueScreen;
	public GameObject Particles;
	public GameObject CatDialogue;


	private void Start()
	{
		ConsoliAds.Instance.ShowInterstitial ();

		if (Singleton<GameManager>.Instance.CheckParticlesOnLevelSelection)
		{
			Particles.SetActive (true);
			Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelCompleted);
			// Clearing the flag means the particles and sound play only once per completion, not
			// on every later visit.
			Singleton<GameManager>.Instance.CheckParticlesOnLevelSelection = false;
		}

		// Starts the purr loop; PlayCatSound re-arms itself after each play.
		Invoke ("PlayCatSound", 5f);

		GA_Analytics.LogScreen ("LevelSelection");

		//girl and dialogue screen
		if (PlayerPrefs.GetInt ("FirstTimeLevelSelection") == 0)
		{
			// The key goes from 0 to 1, so this branch runs on the first visit only. Saving at
			// once keeps it from showing again if the app closes.
			PlayerPrefs.SetInt ("FirstTimeLevelSelection",PlayerPrefs.GetInt("FirstTimeLevelSelection")  + 1);
			PlayerPrefs.Save ();
			Girl.SetActive (true);
			DialogueScreen.SetActive (true);
		}

		//unlocking all scenes based on progress
		if (Singleton<GameManager>.Instance.KitchenSceneUnlocked)
		{
			// An unlocked room hides its dark overlay child and enables its SpriteButton, so it
			// becomes clickable.
			Kitchen.transform.Find ("BlackLayer").gameObject.SetActive (false);
			Kitchen.transform.GetComponent<SpriteButton> ().enabled = true;
		}

		if (Singleton<GameManager>.Instance.BedroomSceneUnlocked)
		{
			Bedroom.transform.Find ("BlackLayer").gameObject.SetActive (false);
			Bedroom.transform.GetComponent<SpriteButton> ().enabled = true;
		}

		if (Singleton<GameManager>.Instance.DiningSceneUnlocked)
		{
			Dining.transform.Find ("BlackLayer").gameObject.SetActive (false);
			Dining.transform.GetComponent<SpriteButton> ().enabled = true;
		}

		if (Singleton<GameManager>.Instance.CatSceneUnlocked)
		{
			// The cat scene uses a UI Button and a scale tween instead of an overlay.
			CatScene.transform.GetComponent<Button> ().enabled = true;
			CatScene.GetComponent<TweenScale> ().PlayForward ();

			// CheckDialog limits the cat dialogue to one showing while the game manager's flag
			// stays true.
			if (!Singleton<GameManager>.Instance.CheckDialog)
			{
				CatDialogue.SetActive (true);
				Singleton<GameManager>.Instance.CheckDialog = true;
			}
		}
	}

	void PlayCatSound()
	{
		// Cancelling first leaves only one pending call, so the loop never doubles up.
		CancelInvoke ("PlayCatSound");
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.CatPuringSound);
		Invoke ("PlayCatSound", 5f);
	}
	

	public void OnBathroomSelected()
	{
		// With no arguments, CancelInvoke stops every pending invoke on this behaviour, ending the
		// purr loop before the menu changes.
		CancelInvoke ();
		Debug.Log ("Bathroom selected");
		// Only the bathroom choice also stops the background sound.
		Singleton<SoundManager>.Instance.StopBackGround (1);
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelClick);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.SceneOne);
	}


	public void OnBedroomSelected()
	{
		CancelInvoke ();
		Debug.Log ("Bedroom selected");
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelClick);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.SceneFour);
	}

	public void OnKitchenSelected()
	{
		CancelInvoke ();
		Debug.Log ("Kitchen selected");
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelClick);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.SceneTwo);
	}
	public void OnDiningroomSelected()
	{
		CancelInvoke ();
		Debug.Log ("Diningroom selected");
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelClick);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.SceneThree);
	}

	public void OnCatSceneSelected()
	{
		CancelInvoke ();
		Debug.Log ("CatScene selected");
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.LevelClick);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.SceneFive);
	}

	public void BackButton()
	{
		CancelInvoke ();
		Singleton<MenuManager> .Instance.PushMenu (GameManager.GameState.StartGameScene);
	}

	/// <summary>
	/// Gives the BaseMenu back hook the same behaviour as BackButton.
	/// </summary>
	public override void OnBackBtnPress()
	{
		CancelInvoke ();
		Singleton<MenuManager> .Instance.PushMenu (GameManager.GameState.StartGameScene);
	}

	public void MoreApp()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
	}
}
