// Stand-ins for the ad services: AdMob's banner and interstitial (GoogleMobileAds.Api) and AdColony's rewarded
// video. Nothing is shown: each prints what it would show, and the rewarded video always plays to its end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }
	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string _unit;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { _unit = adUnitId; }
		public void LoadAd(AdRequest request) { Host.output.WriteLine("[ad] banner " + _unit + " shown"); }
		public void Destroy() { Host.output.WriteLine("[ad] banner " + _unit + " removed"); }
	}

	public class InterstitialAd
	{
		readonly string _unit;
		bool _loaded;
		public event EventHandler<EventArgs> AdClosed;
		public InterstitialAd(string adUnitId) { _unit = adUnitId; }
		public void LoadAd(AdRequest request) { _loaded = true; }
		public bool IsLoaded() { return _loaded; }
		public void Show()
		{
			Host.output.WriteLine("[ad] interstitial " + _unit + " shown");
			_loaded = false;
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
		public void Destroy() { _loaded = false; }
	}
}

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adWasShown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static event VideoFinishedDelegate OnVideoFinished;
	public static event V4VCResultDelegate OnV4VCResult;
	public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	static readonly HashSet<string> _zones = new HashSet<string>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		foreach (string zone in zoneIds)
		{
			_zones.Add(zone);
			if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone);
		}
	}

	public static bool IsV4VCAvailable(string zoneId) { return _zones.Contains(zoneId); }

	public static void ShowV4VC(bool postPopup, string zoneId) { Play(zoneId); }
	public static void OfferV4VC(bool postPopup, string zoneId) { Play(zoneId); }

	static void Play(string zoneId)
	{
		Host.output.WriteLine("[ad] rewarded video " + zoneId + " played");
		if (OnVideoFinished != null) OnVideoFinished(true);
		if (OnV4VCResult != null) OnV4VCResult(true, zoneId, 1);
	}
}
