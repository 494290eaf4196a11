// Stands in for Unity Ads (UnityEngine.Advertisements): an ad plays for one frame, then answers Finished (or what a test set).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static AdScreen screen;

		// Test hook: the result of the next ad shown.
		public static ShowResult nextResult = ShowResult.Finished;

		/// <summary>
		/// Always true in this stub; Unity Ads gives true only on supported platforms.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get { return screen != null; } }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Console.WriteLine("[ads] initialized " + gameId + (testMode ? " (test mode)" : ""));
		}

		/// <summary>
		/// The placement id is ignored here; Unity Ads reports readiness per placement.
		/// </summary>
		public static bool IsReady(string placementId)
		{
			return isInitialized && !isShowing;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("[ads] showing " + (placementId ?? "default placement"));
			GameObject go = new GameObject("Advertisement");
			Object.DontDestroyOnLoad(go);
			screen = go.AddComponent<AdScreen>();
			screen.result = nextResult;
			screen.options = options;
			nextResult = ShowResult.Finished;
		}

		internal class AdScreen : MonoBehaviour
		{
			public ShowResult result;
			public ShowOptions options;

			void Update()
			{
				screen = null;
				Destroy(gameObject);
				Console.WriteLine("[ads] closed: " + result);
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			}
		}
	}
}
