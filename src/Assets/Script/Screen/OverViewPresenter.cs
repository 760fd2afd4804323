/*
 * Handles the game-over screen: restart through GameMgr, return to scene 0, or watch a video to
 * continue. UpdateOverInfo pushes the sprite, score, coins and high score to the view.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverViewPresenter : ViewPresenterMono<OverViewPresenter,OverView>
{


    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        // An unknown event name makes Enum.Parse throw.
        OverViewEvent eventID = (OverViewEvent)Enum.Parse(typeof(OverViewEvent), eventName);



        switch (eventID)
        {
            case OverViewEvent.Restart:

                GameMgr.Instance.StartGame();

                break;
            case OverViewEvent.Menu:
                SceneManager.LoadScene(0);
                break;
                
            case OverViewEvent.Free:
                WatchVideo();

                break;

            case OverViewEvent.Cancel:
                ViewComponent.btnCancelActive();
                break;

            // Rank and Achievement are accepted but do nothing.
            case OverViewEvent.Rank:

                break;

            case OverViewEvent.Achievement:

                break;


        }
    }

    public void WatchVideo()
    {

        // Hides the panel before the video; nothing here shows it again.
        HidePanel();
        Mad.Instance.ShowVideo(onRewardedVideoEvent);
    }

    private void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("onRewardedVideoEvent ============ " + eventName);

        // The game continues on onAdClosed; other events are only logged.
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            GameMgr.Instance.ContinueGame();
        }
    }

    public void UpdateOverInfo(Sprite sp,int score,int coins,int highScore)
    {

        ViewComponent.UpdateOverInfo(sp, score, coins, highScore);
    }




}

public enum OverViewEvent
{
    Restart,
    Achievement,
    Menu,
    Free,
    Cancel,
    Rank,
}
