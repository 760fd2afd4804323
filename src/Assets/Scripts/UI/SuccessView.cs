/*
 * Result screen that shows best and used time as plain integer text and turns Next, Menu and
 * Restart clicks into SuccessViewEvent messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SuccessView : ViewMono<SuccessViewPresenter>
{
    /// <summary>
    /// Write-only: the value is only rendered into txtBestTime, never stored, so it cannot be read
    /// back.
    /// </summary>
    public int BestTime
    {
        set => UpdateText("txtBestTime", value);
    }

    public int UseTime
    {
        set => UpdateText("txtUseTime", value);
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case "btnNext":
                OnSendMessage(SuccessViewEvent.Next.ToString());
                break;
            case "btnMenu":
                OnSendMessage(SuccessViewEvent.Menu.ToString());
                break;
            case "btnRestart":
                OnSendMessage(SuccessViewEvent.Restart.ToString());
                break;
        }

        return true;
    }
}
