/*
 * Checks the menu scene that Host.Start leaves behind and what its buttons, keys, slider and links
 * do. Buttons are clicked through Host's click command, which calls MainMenu's public methods at
 * once. Key presses and the slider take effect only in a later frame, hence the short waits. The
 * ad stubs' printed calls show which network each back button used.
 */
using admob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {

	[Fact]
	public void MenuOpensWithTheMainPanelAndEveryAdNetwork () {
		// After the first frame, only the main panel shows.
		Assert.True (Find ("Mainui").activeSelf);
		Assert.All (new[] { "Modeui", "Difficultyui", "settingui", "Quitui" }, p => Assert.False (Find (p).activeSelf));
		Assert.Equal (1f, Find ("Volume").GetComponent<Slider> ().value);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1, MainMenu.difficultyint);
		Assert.InRange (MainMenu.levelScene, 1, 3);
		var printed = Printed ();
		// Every network is set up during the menu's first frame, along with the 320x50 banner and
		// StartApp's splash.
		foreach (var call in new[] { "AdMob loadInterstitial", "UnityAds Initialize YOUR_UNITY_ADS_GAME_ID", "Heyzap Fetch", "StartApp loadAd",
			"Vungle loadAd YOUR_VUNGLE_PLACEMENT_ID", "AdMob showBannerRelative 320x50 TOP_CENTER 0 defaultBanner", "StartApp showSplash" })
			Assert.Contains (call, printed);
	}

	[Fact]
	public void SliderSetsTheVolume () {
		// The slider's value reaches the listener's volume within one frame.
		Do ("slide 0.3", "wait 0.02");
		Assert.Equal (0.3f, AudioListener.volume);
	}

	[Fact]
	public void ButtonsOpenTheirPanelsWithTheButtonSound () {
		Do ("click Play");
		Assert.True (Find ("Modeui").activeSelf);
		Assert.False (Find ("Mainui").activeSelf);
		Do ("click SinglePlayer");
		Assert.True (Find ("Difficultyui").activeSelf);
		Assert.False (Find ("Modeui").activeSelf);
		Do ("click Settings");
		Assert.True (Find ("settingui").activeSelf);
		Assert.False (Find ("Difficultyui").activeSelf);
		// Each of the three clicks plays the button sound once.
		Assert.Equal (3, Count (Printed (), "play ButtonSound"));
	}

	[Fact]
	public void BackButtonsShowAnAdAndThePreviousPanel () {
		Do ("click Play");
		Printed ();
		Do ("click modeBack");
		Assert.True (Find ("Mainui").activeSelf);
		// The interstitial is shown and then loaded again, in that order; carriage returns are
		// dropped so the check holds with Windows line ends.
		Assert.Contains ("AdMob showInterstitial\nAdMob loadInterstitial", Printed ().Replace ("\r", ""));
		Do ("click Play", "click SinglePlayer", "click difficultyBack");
		Assert.True (Find ("Modeui").activeSelf);
		// With AdMob's interstitial used up, StartApp shows one.
		Admob.Instance ().showInterstitial ();
		Printed ();
		Do ("click Settings", "click SettingsBack");
		Assert.True (Find ("Mainui").activeSelf);
		Assert.False (Find ("settingui").activeSelf);
		var printed = Printed ();
		Assert.Contains ("StartApp showAd", printed);
		Assert.DoesNotContain ("AdMob showInterstitial", printed);
	}

	[Fact]
	public void DifficultiesLoadTheLoadingScreen () {
		var buttons = new[] { "Easy", "Medium", "Hard", "Insane" };
		// Easy to Insane set difficultyint to 1 through 4, pick level 1 and load the loading
		// screen within one frame; Host.Start gives each button a fresh menu.
		for (int i = 0; i < buttons.Length; i++) {
			Host.Start ();
			Do ("click " + buttons [i], "wait 0.02");
			Assert.Equal (i + 1, MainMenu.difficultyint);
			Assert.Equal (1, MainMenu.leveltoload);
			Assert.Equal (3, Application.loadedLevel);
		}
	}

	[Fact]
	public void MultiPlayerLoadsTheLoadingScreen () {
		Do ("click MultiPlayer", "wait 0.02");
		// MultiPlayer picks level 2 and goes through the same loading screen.
		Assert.Equal (2, MainMenu.leveltoload);
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyOpensTheQuitPanel () {
		// Escape opens the quit panel even from the mode panel.
		Do ("click Play", "key escape", "wait 0.02");
		Assert.True (Find ("Quitui").activeSelf);
		// QuitButtonNo only closes the panel, while No also brings back the main panel.
		Do ("click QuitButtonNo");
		Assert.False (Find ("Quitui").activeSelf);
		Assert.False (Find ("Mainui").activeSelf);
		Do ("key escape", "wait 0.02", "click No");
		Assert.False (Find ("Quitui").activeSelf);
		Assert.True (Find ("Mainui").activeSelf);
		// QUitButtonYes quits, so Host.Start clears Engine.quit before Yes is tried; both print
		// "Quit".
		Do ("click QUitButtonYes");
		Host.Start ();
		Do ("click Yes");
		Assert.True (Engine.quit);
		Assert.Equal (2, Count (Printed (), "Quit"));
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		// Each link opens an https address.
		Do ("click MoreGames", "click RateUs", "click PrivacyPolicy");
		Assert.Equal (3, Printed ().Split ("OpenURL https://").Length - 1);
	}

	[Fact]
	public void BorderFlashEndsAfterTheLatestHit () {
		// The menu puck's collider is on from the start, so no wait comes first; as in the match,
		// the flash runs from the latest hit.
		Do ("hit two", "wait 0.1", "hit three", "wait 0.1");
		Assert.True (Find ("two").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Find ("three").GetComponent<SpriteRenderer> ().enabled);
		Do ("wait 0.06");
		Assert.All (new[] { "one", "two", "three", "four", "five", "six" }, b => Assert.False (Find (b).GetComponent<SpriteRenderer> ().enabled));
	}
}
