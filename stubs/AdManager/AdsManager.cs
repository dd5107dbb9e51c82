// Stand-in for the ad network plug-in (com.spacepuppy.AdManager over GoogleMobileAds): interstitials, rewarded videos, banner.
using UnityEngine;
using UnityEngine.Events;

namespace GoogleMobileAds.Api
{
    // Only imported by AdmobManager; no member is used.
}

namespace com.spacepuppy.AdManager
{
    public enum AdBannerSize
    {
    }

    public class AdsManager
    {
        static AdsManager instance;

        public static AdsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdsManager();
                }
                return instance;
            }
        }

        static AdsManager()
        {
            Engine.Resetting += () => instance = null;
        }

        // Host switch: with fill off no ad loads and none is ready.
        public bool fill = true;
        public int interstitialsShown;
        public int videosShown;
        public bool bannerShown;

        bool interstitialLoaded = true;
        bool videoLoaded = true;

        public void RequestInterstitial()
        {
            interstitialLoaded = fill;
        }

        public void RequestRewardBasedVideo()
        {
            videoLoaded = fill;
        }

        public bool IsReadyToShowInterstitial()
        {
            return fill && interstitialLoaded;
        }

        public bool IsReadyToShowRewardVideo()
        {
            return fill && videoLoaded;
        }

        public void ShowInterstitial(bool loadNext)
        {
            if (!IsReadyToShowInterstitial())
            {
                Debug.Log("AdsManager: no interstitial to show");
                return;
            }
            interstitialsShown++;
            interstitialLoaded = false;
            if (loadNext)
            {
                RequestInterstitial();
            }
        }

        // The video plays and closes; its reward runs on the next frame.
        public void ShowRewardVideo(UnityAction success)
        {
            if (!IsReadyToShowRewardVideo())
            {
                Debug.Log("AdsManager: no video to show");
                return;
            }
            videosShown++;
            RequestRewardBasedVideo();
            Engine.NextFrame(() => { if (success != null) success(); });
        }

        public void ShowBanner()
        {
            bannerShown = fill;
        }

        public void HideBanner()
        {
            bannerShown = false;
        }
    }
}
