/*
 * Contract for an ad backend: setup, banner show and hide, and interstitial and video ads, each
 * with an availability check.
 */
using UnityEngine;
using admob;

public interface MadPlugin  {


    void Init();
    
    void ShowBanner(AdSize size, int position);

    void HideBanner();

    bool HasInterstitial();
    
    void ShowInterstitial(Admob.AdmobEventHandler handler);

	bool HasVideo();
	
	void ShowVideo(Admob.AdmobEventHandler handler);
}
