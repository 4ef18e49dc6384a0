/*
 * Plays the match scenes through the host's commands and checks what General, GoalScript and the
 * ad stubs leave behind. Each test starts in the menu, because Game's constructor calls
 * Host.Start, and Play goes through the loading screen into scene 1 or 2; a test that needs
 * several matches calls Host.Start again first. Time moves only in 0.02 s frames, so each wait is
 * chosen to land just before or just after a timed change. The ad stubs keep their ready flags in
 * static fields, and tests use them up on purpose to steer which network shows.
 */
using System;
using System.Linq;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : Game {

	/// <summary>
	/// Reads the label of the first object with that name, whether shown or hidden.
	/// </summary>
	static string Text (string name) {
		return Find (name).GetComponent<Text> ().text;
	}

	[Fact]
	public void LoadingShowsAnAdAndFillsTheBarOverFiveSeconds () {
		// Within two frames the loading screen has started, and by then the medium banner and the
		// interstitial are expected.
		Do ("click MultiPlayer", "wait 0.04");
		var printed = Printed ();
		Assert.Contains ("AdMob showBannerRelative 300x250 TOP_CENTER 0 defaultBanner", printed);
		Assert.Contains ("AdMob showInterstitial", printed);
		// At 2.5 s into loading the label reads 50, at 5 s it reads 100, and two frames later
		// scene 2 is loaded.
		Do ("wait 2.46");
		Assert.Equal ("50", Text ("percentage"));
		Do ("wait 2.5");
		Assert.Equal ("100", Text ("percentage"));
		Do ("wait 0.04");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void MatchStartsWithItsLengthScoresAndBackground () {
		Play (1);
		// The single-player length may vary, so only its range is checked; two-player is expected
		// at exactly 100.
		Assert.InRange (General.GameTimer, 119.9f, 220f);
		Assert.Equal (0, General.P1_Score + General.P2_Score);
		// A levelScene of 1 to 3 picks sprite one to three.
		Assert.Equal (new[] { "one", "two", "three" } [MainMenu.levelScene - 1], Find ("bg").GetComponent<SpriteRenderer> ().sprite.name);
		Host.Start ();
		Play (2);
		Assert.Equal (100f, General.GameTimer);
	}

	[Fact]
	public void BackgroundFollowsLevelSceneFourAndIgnoresOthers () {
		// Set after the menu's first frame, which leaves levelScene between 1 and 3, so this value
		// holds into the match.
		MainMenu.levelScene = 4;
		Play (1);
		Assert.Equal ("four", Find ("bg").GetComponent<SpriteRenderer> ().sprite.name);
		Host.Start ();
		MainMenu.levelScene = 5;
		Play (1);
		// An index with no matching sprite leaves the scene's own "bg" sprite in place.
		Assert.Equal ("bg", Find ("bg").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void TwoPlayerCountdownStartsOnceBothPlayersAreIn () {
		Play (2);
		// With only one player, the timer stays at 100 and the connection panel stays up.
		Do ("wait 5");
		Assert.Equal ("100", Text ("leveltimer"));
		Assert.True (Find ("connectionPanel").activeSelf);
		// One frame after the second Player appears, the panel closes and the count begins; 99 s
		// later the label reads 1, and 2 s more end the match in a 0 to 0 draw.
		Do ("join", "wait 0.02");
		Assert.False (Find ("connectionPanel").activeSelf);
		Do ("wait 99");
		Assert.Equal ("1", Text ("leveltimer"));
		Do ("wait 2");
		Assert.True (Find ("DrawPanel").activeSelf);
	}

	[Fact]
	public void TimerLabelCountsDownInWholeSeconds () {
		Play (1);
		var start = General.GameTimer;
		Do ("wait 3");
		// The 0.01 tolerance allows for float drift over 150 frames.
		Assert.Equal (start - 3, General.GameTimer, 0.01f);
		Assert.Equal (General.GameTimer.ToString ("F0"), Text ("leveltimer"));
	}

	[Fact]
	public void MatchEndOpensOneResultPanelAndOneAd () {
		// A score of 1 gives P1 a goal, -1 gives P2 one and 0 leaves a draw; only the matching
		// panel may show.
		foreach (var score in new[] { 1, -1, 0 }) {
			Host.Start ();
			Play (1);
			General.P1_Score = Math.Max (score, 0);
			General.P2_Score = Math.Max (-score, 0);
			// Less than one frame's 0.02 s, so the next frame ends the match.
			General.GameTimer = 0.01f;
			Do ("wait 1");
			var printed = Printed ();
			Assert.Equal (0f, Time.timeScale);
			Assert.Equal (new[] { score > 0, score < 0, score == 0 }, new[] { "winPanel", "loosePanel", "DrawPanel" }.Select (p => Find (p).activeSelf));
			// Exactly one of Vungle or Heyzap shows, whichever comes first for that outcome.
			Assert.Equal (1, Count (printed, "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID") + Count (printed, "Heyzap Show"));
		}
	}

	/// <summary>
	/// Each row lists, for a level and a score, the networks in the order the match end tries them;
	/// run k uses up the first k, so the k-th must show. The last entry of a row is never used up,
	/// so UnityAds and StartApp need no case in UseUp.
	/// </summary>
	[Theory]
	[InlineData (1, 1, 0, "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "AdMob showInterstitial", "UnityAds Show")]
	[InlineData (1, 0, 1, "Heyzap Show", "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "AdMob showInterstitial", "StartApp showAd")]
	[InlineData (1, 0, 0, "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "AdMob showInterstitial", "UnityAds Show")]
	[InlineData (2, 1, 0, "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "UnityAds Show")]
	[InlineData (2, 0, 1, "Heyzap Show", "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "AdMob showInterstitial", "StartApp showAd")]
	[InlineData (2, 0, 0, "Vungle playAd YOUR_VUNGLE_PLACEMENT_ID", "UnityAds Show")]
	public void MatchEndAdComesFromTheFirstReadyNetwork (int level, int p1, int p2, params string[] order) {
		for (int ready = 0; ready < order.Length; ready++) {
			Host.Start ();
			Play (level);
			// Lets scene 2's count run; in scene 1 the command is only reported as unknown, and
			// the Printed call below drops that message.
			Do ("join");
			for (int i = 0; i < ready; i++)
				UseUp (order [i]);
			General.P1_Score = p1;
			General.P2_Score = p2;
			General.GameTimer = 0.01f;
			Printed ();
			// Five frames, enough for the 0.01 s that is left to run out.
			Do ("wait 0.1");
			var printed = Printed ();
			Assert.Contains (order [ready], printed);
			// Whichever network shows, the banner switches to 300x120.
			Assert.Contains ("AdMob showBannerRelative 300x120 TOP_CENTER 0 defaultBanner", printed);
		}
	}

	// The ad's own show call, which leaves that network with no ready ad.
	static void UseUp (string show) {
		if (show.StartsWith ("Vungle"))
			Vungle.playAd ("YOUR_VUNGLE_PLACEMENT_ID");
		if (show.StartsWith ("AdMob"))
			Admob.Instance ().showInterstitial ();
		if (show.StartsWith ("Heyzap"))
			HZInterstitialAd.Show ();
	}

	[Fact]
	public void GoalScoresAndPlacesThePuck () {
		Play (1);
		// The first 2 s wait until the puck's collider is on; then one goal and one frame follow.
		Do ("wait 2", "hit goalp1", "wait 0.02");
		Assert.Equal (1, General.P1_Score);
		Assert.Equal ("1", Text ("scorep1"));
		Assert.False (Find ("puck").activeSelf);
		// After P1's goal the puck waits hidden at the second start place, y -2.
		Assert.Equal (-2f, Find ("puck").transform.position.y);
		Assert.Equal (3f, AiDelay.timer, 0.05f);
		Assert.Contains ("play goalSound", Printed ());
	}

	[Fact]
	public void PuckComesBackAfterAGoal () {
		Play (1);
		Do ("wait 2", "hit goalp2", "wait 1.96");
		Assert.False (Find ("puck").activeSelf);
		Do ("wait 0.06");
		Assert.True (Find ("puck").activeSelf);
		Assert.Equal (2f, Find ("puck").transform.position.y);
		// About 0.8 s after the puck's return the hit counts for nothing, while the one 0.12 s
		// later scores.
		Do ("wait 0.76", "hit goalp1");
		Assert.Equal (0, General.P1_Score);
		Do ("wait 0.12", "hit goalp1", "wait 0.02");
		Assert.Equal ("1", Text ("scorep1"));
		Assert.Equal (1, General.P2_Score);
	}

	[Fact]
	public void PuckColliderIsOffForTheFirstTwoSeconds () {
		Play (1);
		// At 1.8 s the collider is off, so the hit never reaches the puck; by 2 s the collider is
		// on.
		Do ("wait 1.8", "hit goalp1");
		Assert.Equal (0, General.P1_Score);
		Assert.False (Find ("puck").GetComponent<CircleCollider2D> ().enabled);
		Do ("wait 0.2");
		Assert.True (Find ("puck").GetComponent<CircleCollider2D> ().enabled);
	}

	[Fact]
	public void BorderFlashLogsHitAndEndsAfterTheLatestHit () {
		Play (1);
		// Each border hit prints "hit". b3 is still lit 0.1 s after the later b8 hit, and all
		// borders are dark 0.16 s after it, so the flash runs from the latest hit.
		Do ("wait 2", "hit b3", "wait 0.1", "hit b8", "wait 0.1");
		Assert.Equal (2, Count (Printed (), "hit"));
		Assert.True (Find ("b3").GetComponent<SpriteRenderer> ().enabled);
		Do ("wait 0.06");
		Assert.All (new[] { "b1", "b2", "b3", "b4", "b5", "b6", "b7", "b8" }, b => Assert.False (Find (b).GetComponent<SpriteRenderer> ().enabled));
	}

	[Fact]
	public void StrayPuckGoesBackToItsStart () {
		Play (1);
		// A position of 13.9 is left alone, while 14 sends the puck back to y 2; the check runs in
		// the frame after the move.
		Do ("place 0 13.9", "wait 0.02");
		Assert.Equal (13.9f, Find ("puck").transform.position.y);
		Do ("place 0 14", "wait 0.02");
		Assert.Equal (2f, Find ("puck").transform.position.y);
	}

	[Fact]
	public void CollisionsPlayTheSoundAndCirclesSpawnTheEffect () {
		Play (1);
		// The wall only makes a sound; the rim, tagged circle, also spawns an effect copy that
		// lasts past 1.9 s and is gone by 2.1 s.
		Do ("wait 2", "bump wall");
		Assert.Null (Find ("effect(Clone)"));
		Do ("bump rim", "wait 1.9");
		Assert.Equal (2, Count (Printed (), "play collisionSound"));
		Assert.NotNull (Find ("effect(Clone)"));
		Do ("wait 0.2");
		Assert.Null (Find ("effect(Clone)"));
	}

	[Fact]
	public void PauseFreezesAndResumeGoesOn () {
		Play (1);
		Do ("click PauseButton");
		// Pausing shows Vungle's ad, which is ready because the menu loaded it.
		Assert.Contains ("Vungle playAd", Printed ());
		Assert.True (Find ("Pauseui").activeSelf);
		var held = General.GameTimer;
		// A frozen match holds its timer through the 2 s wait.
		Do ("wait 2");
		Assert.Equal (held, General.GameTimer);
		Do ("click ResumeButton", "wait 1");
		Assert.Contains ("AdMob showBannerRelative 320x50 TOP_CENTER 0 defaultBanner", Printed ());
		Assert.False (Find ("Pauseui").activeSelf);
		Assert.Equal (held - 1, General.GameTimer, 0.01f);
	}

	[Fact]
	public void PauseAdComesFromTheFirstReadyNetwork () {
		Play (1);
		// With Vungle used up, the pause ad falls to Unity Ads.
		Vungle.playAd ("YOUR_VUNGLE_PLACEMENT_ID");
		Printed ();
		Do ("click PauseButton");
		var printed = Printed ();
		Assert.Contains ("UnityAds Show", printed);
		Assert.Contains ("AdMob showBannerRelative 300x120 TOP_CENTER 0 defaultBanner", printed);
	}

	[Fact]
	public void TimersStopWhileTheGameIsFrozen () {
		Play (1);
		// After 1 s of play and 5 s frozen, the collider is still off, so frozen time doesn't
		// count toward its 2 s.
		Do ("wait 1", "click PauseButton", "wait 5");
		Assert.False (Find ("puck").GetComponent<CircleCollider2D> ().enabled);
		// Another 1.1 s makes 2.1 s of play; b1 stays lit through a frozen second and goes dark
		// 0.2 s after play resumes.
		Do ("click ResumeButton", "wait 1.1", "hit b1", "click PauseButton", "wait 1");
		Assert.True (Find ("puck").GetComponent<CircleCollider2D> ().enabled);
		Assert.True (Find ("b1").GetComponent<SpriteRenderer> ().enabled);
		Do ("click ResumeButton", "wait 0.2");
		Assert.False (Find ("b1").GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void BackKeyFreezesTheMatchAndOpensTheQuitPanel () {
		Play (1);
		// The key counts for one frame, and the match freezes behind the quit panel.
		Do ("key escape", "wait 0.02");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Find ("QuitPanel").activeSelf);
		Do ("click QuitNoButton");
		Assert.False (Find ("QuitPanel").activeSelf);
		// Declining to quit falls back to the pause panel rather than to play.
		Assert.True (Find ("Pauseui").activeSelf);
		Do ("click QuitYesButton");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void LeavingGoesThroughTheLoadingScreen () {
		Play (1);
		// Leaving loads scene 3 and drops the banner; after the loading screen the menu is back.
		Do ("click MenuButton", "wait 0.02");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Contains ("AdMob removeBanner defaultBanner", Printed ());
		Do ("wait 5.1");
		Assert.Equal (0, Application.loadedLevel);
		Play (1);
		// HidePanel puts leveltoload back to 0 before loading scene 3.
		MainMenu.leveltoload = 1;
		Do ("click HidePanel", "wait 0.02");
		Assert.Equal (0, MainMenu.leveltoload);
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void RestartStartsTheMatchAfresh () {
		Play (1);
		// A goal and a pause come first, so the restart has a score and a frozen clock to undo.
		Do ("wait 2", "hit goalp2", "click PauseButton", "click RestartButton", "wait 0.04");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0, General.P2_Score);
		Assert.Equal (1f, Time.timeScale);
		Assert.InRange (General.GameTimer, 119.9f, 220f);
	}
}
