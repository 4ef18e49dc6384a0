// Stand-in for the StartApp SDK (namespace StartApp). No ad network is reached: calls are printed.
using System;

namespace StartApp {

	public static class StartAppWrapper {
		public static void init () {
			Console.WriteLine ("StartApp init");
		}

		public static void loadAd () {
			Console.WriteLine ("StartApp loadAd");
		}

		public static void showAd () {
			Console.WriteLine ("StartApp showAd");
		}

		public static void showSplash () {
			Console.WriteLine ("StartApp showSplash");
		}
	}
}
