/*
 * Builds each scene's objects and wires them into the scripts' public fields, as the scenes Unity
 * would load. Build is handed to the engine as its loader, and Engine.Load calls it after clearing
 * Engine.objects, so every GameObject made here lands in the fresh scene through its own
 * constructor. The helpers set tags, colliders, sounds and places, and object names match the
 * fields so that the host and the tests can look objects up by name. An index outside 0 to 3
 * builds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, made in code as the engine would load them. Each object is named after the
/// field that it fills.
/// </summary>
public static class Scenes {

	// Registered as the engine's loader: 0 main menu, 1 and 2 the match, 3 loading screen.
	public static void Build (int index) {
		// These are separate checks, not a chain, and each index matches at most one of them.
		if (index == 0)
			Menu ();
		if (index == 1 || index == 2)
			Match (index);
		if (index == 3) {
			var loading = new GameObject ("Loading").AddComponent<Loading> ();
			// The bar's Image and the percentage Text sit on their own named objects, so the tests
			// can read them.
			loading.loadingbar = new GameObject ("loadingbar").AddComponent<Image> ();
			loading.percentage = new GameObject ("percentage").AddComponent<Text> ();
		}
	}

	static void Menu () {
		var menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.Mainui = new GameObject ("Mainui");
		menu.Modeui = new GameObject ("Modeui");
		menu.Difficultyui = new GameObject ("Difficultyui");
		menu.settingui = new GameObject ("settingui");
		menu.Quitui = new GameObject ("Quitui");
		menu.Volume = new GameObject ("Volume").AddComponent<Slider> ();
		// The AudioSource lets the script play the sound, which prints as "play ButtonSound".
		menu.ButtonSound = Sound ("ButtonSound");
		// The menu's moving puck.
		var puck = new GameObject ("MenuAnim");
		// A CircleCollider2D lets Host's contact check treat the menu puck as touchable and lets
		// Show report its collider.
		puck.AddComponent<CircleCollider2D> ();
		var anim = puck.AddComponent<MenuAnim> ();
		// Six borders tagged "border", each with a SpriteRenderer whose enabled flag the tests
		// read as the border's flash.
		anim.one = Border ("one");
		anim.two = Border ("two");
		anim.three = Border ("three");
		anim.four = Border ("four");
		anim.five = Border ("five");
		anim.six = Border ("six");
	}

	static void Match (int index) {
		// Tagged "general" so that a tag search can reach it.
		var general = new GameObject ("General") { tag = "general" }.AddComponent<General> ();
		// Every panel starts hidden.
		general.Pauseui = Panel ("Pauseui");
		general.winPanel = Panel ("winPanel");
		general.loosePanel = Panel ("loosePanel");
		general.DrawPanel = Panel ("DrawPanel");
		general.QuitPanel = Panel ("QuitPanel");
		general.connectionPanel = Panel ("connectionPanel");
		// Scene 2 waits for its players.
		general.connectionPanel.SetActive (index == 2);
		general.scorep1 = new GameObject ("scorep1").AddComponent<Text> ();
		general.scorep2 = new GameObject ("scorep2").AddComponent<Text> ();
		general.leveltimer = new GameObject ("leveltimer").AddComponent<Text> ();
		// Named sprites let Show and the tests tell which background the match picked; until one
		// is picked, bg keeps the sprite named "bg".
		general.one = new Sprite { name = "one" };
		general.two = new Sprite { name = "two" };
		general.three = new Sprite { name = "three" };
		general.four = new Sprite { name = "four" };
		general.bg = new GameObject ("bg");
		general.bg.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "bg" };

		// The same object serves as General's puck field and as the GoalScript's object.
		var puck = general.puck = new GameObject ("puck");
		puck.AddComponent<CircleCollider2D> ();
		var goal = puck.AddComponent<GoalScript> ();
		// Start places sit at y 2 and y -2, and the puck begins on the first.
		goal.puckstartposition = At ("puckstartposition", 0, 2);
		goal.puck2ndStartposition = At ("puck2ndStartposition", 0, -2);
		puck.transform.position = goal.puckstartposition.transform.position;
		goal.collisionSound = Sound ("collisionSound");
		goal.goalSound = Sound ("goalSound");
		goal.b1 = Border ("b1");
		goal.b2 = Border ("b2");
		goal.b3 = Border ("b3");
		goal.b4 = Border ("b4");
		goal.b5 = Border ("b5");
		goal.b6 = Border ("b6");
		goal.b7 = Border ("b7");
		goal.b8 = Border ("b8");
		// A prefab: only its copies are in the scene.
		goal.effect = new GameObject ("effect");
		goal.effect.AddComponent<AutoDestory> ();
		// Taken out of the scene so that it gets no frames and no name search finds it;
		// Instantiate puts copies back in as "effect(Clone)", each with its AutoDestory.
		Engine.objects.Remove (goal.effect);

		// Goals sit at y 8 and y -8, each tagged with its own name so that a trigger can tell them
		// apart.
		Collider (At ("goalp1", 0, 8), "goalp1");
		Collider (At ("goalp2", 0, -8), "goalp2");
		// Tagged "circle", the contact that spawns the effect; the wall keeps the default tag and
		// only makes a sound.
		Collider (new GameObject ("rim"), "circle");
		Collider (new GameObject ("wall"), "Untagged");
		// The only Player-tagged object at first; in scene 2 the host's join command adds a second
		// one.
		At ("player", 0, -6).tag = "Player";
		// Only the single-player match gets an object whose Update counts AiDelay's timer down.
		if (index == 1)
			new GameObject ("AiDelay").AddComponent<AiDelay> ();
	}

	static GameObject Panel (string name) {
		var panel = new GameObject (name);
		panel.SetActive (false);
		return panel;
	}

	static GameObject Sound (string name) {
		var sound = new GameObject (name);
		sound.AddComponent<AudioSource> ();
		return sound;
	}

	static GameObject Border (string name) {
		var border = Collider (new GameObject (name), "border");
		border.AddComponent<SpriteRenderer> ();
		return border;
	}

	/// <summary>
	/// A plain Collider2D rather than a circle one, so Show lists no collider state for these
	/// objects.
	/// </summary>
	static GameObject Collider (GameObject obj, string tag) {
		obj.tag = tag;
		obj.AddComponent<Collider2D> ();
		return obj;
	}

	/// <summary>
	/// Places an otherwise empty object, with z left at 0.
	/// </summary>
	static GameObject At (string name, float x, float y) {
		var obj = new GameObject (name);
		obj.transform.position = new Vector3 (x, y, 0);
		return obj;
	}
}
