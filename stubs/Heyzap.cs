// Stand-in for the Heyzap SDK (namespace Heyzap). No ad network is reached: calls are printed,
// and the interstitial is ready once fetched until it is shown.
using System;

namespace Heyzap {

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int flags) {
			Console.WriteLine ("Heyzap Start " + publisherId + " " + flags);
		}
	}

	public static class HZInterstitialAd {
		static bool available;

		public static void Fetch () {
			Console.WriteLine ("Heyzap Fetch");
			available = true;
		}

		public static bool IsAvailable () {
			return available;
		}

		public static void Show () {
			Console.WriteLine ("Heyzap Show");
			available = false;
		}
	}
}
