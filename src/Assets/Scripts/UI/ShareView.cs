/*
 * Quit/more panel that turns named button clicks into ShareViewEvent messages. Each opening resets
 * it to a QUIT prompt with Yes and No buttons. HideYesNo switches it to a MORE title without them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShareView : ViewMono<ShareViewPresenter>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        // Runs after activation, so every opening starts in the quit state whatever HideYesNo left
        // before.
        ShowYesNo();
    }


    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case "btnLeft":
                OnSendMessage(ShareViewEvent.Left.ToString());
                break;
            case "btnRight":
                OnSendMessage(ShareViewEvent.Right.ToString());
                break;
            case "btnClose":
                OnSendMessage(ShareViewEvent.Close.ToString());
                break;
            case "btnYes":
                OnSendMessage(ShareViewEvent.Yes.ToString());
                break;
            case "btnNo":
                OnSendMessage(ShareViewEvent.No.ToString());
                break;
        }

        return true;
    }

    public void ShowYesNo()
    {
        SetButtonActive("btnYes", true);
        SetButtonActive("btnNo", true);
        UpdateText("txtTitle", "QUIT");
    }
    
    
    
    public void HideYesNo()
    {
        SetButtonActive("btnYes", false);
        SetButtonActive("btnNo", false);
        // Reverses ShowYesNo: both answer buttons are hidden and the title reads MORE.
        UpdateText("txtTitle", "MORE");
    }
}
