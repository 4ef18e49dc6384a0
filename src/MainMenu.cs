/*
 * Runs a main menu by switching which of five UI panels is active, playing a click sound on each
 * button and passing the player's choices to the next scene through static fields. Start restores
 * time scale and volume, shows only the main panel, sets the default difficulty, picks a random
 * levelScene and sets up several ad SDKs, showing a banner and a splash. Play and difficulty
 * buttons set leveltoload and difficultyint before loading scene index 3. Back buttons show an
 * interstitial from one network when it is ready, or else from a fallback network. Update applies
 * the slider to global audio volume every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

	public GameObject Mainui;
	public GameObject Modeui;
	public GameObject Difficultyui;
	public GameObject settingui;
	public GameObject Quitui;

	/// <summary>
	/// Static so the values outlive this menu's scene and can be read after LoadLevel without a
	/// reference to this object; the play buttons set them just before loading.
	/// </summary>
	public static int leveltoload;
	public static int difficultyint;
	public static int levelScene;

	public Slider Volume;

	public GameObject ButtonSound;

	// Use this for initialization
	void Start () {

		// The slider starts at full each time the menu loads, and Update copies it into
		// AudioListener.volume, so global volume resets to 1 here.
		Volume.GetComponent<Slider>().value = 1f;

		// Time.timeScale is global and persists across scene loads, so it is set back to 1 for the
		// menu to run at normal speed.
		Time.timeScale = 1;
	
		Mainui.SetActive (true);
		Modeui.SetActive (false);
		Difficultyui.SetActive (false);
		settingui.SetActive (false);
		Quitui.SetActive (false);

		difficultyint = 1;
		// The integer overload of Random.Range excludes its upper bound, so this yields 1, 2 or 3.
		levelScene = Random.Range (1, 4);

		admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID","YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance().loadInterstitial();

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZInterstitialAd.Fetch ();

		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();

		var placements = new Dictionary<string, bool>() {
			{"YOUR_VUNGLE_PLACEMENT_ID", false}
		};
		// The dictionary's keys are copied into an array because init takes the placement IDs as a
		// string array.
		var keys = new string[placements.Keys.Count];
		placements.Keys.CopyTo(keys, 0);
		Vungle.init("YOUR_VUNGLE_APP_ID", keys);
		Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");

		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner,admob.AdPosition.TOP_CENTER,0,"defaultBanner");
		StartApp.StartAppWrapper.showSplash();

	}

	// Update is called once per frame
	void Update () {

		AudioListener.volume = Volume.GetComponent<Slider> ().value;

		// Shows the quit panel on top of whatever panel is open; the others are left active.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Quitui.SetActive (true);

		}

		
	
	}

	public void Play(){
	
		Modeui.SetActive (true);
		Mainui.SetActive (false);
		Difficultyui.SetActive (false);
		settingui.SetActive (false);
		Quitui.SetActive (false);

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
	}

	public void SinglePlayer(){

		Difficultyui.SetActive (true);
		Modeui.SetActive (false);
		Mainui.SetActive (false);
		settingui.SetActive (false);
		Quitui.SetActive (false);
		ButtonSound.GetComponent<AudioSource> ().Play ();

	}

	public void MultiPlayer(){
		ButtonSound.GetComponent<AudioSource> ().Play ();

		// Multiplayer sets leveltoload to 2, while every difficulty button sets it to 1 and also
		// sets difficultyint from 1 (Easy) to 4 (Insane).
		leveltoload = 2;
		Application.LoadLevel (3);

	
	}

	public void Easy(){
		ButtonSound.GetComponent<AudioSource> ().Play ();

		difficultyint = 1;
		leveltoload = 1;
		Application.LoadLevel (3);
	}

	public void Medium(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		difficultyint = 2;
		leveltoload = 1;
		Application.LoadLevel (3);
	}

	public void Hard(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		difficultyint = 3;
		leveltoload = 1;
		Application.LoadLevel (3);
	}

	public void Insane(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		difficultyint = 4;
		leveltoload = 1;
		Application.LoadLevel (3);
	}
	public void Yes(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		Application.Quit ();
	}

	/// <summary>
	/// Unlike QuitButtonNo, this also brings the main panel back.
	/// </summary>
	public void No(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		Quitui.SetActive (false);
		Mainui.SetActive (true);
	}
	public void QUitButtonYes(){
		
		ButtonSound.GetComponent<AudioSource> ().Play ();
		
		Application.Quit ();
	}
	
	public void QuitButtonNo(){

		ButtonSound.GetComponent<AudioSource> ().Play ();

		Quitui.SetActive (false);
	}

	public void modeBack(){

		// An interstitial is shown only when it is reported ready, and the next one is requested
		// at once; otherwise the other network's ad is shown and reloaded.
		if (admob.Admob.Instance().isInterstitialReady()) {
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
		}  
		else {
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
		}

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		Modeui.SetActive (false);
		Mainui.SetActive (true);

	}

	public void difficultyBack(){

		if (admob.Admob.Instance().isInterstitialReady()) {
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
		}  
		else {
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
		}

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		Difficultyui.SetActive (false);
		Modeui.SetActive (true);
	
	}

	public void SettingsBack(){

		if (admob.Admob.Instance().isInterstitialReady()) {
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
		}  
		else {
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
		}

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		settingui.SetActive (false);
		Mainui.SetActive (true);
	
	}

	public void Settings(){

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		settingui.SetActive (true);
		Modeui.SetActive (false);
		Difficultyui.SetActive (false);
		Mainui.SetActive (false);
		Quitui.SetActive (false);
	}

	public void MoreGames(){

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
	
	}

	public void RateUs(){

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hockeygame");
	
	}

	public void PrivacyPolicy(){

		ButtonSound.GetComponent<AudioSource> ().Play ();
	
		Application.OpenURL("https://studio.example/privacy-policy/");
	
	}
}
