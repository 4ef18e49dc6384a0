// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network is reached: calls are
// printed, and an ad is ready once the SDK is initialised.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId) {
			Console.WriteLine ("UnityAds Initialize " + gameId);
			initialized = true;
		}

		public static bool IsReady () {
			return initialized;
		}

		public static void Show () {
			Console.WriteLine ("UnityAds Show");
		}
	}
}
