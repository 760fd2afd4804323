/*
 * Runs the level-complete screen. It shows the elapsed and best time, then restarts, returns to
 * the garage scene, or advances curLevel and reloads the current scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SuccessViewPresenter : ViewPresenterMono<SuccessViewPresenter,SuccessView>
{


    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);

        SuccessViewEvent eventId = (SuccessViewEvent)Enum.Parse(typeof(SuccessViewEvent), eventName);


        switch (eventId)
        {
            case SuccessViewEvent.Restart:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case SuccessViewEvent.Menu:
                SceneManager.LoadScene(GameMgr.Instance.garageName);
                break;

            case SuccessViewEvent.Next:

                // Next reloads the same scene after incrementing curLevel, so the new level comes
                // only from that field.
                PlayerManager.Instance.player.curLevel++;


                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        SoundManager.Instance.PlayAudio("click");
    }


    public override void ShowPanel()
    {

        base.ShowPanel();
        UpdateTime();
    }


    public void UpdateTime()
    {
        // Whole seconds since startPlayTime, truncated: 95.8 - 10.2 = 85.6 shows 85.
        ViewComponent.UseTime = (int) (Time.time - GameMgr.Instance.startPlayTime);

        // The best time is read for curLevel before any Next press increments it.
        ViewComponent.BestTime = (int)PlayerManager.Instance.player.GetBestTime(PlayerManager.Instance.player.curLevel);
    }
  

    
}
public enum SuccessViewEvent
{
    Restart, Menu,Next
}
