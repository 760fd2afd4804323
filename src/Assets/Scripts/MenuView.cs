/*
 * Main menu panel that resets Time.timeScale to 1 when initialised and maps its buttons to
 * MenuViewEvent names sent through OnSendMessage.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MenuView : ViewMono<MenuViewPresenter>
{

    protected override void InitPanel()
    {
        base.InitPanel();
        // Any paused or scaled time left from earlier gameplay returns to normal speed once the
        // menu initialises.
        Time.timeScale = 1f;
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnMoreApp":
                OnSendMessage(MenuViewEvent.MoreGame.ToString());
                break;
            case "btnRateUS":
                OnSendMessage(MenuViewEvent.Rate.ToString());
                break;
            case "btnGetFree":
                OnSendMessage(MenuViewEvent.FreeCoins.ToString());
                break;
            case "btnPlay":
                OnSendMessage(MenuViewEvent.Play.ToString());
                break;
            case "btnExit":
                OnSendMessage(MenuViewEvent.Exit.ToString());
                break;
            case "btnLeft":
                OnSendMessage(MenuViewEvent.Game.ToString());
                break;
            case "btnfree":
                OnSendMessage(MenuViewEvent.FreeCoins.ToString());
                break;
            case "btnRate":
                OnSendMessage(MenuViewEvent.Rate.ToString());
                break;
        }
        return true;
    }
}
