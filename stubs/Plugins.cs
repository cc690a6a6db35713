// Stand-ins for the analytics and download plug-ins: FlurryAndroid and AppsFlyer log their events;
// GooglePlayDownloader looks for the expansion file in a folder set for it (no store download here).
using System.IO;
using UnityEngine;

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeIn, bool enableTestAds, bool enableLogging)
	{
		Debug.Log("[Flurry] session " + apiKey);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("[Flurry] event " + eventName);
	}
}

public static class AppsFlyer
{
	public static void trackEvent(string eventName, string eventValue)
	{
		Debug.Log("[AppsFlyer] " + eventName + " " + eventValue);
	}
}

public static class GooglePlayDownloader
{
	/// <summary>Host setting: the folder that holds the expansion files; null means no external storage.</summary>
	public static string expansionFolder;

	public static string GetExpansionFilePath() { return expansionFolder; }
	public static string GetMainOBBPath(string expansionFilePath) { return Find(expansionFilePath, "main."); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Find(expansionFilePath, "patch."); }
	public static void FetchOBB() { Debug.Log("[GooglePlayDownloader] FetchOBB"); }

	static string Find(string folder, string prefix)
	{
		if (folder == null || !Directory.Exists(folder)) return null;
		foreach (string f in Directory.GetFiles(folder, prefix + "*.obb")) return f;
		return null;
	}
}
