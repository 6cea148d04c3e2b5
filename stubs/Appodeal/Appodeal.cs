// Stands in for the Appodeal ad service: no ads are fetched; what is shown is recorded and a rewarded video plays through at once.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int REWARDED_VIDEO = 128;

		private static int initialized;
		private static IRewardedVideoAdListener listener;

		/// <summary>The ad types on show, in the order shown.</summary>
		public static readonly List<int> Shown = new List<int>();

		/// <summary>A banner position is shown as a banner.</summary>
		private static int Kind(int type) => type == BANNER_BOTTOM ? BANNER : type;

		public static void disableLocationPermissionCheck() { }

		public static void initialize(string appKey, int adTypes) => initialized |= adTypes;

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) => listener = rewardedVideoListener;

		public static bool show(int adTypes)
		{
			if ((initialized & Kind(adTypes)) == 0) return false;
			Shown.Add(adTypes);
			if (adTypes == REWARDED_VIDEO && listener != null)
			{
				Callback(listener.onRewardedVideoShown);
				Callback(() => listener.onRewardedVideoFinished(1, "reward"));
				Shown.Remove(adTypes);
				Callback(listener.onRewardedVideoClosed);
			}
			return true;
		}

		/// <summary>The service calls back on its own, so an exception in a callback is written to standard error.</summary>
		private static void Callback(Action call)
		{
			try { call(); }
			catch (Exception e) { Console.Error.WriteLine("Appodeal callback: " + e); }
		}

		public static void hide(int adTypes) => Shown.RemoveAll(t => Kind(t) == Kind(adTypes));

		internal static void Reset()
		{
			initialized = 0;
			listener = null;
			Shown.Clear();
		}
	}
}
