// Stand-in for the ad network's Unity plug-in (IMobileSdkAdsUnityPlugin): prints the ads a device would show.
using System;
using System.Collections.Generic;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Bottom }

	// Read by tests: last visibility of each banner view.
	public static Dictionary<int, bool> bannerVisible = new Dictionary<int, bool>();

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
