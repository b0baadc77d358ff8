// Stand-ins for the ad networks (Unity Ads, AdColony and AdMob): no network; each prints one line
// for what it would show. The switches are for tests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// A test-mode ad is always ready, but for a zone still loading, and watched to the end.
		/// </summary>
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;
		public static readonly List<string> loading = new List<string>();

		public static bool isInitialized => true;

		public static bool IsReady(string zoneId = null) => ready && !loading.Contains(zoneId);

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("Unity Ads: showing " + (zoneId ?? "an ad"));
			options?.resultCallback?.Invoke(result);
		}
	}
}

public static class AdColony
{
	public static Action<bool, string, int> OnV4VCResult;
	public static bool available = true;
	static string[] zones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds) => zones = zoneIds;

	public static bool IsVideoAvailable(string zoneId) => available && Array.IndexOf(zones, zoneId) >= 0;

	public static bool IsV4VCAvailable(string zoneId) => IsVideoAvailable(zoneId);

	public static void ShowVideoAd(string zoneId) => Debug.Log("AdColony: showing a video ad in " + zoneId);

	public static void ShowV4VC(bool showPopup, string zoneId)
	{
		Debug.Log("AdColony: showing a rewarded video in " + zoneId);
		OnV4VCResult?.Invoke(true, zoneId, 1);
	}
}

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	bool loaded;

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool hidden)
	{
		loaded = true;
		Debug.Log("AdMob: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		Debug.Log(loaded ? "AdMob: showing the interstitial" : "AdMob: no interstitial loaded");
		loaded = false;
	}
}
