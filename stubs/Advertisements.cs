// Stand-in for Unity's ads service: always supported, ready once initialised; Show prints a line
// and reports the ad as finished.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool allowPrecache;
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId) {
			initialized = true;
			Console.WriteLine("[ads] initialised " + gameId);
		}

		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options) {
			Console.WriteLine("[ads] showing an ad");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
