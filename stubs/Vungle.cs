// Stand-in for the Vungle SDK. No ad network is reached: calls are printed, and each placement
// is ready once loaded until its ad is played.
using System;
using System.Collections.Generic;

public static class Vungle {
	static HashSet<string> loaded = new HashSet<string> ();

	public static void init (string appId, string[] placements) {
		Console.WriteLine ("Vungle init " + appId + " " + string.Join (",", placements));
	}

	public static void loadAd (string placement) {
		Console.WriteLine ("Vungle loadAd " + placement);
		loaded.Add (placement);
	}

	public static bool isAdvertAvailable (string placement) {
		return loaded.Contains (placement);
	}

	public static void playAd (string placement) {
		Console.WriteLine ("Vungle playAd " + placement);
		loaded.Remove (placement);
	}
}
