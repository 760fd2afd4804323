/*
 * Runs the main menu. At Start it sets the HOME state and shows itself, then routes menu buttons
 * to play, ads, rating, more apps and exit. Ad results come back through two callbacks: one quits
 * after a closed interstitial, the other grants coins after a rewarded video.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter,MenuView>
{


    protected override void InitPanel()
    {
        base.InitPanel();
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();


       
    }


    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        MenuViewEvent eventID = (MenuViewEvent)Enum.Parse(typeof(MenuViewEvent), eventName);

        switch (eventID)
        {
            case MenuViewEvent.Exit:


                // Exit quits at once when no interstitial is ready; otherwise quitting waits until
                // onInterstitialEvent sees the ad close.
                if (Mad.Instance.HasInterstitial())
                {
                    Mad.Instance.ShowInterstitial(onInterstitialEvent);
                }
                else
                {
                    Application.Quit();
                }

                break;
            case MenuViewEvent.MoreGame:



                Mad.MoreApp();
                break;
            case MenuViewEvent.Play:

                HidePanel();
                SingleMono<CarsViewPresenter>.Instance.ShowPanel();
                break;
            case MenuViewEvent.Game:


                break;

            case MenuViewEvent.FreeCoins:



                Mad.Instance.ShowVideo(onRewardedVideoEvent);
                break;
            case MenuViewEvent.Rate:

                Mad.RateUS();
                break;
        }

        // Clicks for every menu event, after its action has run.
        SoundManager.Instance.PlayAudio("click");


    }

    private void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("onInterstitialEvent ============ " + eventName);
        // Any other event is only logged, and the app stays open.
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            Application.Quit();
        }
    }

    private void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("onRewardedVideoEvent ============ " + eventName);

        // Only onRewarded grants the 500 coins; every other event is just logged.
        if (eventName == admob.AdmobEvent.onRewarded)
        {

            PlayerManager.Instance.AddCoins(500);
            SingleMono<TipViewPresenter>.Instance.ShowTipMessage("Add 500 Coins!");
        }
    }
    
}

public enum MenuViewEvent
{
    MoreGame,
    Play,
    Exit,
    Game,
    Rate,
    FreeCoins,
}
