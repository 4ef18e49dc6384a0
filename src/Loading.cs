/*
 * Shows an ad on start, then fills loadingbar over five seconds and loads the scene whose index is
 * in MainMenu.leveltoload.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;

public class Loading : MonoBehaviour {
	public float timer;
	public Image loadingbar;
	public Text percentage;
	// Use this for initialization
	void Start () {
		// Game screens can leave timeScale at 0, which would keep deltaTime at 0 and stop the bar
		// from ever filling.
		Time.timeScale = 1;
		timer = 5;
		Admob.Instance().removeBanner("defaultBanner");

		if (Admob.Instance().isInterstitialReady()){
			Admob.Instance().removeBanner("defaultBanner");
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_CENTER,0,"defaultBanner");
			Admob.Instance().showInterstitial();
			Admob.Instance().loadInterstitial();
				}
				else {
					Admob.Instance().removeBanner("defaultBanner");
					Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_CENTER,0,"defaultBanner");
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
				}
				
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0) {
			timer -= Time.deltaTime;
						// The bar fills by one fifth per second, so it is about full after 5
						// seconds, and at 2.5 seconds the text reads "50".
						loadingbar.fillAmount += Time.deltaTime/5;	
				}

		if (timer <= 0) {
						// LoadLevel is called on every frame once timer reaches zero, until the
						// scene actually changes.
						Application.LoadLevel (MainMenu.leveltoload);
				}
		percentage.text = (loadingbar.fillAmount*100).ToString("F0");
	}
}
