// Stand-in for MoPub, the outside banner ad service, which is not rebuilt: a created banner is shown and
// loads at once, and whether it is shown is kept and printed.
using System;

public enum MoPubAdPosition
{
	BottomCenter
}

public static class MoPubManager
{
	public static event Action<float> onAdLoadedEvent;

	internal static void AdLoaded(float height) => onAdLoadedEvent?.Invoke(height);
}

public static class MoPub
{
	/// <summary>Not in MoPub: whether the banner is shown.</summary>
	public static bool bannerShown;

	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		Console.WriteLine("MoPub: banner " + adUnitId + " created at " + position);
		bannerShown = true;
		MoPubManager.AdLoaded(50f);
	}

	public static void showBanner(bool shouldShow)
	{
		bannerShown = shouldShow;
		Console.WriteLine("MoPub: banner " + (shouldShow ? "shown" : "hidden"));
	}
}
