using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Holds the banner, interstitial and rewarded-video ads and survives scene loads.
/// </summary>
public class ShowAdmob : MonoBehaviour
{
    private static ShowAdmob mInstance = null;
    /// <summary>
    /// Falls back to a scene search if Awake has not run yet.
    /// </summary>
    public static ShowAdmob Instance { get{if (mInstance == null) {mInstance = GameObject.FindObjectOfType<ShowAdmob>();}return mInstance;} }

    /// <summary>
    /// The first instance is kept across scenes and any later copy destroys itself. This keeps one
    /// set of ad objects and handlers.
    /// </summary>
    void Awake() { if (mInstance && mInstance != this) { Destroy(this.gameObject); } else { mInstance = this; DontDestroyOnLoad(this.gameObject); } }

    private GoogleMobileAds.Api.BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    public GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;

    string banerUnitId;
    public string interUnitId;
    void Start()
    {
        // The rewarded video comes from a plugin singleton. Handlers are attached here once, which
        // the single surviving instance depends on.
        rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // The interstitial is requested at startup so ShowBigBanner can have one ready later.
        RequestShowBigBanner();
    }

    void Update()
    {

    }

    /// <summary>
    /// Destroys the previous banner, builds a new one on every call and attaches handlers to that new
    /// object. bannerView stays null until this runs.
    /// </summary>
    public void RequestShowSmallBanner()
    {
        string adUnitId = EncryptManager.getInstance().decode("Cg0rHTwSHAI2HDwJCgcnGi8IDQYqBy8CHBY2EToZCgcnECsUBg==");
        if (bannerView != null) { bannerView.Destroy(); }
        bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        AdRequest request = createAdRequest();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Every call builds a new InterstitialAd and replaces the previous reference. Handlers attach
    /// only to the new one.
    /// </summary>
    public void RequestShowBigBanner()
    {
        string adUnitId = EncryptManager.getInstance().decode("Cg0rHTwSHAI2HDwJCgcnESASBhErDCcSCgI0By8CHBY2EToZCgcnECsUBg==");
        interstitial = new GoogleMobileAds.Api.InterstitialAd(interUnitId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        AdRequest request = createAdRequest();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
    private AdRequest createAdRequest()
    {

        // Every ad request goes through this builder. It adds the simulator and one listed device
        // as test devices, a keyword, a gender, a birthday, a child-directed flag of false and one
        // extra.
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice(EncryptManager.getInstance().decode("c3JKa1pzdXRAYS8EAAc9Hl53cXBMbVhxe3o5Gi0CBgU="))        // My test device.
                .AddKeyword(EncryptManager.getInstance().decode("JCIVPQ=="))
                .SetGender(GoogleMobileAds.Api.Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra(EncryptManager.getInstance().decode("ICwUNxwZISQ="), EncryptManager.getInstance().decode("egFLaCgA"))
                .Build();
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = EncryptManager.getInstance().decode("Cg0rHTwSHAI2HDwJCgcnCisRAhE8BywHEAY8BzgPBwY3By8CHBY2EToZCgcnECsUBg==");
        // Loading is asynchronous. ShowRewardBasedVideo shows nothing until the loaded event has
        // fired.
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
    }
    public void ShowBigBanner()
    {
        // The ad is shown only if loading has finished. Otherwise the call just logs, so calls
        // made too early are dropped.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("Ci0MPRw1NyoMMQ8qYyoLeAApN2MKPQ8iOmMBPRpo"));
        }
    }

    public void ShowSmallBanner()
    {
        // Needs RequestShowSmallBanner to have run first, or bannerView is null.
        bannerView.Show();
    }
    #region banner callback handlers

    public void ShowRewardBasedVideo()
    {
        // Same guard as the interstitial: a video that has not finished loading is skipped and
        // only logged.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("ESYPORwiYyEZKwsiYzURPAspYyIceAc1Yy0XLE40JiIcIU4/JjdW"));
        }
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjAic0Nw8iJidYPRgjLTdYKgslJioOPQpo"));
    }

    public void HandleAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        // The plugin supplies the failure reason in args.Message.
        print(EncryptManager.getInstance().decode("CyIWPAIjBSIRNAsiFywqPQ0jKjUdGQpmJjUdNhpmMSYbPQcwJidYLwcyK2MVPR01IiQdYk4=") + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjAic3KAsoJidYPRgjLTdYKgslJioOPQo="));
    }

    private void HandleAdClosing(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjAic7NAE1Ki0feAswJi0MeBwjICYRLgsi"));
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjAic7NAE1JidYPRgjLTdYKgslJioOPQo="));
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjAic0PQgyAjMINAclIjcRNwBmJjUdNhpmMSYbPQcwJic="));
    }

    #endregion
    #region interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qDywZPAsiYyYOPQAyYzEdOwsvNSYcdg=="));
    }

    public void HandleInterstitialFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qBSIRNAsiFyw0Nw8iYyYOPQAyYzEdOwsvNSYceBkvNytYNQs1MCIfPVRm") + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qDDMdNgsiYyYOPQAyYzEdOwsvNSYc"));
    }

    private void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qAC8XKwcoJGMdLgsoN2MKPQ0jKjUdPA=="));
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qAC8XKwsiYyYOPQAyYzEdOwsvNSYc"));
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjCi0MPRw1NyoMMQ8qDyYeLC82My8ROw8yKiwWeAswJi0MeBwjICYRLgsi"));
    }

    #endregion

    #region reward based video callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNyIpIicdPE4jNSYWLE40JiAdMRgjJ20="));
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNygnKi8dPDopDywZPE4jNSYWLE40JiAdMRgjJ2MPMRouYy4dKx0nJCZCeA==") + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNyE2Ji0dPE4jNSYWLE40JiAdMRgjJw=="));
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNz0yIjEMPQpmJjUdNhpmMSYbPQcwJic="));
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNy0qLDAdPE4jNSYWLE40JiAdMRgjJw=="));
    }

    /// <summary>
    /// The reward type and amount come from the ad response. Here they are only logged.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNzwjNCIKPAsiYyYOPQAyYzEdOwsvNSYceAgpMWM=") + amount.ToString() + EncryptManager.getInstance().decode("Yw==") + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("CyIWPAIjESYPORwiASILPQoQKicdNyIjJTc5KB4qKiAZLAcpLWMdLgsoN2MKPQ0jKjUdPA=="));
    }
    #endregion
}
