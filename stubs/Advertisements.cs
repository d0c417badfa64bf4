// Stand-in for the Unity Ads service (UnityEngine.Advertisements, the legacy Advertisement API):
// a placement is ready once loaded; showing a ready one prints "[ad] ..." and reports it
// watched to the end, after which it must be loaded again. Showing one that is not ready
// reports Failed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static readonly HashSet<string> loaded = new HashSet<string>();

		public static void Load(string placementId) { loaded.Add(placementId); }

		public static bool IsReady(string placementId) { return loaded.Contains(placementId); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = ShowResult.Failed;
			if (loaded.Remove(placementId))
			{
				Host.Event("[ad] " + placementId + " shown");
				result = ShowResult.Finished;
			}
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}
	}
}
