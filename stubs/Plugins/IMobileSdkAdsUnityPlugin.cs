// Stand-in for the ad network's Unity plug-in (IMobileSdkAdsUnityPlugin): prints the ads a device would show.
using System;
using System.Collections.Generic;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Bottom }

	// Read by tests: last visibility of each banner view, and how often each full-screen spot was shown.
	public static Dictionary<int, bool> bannerVisible = new Dictionary<int, bool>();
	public static Dictionary<string, int> fullScreenShows = new Dictionary<string, int>();

	static int lastViewId;

	public static void registerInline(string partnerId, string mediaId, string spotId) { }

	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { }

	public static void start(string spotId) { }

	// Banner: shown at once; returns its view id.
	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign)
	{
		int viewId = ++lastViewId;
		bannerVisible[viewId] = true;
		Console.WriteLine("ad: banner " + spotId + " shown (view " + viewId + ")");
		return viewId;
	}

	// Full-screen ad.
	public static void show(string spotId)
	{
		fullScreenShows.TryGetValue(spotId, out int count);
		fullScreenShows[spotId] = count + 1;
		Console.WriteLine("ad: full screen " + spotId + " shown");
	}

	public static void setVisibility(int viewId, bool visible)
	{
		if (bannerVisible.TryGetValue(viewId, out bool was) && was == visible)
			return;
		bannerVisible[viewId] = visible;
		Console.WriteLine("ad: banner view " + viewId + (visible ? " shown" : " hidden"));
	}
}
