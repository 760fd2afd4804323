/*
 * Wraps the admob plug-in's singleton for the game. Creating it subscribes to interstitial and
 * rewarded-video events and requests one ad of each kind. Each Show call stores the caller's
 * handler, shows the ad, then requests the next one. Events from both kinds go to the last stored
 * handler. MoreApp and RateUS open market URLs built from Application.companyName and
 * Application.identifier.
 */
using UnityEngine;
using admob;

public class Mad : Single<Mad>, MadPlugin
{
    Admob.AdmobEventHandler handler;

    public Mad()
    {
        Init();
    }

    public void Init()
    {
        Admob.Instance().interstitialEventHandler += OnAdEvent;
        Admob.Instance().rewardedVideoEventHandler += OnAdEvent;
        Admob.Instance().loadInterstitial();
        Admob.Instance().loadRewardedVideo();
    }

    /// <summary>
    /// Forwards to whichever handler the last ShowInterstitial or ShowVideo stored; before either
    /// is called, events are dropped.
    /// </summary>
    void OnAdEvent(string eventName, string msg)
    {
        if (handler != null)
        {
            handler(eventName, msg);
        }
    }

    public void ShowBanner(AdSize size, int position)
    {
        Admob.Instance().showBanner(size, position);
    }

    public void HideBanner()
    {
        Admob.Instance().removeBanner();
    }

    public bool HasInterstitial()
    {
        return Admob.Instance().isInterstitialReady();
    }

    public void ShowInterstitial(Admob.AdmobEventHandler handler)
    {
        // Stored before the show call so that events raised while showing reach this caller rather
        // than the previous one.
        this.handler = handler;
        Admob.Instance().showInterstitial();
        // A new ad is requested straight after showing so that a later HasInterstitial can be true
        // again.
        Admob.Instance().loadInterstitial();
    }

    public bool HasVideo()
    {
        return Admob.Instance().isRewardedVideoReady();
    }

    public void ShowVideo(Admob.AdmobEventHandler handler)
    {
        this.handler = handler;
        Admob.Instance().showRewardedVideo();
        Admob.Instance().loadRewardedVideo();
    }

    public static void MoreApp()
    {
        Application.OpenURL("market://search?q=pub:" + Application.companyName);
    }

    public static void RateUS()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
