/*
 * Game-over panel that shows best and elapsed time through write-only properties and forwards the
 * menu and restart buttons as FailViewEvent names.
 */
using UnityEngine;

public class FailView : ViewMono<FailViewPresenter>
{
    public int BestTime
    {
        set
        {
            UpdateText("txtBestTime", value);
        }
    }

    public int UseTime
    {
        set
        {
            UpdateText("txtUseTime", value);
        }
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnMenu":
                OnSendMessage(FailViewEvent.Menu.ToString());
                break;
            case "btnRestart":
                OnSendMessage(FailViewEvent.Restart.ToString());
                break;
        }
        // Unlisted button names are still reported as handled.
        return true;
    }
}
