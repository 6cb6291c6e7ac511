// Stand-ins for the Facebook SDK, OneSignal push and Google Mobile Ads, not those SDKs: plain
// replacements that reach no network and pay nothing. FB.Init completes at once; an ad request
// loads at once and raises its loaded event (a banner without an ad unit id fails); showing a
// loaded interstitial or video raises its opening event and uses it up. What they do goes to the
// engine's output.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; internal set; }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			Engine.Output("facebook: initialised");
			onInitComplete();
		}

		public static void ActivateApp() { Engine.Output("facebook: app activated"); }
	}
}

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
	{
		Engine.Output("onesignal: started, handler " + handler.Method.Name);
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public enum Gender { Male }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(adUnitId))
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
			else
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { Engine.Output("ad: banner shown"); }

		public void Destroy() { Engine.Output("ad: banner destroyed"); }
	}

	/// <summary>What the interstitial and the rewarded video share: load at once, show once.</summary>
	public class FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		bool loaded;

		protected void Load()
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { Load(); }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { Load(); }
	}
}
