/*
 * Keeps one ad object across scenes and forwards banner, interstitial and reward video calls to
 * AdsManager.Instance, pacing interstitials by admobConfig. With showType 1, Start requests and
 * shows an interstitial and requests a video. ShowInterstitial does nothing while interShow is
 * off; otherwise it shows one ad, then either counts calls (showType 0) or restarts a timed repeat
 * (showType 1).
 */
using GoogleMobileAds.Api;
using com.spacepuppy.AdManager;
using UnityEngine;
using UnityEngine.Events;

public class AdmobManager : Singleton<AdmobManager>
{
    public string BANNER_ID;
    public string INTERSTITIAL_ID;
    public string VIDEO_ID;

    [Space(5)] public bool hideBannerLoaded;
    public AdmobConfig admobConfig;
    public AdBannerSize adSizeType;

    /// <summary>
    /// Counts mode-0 calls since the last extra show; it is reset to 0 when it reaches
    /// interNumberShow.
    /// </summary>
    private int numberView = 0;

    #region INIT

    public override void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        //delete other: the newcomer, so the one kept across scene loads stays
        AdmobManager[] objs = FindObjectsOfType<AdmobManager>();
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
    }

    #endregion


    #region START GAME - AD

    private void Start()
    {
        if (this.admobConfig.showType == 1)
        {
            this.RequestInterstitial();
            this.ShowInterstitial();
            this.RequestVideo();
        }
    }
    #endregion

    #region BANNER

    public void ShowBanner()
    {
        AdsManager.Instance.ShowBanner();
    }

    public void HideBanner()
    {
        AdsManager.Instance.HideBanner();
    }

    #endregion

    #region INTERSTITIAL
    
    public void ShowInterstitial()
    {
        if (!this.admobConfig.interShow)
        {
            return;
        }

        // In mode 0 with interNumberShow 3, calls one and two show one ad and call three shows
        // two, then the count restarts; a value of 0 or below is never reached, since the count
        // starts at 1.
        this.InterShow();

        if (this.admobConfig.showType == 0)
        {
            this.numberView += 1;
            if (this.numberView == this.admobConfig.interNumberShow)
            {
                this.InterShow();
                this.numberView = 0;
            }
        }
        else if (this.admobConfig.showType == 1)
        {
            // Starts a repeating invoke, first after interTimeShow seconds and then every
            // interTimeShow seconds; the one running before is cancelled, so one repeat runs.
            this.CancelInvoke();
            this.InvokeRepeating(EncryptManager.decode("KgEZSxE7AQwc"), this.admobConfig.interTimeShow,
                this.admobConfig.interTimeShow);
        }
    }

    public void ShowVideo(UnityAction success)
    {
        AdsManager.Instance.ShowRewardVideo(success);
    }

    public bool CheckVideo()
    {
        return AdsManager.Instance.IsReadyToShowRewardVideo();
    }
    
    public bool CheckInterstitial()
    {
        return AdsManager.Instance.IsReadyToShowInterstitial();
    }

    /// <summary>
    /// Unlike ShowInterstitial, this ignores interShow and leaves the counter and the repeat alone.
    /// </summary>
    public void ShowInterstitialDirect()
    {
        AdsManager.Instance.ShowInterstitial(true);
    }
    
    
    #endregion

    #region

    private void InterShow()
    {
        AdsManager.Instance.ShowInterstitial(true);
    }

    

    #endregion

    #region REQUEST
    
    public void RequestInterstitial()
    {
        AdsManager.Instance.RequestInterstitial();
    }

    public void RequestVideo()
    {
        AdsManager.Instance.RequestRewardBasedVideo();
    }

    #endregion
}
