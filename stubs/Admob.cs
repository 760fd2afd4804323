// Stand-in for the admob ad plug-in (the ad service): no ads are fetched or shown.
// An ad is ready once requested and used up when shown; showing one prints "ad: <kind>"
// and raises what a watched ad raises.
using UnityEngine;

namespace admob
{
    public class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
        public const string onRewarded = "onRewarded";
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public class Admob
    {
        public delegate void AdmobEventHandler(string eventName, string msg);

        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;

        static Admob instance;
        bool interstitialReady;
        bool videoReady;

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            if (!interstitialReady)
            {
                return;
            }
            interstitialReady = false;
            Debug.Log("ad: interstitial");
            if (interstitialEventHandler != null)
            {
                interstitialEventHandler(AdmobEvent.onAdClosed, "");
            }
        }

        public void loadRewardedVideo()
        {
            videoReady = true;
        }

        public bool isRewardedVideoReady()
        {
            return videoReady;
        }

        public void showRewardedVideo()
        {
            if (!videoReady)
            {
                return;
            }
            videoReady = false;
            Debug.Log("ad: rewarded video");
            if (rewardedVideoEventHandler != null)
            {
                rewardedVideoEventHandler(AdmobEvent.onRewarded, "");
                rewardedVideoEventHandler(AdmobEvent.onAdClosed, "");
            }
        }

        /// <summary>
        /// In this stub size and position are ignored and only a log line is written, unlike the
        /// plug-in, which places a banner of that size at that position.
        /// </summary>
        public void showBanner(AdSize size, int position)
        {
            Debug.Log("ad: banner");
        }

        public void removeBanner()
        {
            Debug.Log("ad: banner hidden");
        }
    }
}
