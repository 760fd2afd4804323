/*
 * Tip panel that writes a message string into its txtMessage label.
 */
using UnityEngine;

public class TipView : ViewMono<TipViewPresenter>
{
    public void UpdateTipMess(string message)
    {
        UpdateText("txtMessage", message);
    }
}
