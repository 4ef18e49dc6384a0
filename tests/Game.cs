using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does and types its commands; reads what the game prints.
/// </summary>
public abstract class Game {
	readonly StringWriter output = new StringWriter ();

	protected Game () {
		Console.SetOut (output);
		Host.Start ();
	}

	protected static void Do (params string[] commands) {
		foreach (var command in commands)
			Host.Do (command);
	}

	// What was printed since the last call.
	protected string Printed () {
		var text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	protected static GameObject Find (string name) {
		return Engine.objects.FirstOrDefault (o => o.name == name);
	}

	protected static General General {
		get { return Find ("General").GetComponent<General> (); }
	}

	// From the menu through the loading screen, as a player gets there.
	protected void Play (int level) {
		Do (level == 1 ? "click Easy" : "click MultiPlayer", "wait 5.1");
		Printed ();
	}

	protected static int Count (string text, string line) {
		return text.Split ('\n').Count (l => l.Trim () == line);
	}
}
