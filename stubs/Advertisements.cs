// Stand-in for Unity Ads (UnityEngine.Advertisements), not the Unity Ads SDK: no ad is ever ready here.
// Only a test's own call (MakeReadyForTest) makes one ready; Show then calls back with its outcome,
// Finished unless the test names another, and the ad is used up.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static bool ready;
		static ShowResult outcome;

		public static void Initialize(string gameId)
		{
			Debug.Log("Unity Ads stand-in: " + gameId + ", no ads");
		}

		public static bool IsReady() => ready;
		public static bool IsReady(string placementId) => ready;

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ready ? outcome : ShowResult.Failed;
			ready = false;
			options?.resultCallback?.Invoke(result);
		}

		public static void MakeReadyForTest(ShowResult result = ShowResult.Finished)
		{
			ready = true;
			outcome = result;
		}
	}
}
