// Plain stand-in for the Heyzap ad network: a fetched ad is ready, and showing it uses it up.
using System;

namespace Heyzap {
	public static class HeyzapAds {
		public static string publisherId;

		public static void Start(string publisherId, int options) => HeyzapAds.publisherId = publisherId;
	}

	public class HZAd<T> {
		public static bool available;
		public static int shown;

		public static void Fetch() => available = true;

		public static bool IsAvailable() => available;

		public static void Show() {
			if (!available)
				return;
			available = false;
			shown++;
			Console.WriteLine("Heyzap: " + typeof(T).Name + " shown");
		}
	}

	public class HZInterstitialAd : HZAd<HZInterstitialAd> {
	}

	public class HZVideoAd : HZAd<HZVideoAd> {
	}
}
