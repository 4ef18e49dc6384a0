// Stand-in for the AdMob plug-in (namespace admob). No ad network is reached: calls are printed,
// and the interstitial is ready once loaded until it is shown.
using System;

namespace admob {

	public enum AdPosition {
		TOP_CENTER
	}

	public class AdSize {
		public static AdSize Banner = new AdSize (320, 50);
		public static AdSize MediumRectangle = new AdSize (300, 250);
		int width, height;

		public AdSize (int width, int height) {
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return width + "x" + height;
		}
	}

	public class Admob {
		static Admob instance = new Admob ();
		bool ready;

		public static Admob Instance () {
			return instance;
		}

		public void initAdmob (string bannerId, string interstitialId) {
			Console.WriteLine ("AdMob initAdmob " + bannerId + " " + interstitialId);
		}

		public void loadInterstitial () {
			Console.WriteLine ("AdMob loadInterstitial");
			// Ready at once here, whereas the real plug-in loads over the network and may report
			// ready only later, or not at all.
			ready = true;
		}

		public bool isInterstitialReady () {
			return ready;
		}

		public void showInterstitial () {
			Console.WriteLine ("AdMob showInterstitial");
			ready = false;
		}

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName) {
			Console.WriteLine ("AdMob showBannerRelative " + size + " " + position + " " + marginY + " " + instanceName);
		}

		public void removeBanner (string instanceName) {
			Console.WriteLine ("AdMob removeBanner " + instanceName);
		}
	}
}
