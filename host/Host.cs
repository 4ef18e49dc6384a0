/*
 * Drives the game from standard input: Start resets the quit flag, registers Scenes.Build as the
 * engine's scene builder, loads scene 0 and runs one frame. Do then turns each typed line into
 * frames, a button call, a key press, a slider or position change, or a contact message for the
 * puck. Every command works on the static Engine state, so objects are looked up by name in
 * Engine.objects, and time moves only on "wait". A line whose first word or arguments match no
 * case is printed back as unknown.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads scene 0 as the built game does, then turns typed commands into frames and the
/// clicks, keys and contacts that Unity would deliver.
/// </summary>
public static class Host {

	public static void Main () {
		Start ();
		string line;
		// Ends at the end of input or once a command sets Engine.quit, as Application.Quit does.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	// The menu's first frame runs before the player can press anything.
	public static void Start () {
		// Cleared here so that Start can be called again after a quit, as the tests do between
		// runs.
		Engine.quit = false;
		Engine.loader = Scenes.Build;
		Engine.Load (0);
		Engine.Frame (0.02f);
	}

	public static void Do (string line) {
		// Only spaces separate words, and runs of them give no empty words, so "wait  2" is two
		// words.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Only a two-word command gets a target, and only an active object of exactly that name.
		var target = words.Length == 2 ? Find (words [1]) : null;
		float x, y;
		switch (words [0]) {
		// Fifty frames of 0.02 s make a second: "wait 2.46" runs 123 frames and "wait 0.04" runs
		// two. A failing guard, such as a missing number, drops to the unknown message below. The
		// loop also stops early if a frame sets Engine.quit.
		case "wait" when words.Length == 2 && Number (words [1], out x):
			for (int frames = (int)Math.Round (x * 50); frames > 0 && !Engine.quit; frames--)
				Engine.Frame (0.02f);
			return;
		case "click" when words.Length == 2:
			Click (words [1]);
			return;
		case "key" when words.Length == 2 && words [1] == "escape":
			Engine.Press (KeyCode.Escape);
			return;
		// Needs an active object named Volume; only the slider's value changes here, and no frame
		// runs.
		case "slide" when Find ("Volume") != null && words.Length == 2 && Number (words [1], out x):
			Find ("Volume").GetComponent<Slider> ().value = x;
			return;
		case "hit" when target != null && target.GetComponent<Collider2D> () != null:
			// Without a usable puck, Touching prints why and nothing is sent; otherwise every
			// script on the puck gets the target's collider.
			if (Touching ())
				Puck ().SendMessage ("OnTriggerEnter2D", target.GetComponent<Collider2D> ());
			return;
		case "bump" when target != null:
			if (Touching ())
				Puck ().SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = target });
			return;
		case "place" when Puck () != null && words.Length == 3 && Number (words [1], out x) && Number (words [2], out y):
			// Moves the puck at once without running a frame; anything that reacts to the new
			// place does so on the next wait.
			Puck ().transform.position = new Vector3 (x, y, 0);
			return;
		// Accepted in scene 2 alone. The new object needs no variable, because its constructor
		// adds it to Engine.objects, where searches by the Player tag find it.
		case "join" when Application.loadedLevel == 2:
			// The network host spawns the other player's object.
			new GameObject ("player2") { tag = "Player" };
			return;
		case "show":
			Show ();
			return;
		}
		Console.WriteLine ("unknown command or name: " + line);
	}

	// A button press calls the public method of the scene's MainMenu or General.
	static void Click (string name) {
		// For each object, MainMenu is tried before General, and the first object carrying either
		// decides; scene 3 has neither, so every click there is unknown.
		MonoBehaviour script = Engine.objects.Select (o => (MonoBehaviour)o.GetComponent<MainMenu> () ?? o.GetComponent<General> ()).FirstOrDefault (s => s != null);
		// Only a public, parameterless method declared on the script's own class counts as a
		// button, so private messages and inherited members can't be clicked.
		var method = script == null ? null : script.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
		if (method == null)
			Console.WriteLine ("unknown button: " + name);
		else
			Engine.Call (script, name);
	}

	static void Show () {
		// Inactive objects are listed too; a line reads like "puck active collider on at 0,2".
		Console.WriteLine ("level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (var o in Engine.objects) {
			var line = o.name + (o.activeSelf ? " active" : " inactive");
			var text = o.GetComponent<Text> ();
			var image = o.GetComponent<Image> ();
			var sprite = o.GetComponent<SpriteRenderer> ();
			var collider = o.GetComponent<CircleCollider2D> ();
			var p = o.transform.position;
			if (text != null)
				line += " text \"" + text.text + "\"";
			if (image != null)
				line += " fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
			if (sprite != null)
				line += (sprite.enabled ? " shown" : " hidden") + (sprite.sprite != null ? " sprite " + sprite.sprite.name : "");
			if (collider != null)
				line += " collider " + (collider.enabled ? "on" : "off");
			// The place is shown only away from the origin, and z is never shown.
			if (p.x != 0 || p.y != 0)
				line += FormattableString.Invariant ($" at {p.x},{p.y}");
			Console.WriteLine (line);
		}
	}

	// The object that the physics moves: the match's puck, or the menu's.
	static GameObject Puck () {
		// The match's puck carries GoalScript and the menu's carries MenuAnim; scene 3 has
		// neither, so this gives null there.
		return Engine.objects.FirstOrDefault (o => o.GetComponent<GoalScript> () != null || o.GetComponent<MenuAnim> () != null);
	}

	// Contacts reach only an active puck whose collider is on.
	static bool Touching () {
		var puck = Puck ();
		// Scenes gives both pucks a CircleCollider2D, which GetComponent<Collider2D> finds through
		// its base class.
		var touching = puck != null && puck.activeSelf && puck.GetComponent<Collider2D> ().enabled;
		if (!touching)
			Console.WriteLine ("no contact: the puck is hidden or its collider is off");
		return touching;
	}

	static GameObject Find (string name) {
		// Inactive objects are skipped, so a hidden panel or puck can't be a target, unlike the
		// tests' own Find.
		return Engine.objects.FirstOrDefault (o => o.name == name && o.activeSelf);
	}

	static bool Number (string word, out float value) {
		// Invariant culture, so "0.3" parses on any locale; exponents such as 1e-2 are accepted
		// too.
		return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
