/*
 * Updates the tip message by hiding the panel, setting the text, then showing the panel again.
 */
using UnityEngine;


public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{



    public void UpdateTipMessage(string message)
    {

        HidePanel();

        ViewComponent.UpdateTipMess(message);

        ShowPanel();
    }
 
}
