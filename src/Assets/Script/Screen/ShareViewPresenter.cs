/*
 * Drives a share and quit dialog. ShowPanelAndMore opens it without the yes/no buttons, Close and
 * No hide it, and Yes quits the application.
 */
using System;
using UnityEngine;

public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter,ShareView>
{


    public void ShowPanelAndMore()
    {
        ShowPanel();
        ViewComponent.HideYesNo();

    }


    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);

        // Enum.Parse also accepts numeric text, so a string such as "9" yields an undefined value.
        // That value hits default and throws, which skips the click.
        ShareViewEvent eventId = (ShareViewEvent)Enum.Parse(typeof(ShareViewEvent), eventName);
        switch (eventId)
        {
            case ShareViewEvent.Left:


                break;
            case ShareViewEvent.Right:


                break;
            case ShareViewEvent.Close:

                HidePanel();


                break;
            case ShareViewEvent.Yes:

                QuitGame();
                break;
            case ShareViewEvent.No:

                HidePanel();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        SoundManager.Instance.PlayAudio("click");
    }


    void QuitGame()
    {
        Application.Quit();
    }
    
}

public enum ShareViewEvent
{
    Left,
    Right,
    Close,
    Yes,
    No,
}
