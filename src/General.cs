/*
 * Runs a match in scene 1 or 2. Start picks the round length and background sprite. Update then
 * counts the round down, copies scores and time into the UI, and when time reaches zero it freezes
 * time, opens the win, lose or draw panel and shows one full-screen ad. P1_Score and P2_Score are
 * raised by GoalScript, and the static GoalScript.goal1 and goal2 flags tell Update to bring the
 * puck back after a two-second wait. The button methods pause, resume, restart or change scene,
 * and each swaps the top banner.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;
using Heyzap;



public class General : MonoBehaviour {
	public GameObject Pauseui;
	public GameObject winPanel;
	public GameObject loosePanel;
	public GameObject DrawPanel;
	public GameObject QuitPanel;
	public int P1_Score;
	public int P2_Score;
	public Text scorep1;
	public Text scorep2;
	public GameObject connectionPanel;
	public Sprite one,two,three,four;
	public GameObject bg;
	public GameObject puck;
	/// <summary>
	/// Seconds left before the puck is switched back on after a goal; it is reset to 2 after each
	/// respawn.
	/// </summary>
	float timer;
	/// <summary>
	/// Seconds left in the round. Scene 1 sets a random value from 120 to 220, scene 2 sets 100,
	/// and any other scene keeps the inspector value.
	/// </summary>
	public float GameTimer;
	public Text leveltimer;
	/// <summary>
	/// Scene 2 runs its countdown only while this is true. Start resets it because a static keeps
	/// its value across scene loads.
	/// </summary>
	public static bool multistart;
	/// <summary>
	/// Update keeps running every frame after timeScale is set to 0, so the result blocks run again
	/// each frame. This flag lets only the first of those frames show an ad; only Start clears it.
	/// </summary>
	bool once;
	 
	void Start () {
		multistart= false;
		once = false;
			// Time.timeScale is global and survives scene loads, and the end, pause and quit paths
			// leave it at 0, so it must be set back here or deltaTime would stay 0.
			Time.timeScale = 1;
		// Removing before showing under the same name replaces any 300x120 banner left from a
		// pause or result screen with the standard size.
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER,0,"defaultBanner");



		if (Application.loadedLevel == 1) {
			GameTimer = Random.Range (120f, 220f);
		} 

		if (Application.loadedLevel == 2) {
			GameTimer = 100;
		}
		timer = 2;
		P1_Score = 0;
		P2_Score = 0;
		// Values 1 to 4 choose a background sprite; any other value leaves the sprite bg already
		// has.
		switch(MainMenu.levelScene){

		case 1:
			bg.GetComponent<SpriteRenderer>().sprite = one;
			break;
			
		case 2:
			bg.GetComponent<SpriteRenderer>().sprite = two;
			break;

		case 3:
			bg.GetComponent<SpriteRenderer>().sprite = three;
			break;	
		case 4:
			bg.GetComponent<SpriteRenderer>().sprite = four;
			break;
		}




				
		}

	
	void Update () {
	
		if (Application.loadedLevel == 1) {

			// The subtraction can overshoot: 0.01 minus a 0.016 frame gives -0.006, which the <= 0
			// test below still catches.
			if (GameTimer > 0) {
				GameTimer -= Time.deltaTime;

			}	
			// The three outcome tests are separate ifs, but the scores are fixed at this point, so
			// exactly one of them matches. Because deltaTime is 0 from here on, the panel stays
			// open and the score cannot change.
			if (GameTimer <= 0) {
				if (P1_Score>P2_Score){
					winPanel.SetActive(true);
					Time.timeScale= 0;
					// For a win in scene 1 the ad is picked in this order: Vungle, AdMob
					// interstitial, Unity Ads, then StartApp as the fallback. Every branch also
					// shows a 300x120 banner and sets once.
					if (!once){
						if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							once = true;
						}
						else if(Admob.Instance().isInterstitialReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							Admob.Instance().showInterstitial();
							Admob.Instance().loadInterstitial();
							once = true;
						}
						else if(UnityEngine.Advertisements.Advertisement.IsReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							UnityEngine.Advertisements.Advertisement.Show();
							once = true;
						}
						else {
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						once = true;
					}
}
				}
				// For a loss in scene 1 Heyzap is tried first, then Vungle, then AdMob, then
				// StartApp.
				if (P2_Score > P1_Score) {
					Time.timeScale = 0;
					loosePanel.SetActive(true);
					
					if (!once){
					if(HZInterstitialAd.IsAvailable()){
						HZInterstitialAd.Show();
						HZInterstitialAd.Fetch();
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						once = true;
					}
					else if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							once = true;
						}


					else if(Admob.Instance().isInterstitialReady()){
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						Admob.Instance().showInterstitial();
						Admob.Instance().loadInterstitial();
						once = true;
					}
					else if (HZInterstitialAd.IsAvailable()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							HZInterstitialAd.Show();
							once = true;
						}
					else{
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						once = true;
					}
					}
				}
				// A draw in scene 1 uses the same ad order as a win.
				if (P1_Score == P2_Score) {
					Time.timeScale = 0;
					DrawPanel.SetActive(true);
					
					if (!once){
					if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
						Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
						Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						once = true;
					}					
					else if(Admob.Instance().isInterstitialReady()){
					Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						Admob.Instance().showInterstitial();
						Admob.Instance().loadInterstitial();
						once = true;
					}
					else if(UnityEngine.Advertisements.Advertisement.IsReady()){
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						UnityEngine.Advertisements.Advertisement.Show();
						once = true;
					}
					else{
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						once = true;
					}
					}
				}
			}
		}
		// Scene 2 counts down once both players are in.
		if (Application.loadedLevel == 2 && !multistart && GameObject.FindGameObjectsWithTag("Player").Length >= 2) {
			// Once this is set, the !multistart test above skips the tag search on every later
			// frame. Hiding the panel marks the match as started.
			multistart = true;
			connectionPanel.SetActive(false);
		}
		// Scene 2 uses the same end-of-round logic as scene 1, but a win or a draw here tries
		// Unity Ads before the AdMob interstitial.
		if (Application.loadedLevel == 2 && multistart) {
			if (GameTimer > 0) {
				GameTimer -= Time.deltaTime;
				
			}	

			if (GameTimer <= 0) {
				if (P1_Score>P2_Score){
					winPanel.SetActive(true);
					Time.timeScale= 0;
					if (!once){
						if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							once = true;
						}
						else if(UnityEngine.Advertisements.Advertisement.IsReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							UnityEngine.Advertisements.Advertisement.Show();
							once = true;
						}
						else if(Admob.Instance().isInterstitialReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							Admob.Instance().showInterstitial();
							Admob.Instance().loadInterstitial();
							once = true;
						}
						else{ 
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							StartApp.StartAppWrapper.showAd();
							StartApp.StartAppWrapper.loadAd();
							once = true;
						}
					}
				}
				if (P2_Score > P1_Score) {
					Time.timeScale = 0;
					loosePanel.SetActive(true);
					
					// For a loss in scene 2 the order is Heyzap, Vungle, AdMob, then StartApp.
					if (!once){
					if(HZInterstitialAd.IsAvailable()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						HZInterstitialAd.Show();
						once = true;
						}
				
					else if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
							once = true;
						}
					else if(Admob.Instance().isInterstitialReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						Admob.Instance().showInterstitial();
						Admob.Instance().loadInterstitial();
						once = true;
					}
					else {
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						once = true;
					}
					}
				}
				if (P1_Score==P2_Score) {
					Time.timeScale = 0;
					DrawPanel.SetActive(true);
					
					if (!once){
					 if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						once = true;
					}
					else if(UnityEngine.Advertisements.Advertisement.IsReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						UnityEngine.Advertisements.Advertisement.Show();
						once = true;
					}
					else if(Admob.Instance().isInterstitialReady()){
							Admob.Instance().removeBanner("defaultBanner");
							Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						Admob.Instance().showInterstitial();
						Admob.Instance().loadInterstitial();
						once = true;
					}
					else{
						Admob.Instance().removeBanner("defaultBanner");
						Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						once = true;
					}
					}
				}
			}
		}
		// F0 rounds to whole seconds, so 99.6 shows as "100". In scene 2 the display stays at 100
		// until both players are found.
		leveltimer.text = GameTimer.ToString("F0");
// Escape freezes time and opens the quit panel in every scene. QuitNoButton later swaps it for the
// pause panel and leaves time frozen.
if (Input.GetKeyDown(KeyCode.Escape)) {
					Time.timeScale = 0;
					QuitPanel.SetActive(true);
				}
		scorep1.text = P1_Score.ToString();
		scorep2.text = P2_Score.ToString();
		// After a goal the puck comes back once timer runs out.
		if (GoalScript.goal1 || GoalScript.goal2) {
			// GoalScript deactivates the puck object on a goal, so its own Update stops and the
			// puck must be reactivated from here. With timeScale at 1 this takes 2 seconds; while
			// paused, deltaTime is 0 and the wait does not advance.
			timer -= Time.deltaTime;
			if (timer <= 0) {
				puck.SetActive(true);
				// Clearing both flags and resetting timer to 2 stops this countdown until the next
				// goal.
				GoalScript.goal1 = false;
				GoalScript.goal2 = false;
				timer = 2;
			}
		}
	}



	/// <summary>
	/// The banner is removed first, so each branch only has to show it again. The first ready
	/// network is used in this order: Vungle, Unity Ads, AdMob, then StartApp. Nothing limits this
	/// to one ad, so every press can show one.
	/// </summary>
	public void PauseButton(){
		Admob.Instance().removeBanner("defaultBanner");
		if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
							Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
							Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
			Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
		}

		else if(UnityEngine.Advertisements.Advertisement.IsReady()){
			Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else if(Admob.Instance().isInterstitialReady()){
			Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
			Admob.Instance().showInterstitial();
			Admob.Instance().loadInterstitial();
		}
		else{
			
			Admob.Instance().showBannerRelative(new AdSize(300,120), AdPosition.TOP_CENTER,0,"defaultBanner");
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
		}


		Time.timeScale = 0;
		Pauseui.SetActive (true);
	}



	/// <summary>
	/// Restores the standard banner size that Start uses and restarts time. The pause panel is
	/// hidden, but the quit panel is not touched.
	/// </summary>
	public void ResumeButton(){
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER,0,"defaultBanner");
		Time.timeScale = 1;
		Pauseui.SetActive (false);
	}


	public void MenuButton(){
		Admob.Instance().removeBanner("defaultBanner");
		// The Loading script reads MainMenu.leveltoload to choose the scene it loads after its
		// five-second bar.
		MainMenu.leveltoload = 0;
		Application.LoadLevel (3);
	}

	public void RestartButton(){
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeBanner("defaultBanner");
		// Reloading the current scene runs Start again, which resets timeScale, both scores, once
		// and multistart.
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void QuitYesButton(){
		Application.Quit ();


	}
	/// <summary>
	/// Time is still frozen from the Escape press, so the player reaches the pause panel and must
	/// use ResumeButton to continue.
	/// </summary>
	public void QuitNoButton(){
		QuitPanel.SetActive (false);
		Pauseui.SetActive(true);
	}
	/// <summary>
	/// Changes scene the same way as MenuButton but does not remove the banner.
	/// </summary>
	public void HidePanel(){
		MainMenu.leveltoload = 0;
		Application.LoadLevel (3);
	}



}
