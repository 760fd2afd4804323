/*
 * Settings panel whose one root object holds two sub-windows, a settings window and a colour
 * picker. Clicks on named buttons become SetViewEvent messages. Colour buttons attach the tint of
 * their own Image as the payload, so the colour offered is whatever is set on that button. The
 * presenter writes the sound and mirrors labels back through UpdateSound and UpdateMirrors. It
 * opens a sub-window with ShowSetWindow or ShowColorWindow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetView : ViewMono<SetViewPresenter>
{
    protected override bool HandButton(GameObject btn)
    {
        // Without a listener the base reports the click as handled and nothing is sent.
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case "btnSound":
                OnSendMessage(SetViewEvent.Sound.ToString());
                break;
            case "btnMirrors":
                OnSendMessage(SetViewEvent.Mirrors.ToString());
                break;
            case "btnTransmission":
                OnSendMessage(SetViewEvent.Transmission.ToString());
                break;
            case "btnClose":
                OnSendMessage(SetViewEvent.SetClose.ToString());
                // The close event is sent before the root object is deactivated; the panel hides
                // itself here instead of through HidePanel.
                ViewObject.SetActive(false);
                break;
            case "btnClose2":
                OnSendMessage(SetViewEvent.ColorClose.ToString());
                ViewObject.SetActive(false);
                break;
            case "btnColor1":
                // All colour buttons send the same Color event, and only the payload tells them
                // apart: btnColor3, for example, sends the colour of its own Image.
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor1"].GetComponent<Image>().color);
                break;
            case "btnColor2":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor2"].GetComponent<Image>().color);
                break;
            case "btnColor3":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor3"].GetComponent<Image>().color);
                break;
            case "btnColor4":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor4"].GetComponent<Image>().color);
                break;
            case "btnColor5":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor5"].GetComponent<Image>().color);
                break;
            case "btnColor6":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor6"].GetComponent<Image>().color);
                break;
            case "btnColor7":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor7"].GetComponent<Image>().color);
                break;
            case "btnColor8":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor8"].GetComponent<Image>().color);
                break;
            case "btnColor9":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor9"].GetComponent<Image>().color);
                break;
            case "btnColor10":
                OnSendMessage(SetViewEvent.Color.ToString(), ButtonDict["btnColor10"].GetComponent<Image>().color);
                break;
            case "btnApplyColor":
                OnSendMessage(SetViewEvent.ApplyColor.ToString());
                break;
        }

        return true;
    }

    public void UpdateSound(string str)
    {
        UpdateText("txtSound", str);
    }

    public void UpdateMirrors(string str)
    {
        UpdateText("txtMirrors", str);
    }

    public void ShowSetWindow()
    {
        ViewObject.SetActive(true);
        // Every img-prefixed image is hidden first, nested ones included, so only the chosen
        // window image is switched back on and the other window cannot stay visible.
        foreach (var chr in ImgDict.Values)
        {
            chr.gameObject.SetActive(false);
        }

        ImgDict["imgSet"].gameObject.SetActive(true);
    }

    public void ShowColorWindow()
    {
        // Same steps as ShowSetWindow, ending with imgColor as the only img-prefixed image
        // switched on.
        ViewObject.SetActive(true);
        foreach (var chr in ImgDict.Values)
        {
            chr.gameObject.SetActive(false);
        }

        ImgDict["imgColor"].gameObject.SetActive(true);
    }
}
