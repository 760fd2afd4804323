/*
 * Failure-screen presenter. It fills the view's elapsed and best times and handles two buttons:
 * one reloads the current scene for a retry and the other loads the garage scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FailViewPresenter : ViewPresenterMono<FailViewPresenter, FailView>
{
    public void UpdateTime()
    {
        // Elapsed seconds since the run started, truncated by the int cast, so 42.9 becomes 42.
        ViewComponent.UseTime = (int) (Time.time - GameMgr.Instance.startPlayTime);
        ViewComponent.BestTime = (int) PlayerManager.Instance.player.GetBestTime(PlayerManager.Instance.player.curLevel);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        FailViewEvent successEvent = (FailViewEvent) Enum.Parse(typeof(FailViewEvent), eventName);
        switch (successEvent)
        {
            case FailViewEvent.Restart:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case FailViewEvent.Menu:
                SceneManager.LoadScene(GameMgr.Instance.garageName);
                break;
            default:
                // Any other event throws, so the click sound below plays only for Restart and
                // Menu.
                throw new ArgumentOutOfRangeException();
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
