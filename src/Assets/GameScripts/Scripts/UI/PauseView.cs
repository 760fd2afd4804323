/*
 * Pause-screen view that turns button clicks into PauseViewEvent names sent through OnSendMessage.
 * It opens and closes its quit, restart and settings dialogs itself, without sending anything. It
 * also has setters a presenter can call to mark which of three control modes is selected and to
 * refresh the mirrors and sound labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseView : ViewMono<PauseViewPresenter>
{
    [SerializeField] private Image imgButton;
    [SerializeField] private Image imgTilt;
    [SerializeField] private Image imgWheel;
    [SerializeField] private Sprite[] sprOnOff;

    /// <summary>
    /// Buttons the base view handles are left to it. Otherwise dispatch goes by GameObject name, so
    /// renaming a button in the scene stops it being handled here. Names that match no case still
    /// return true.
    /// </summary>
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnButton":
                OnSendMessage(PauseViewEvent.Button.ToString());
                break;
            case "btnResume":
                OnSendMessage(PauseViewEvent.Resume.ToString());
                break;
            case "btnTilt":
                OnSendMessage(PauseViewEvent.Tilt.ToString());
                break;
            case "btnWheel":
                OnSendMessage(PauseViewEvent.Wheel.ToString());
                break;
            case "btnShowQuit":
                ShowQuit();
                break;
            case "btnShowRestart":
                ShowRestart();
                break;
            case "btnShowSet":
                ShowSet();
                break;
            case "btnNoQuit":
                BtnNoQuit();
                break;
            // Confirming quit only sends Menu; imgQuit is not hidden here.
            case "btnYesQuit":
                OnSendMessage(PauseViewEvent.Menu.ToString());
                break;
            case "btnYesRestart":
                OnSendMessage(PauseViewEvent.Restart.ToString());
                break;
            case "btnNoRestart":
                BtnNoRestart();
                break;
            case "btnMirrors":
                OnSendMessage(PauseViewEvent.Mirrors.ToString());
                break;
            case "btnSound":
                OnSendMessage(PauseViewEvent.Sound.ToString());
                break;
            case "btnCloseSet":
                BtnCloseSet();
                break;
        }

        return true;
    }

    /// <summary>
    /// sprOnOff[0] marks the selected mode and sprOnOff[1] the others, so the array needs at least
    /// two sprites. SelWheel and SelTilt follow the same pattern, with exactly one image getting
    /// index 0.
    /// </summary>
    public void SelButton()
    {
        imgButton.overrideSprite = sprOnOff[0];
        imgTilt.overrideSprite = sprOnOff[1];
        imgWheel.overrideSprite = sprOnOff[1];
    }

    public void SelWheel()
    {
        imgButton.overrideSprite = sprOnOff[1];
        imgTilt.overrideSprite = sprOnOff[1];
        imgWheel.overrideSprite = sprOnOff[0];
    }

    public void SelTilt()
    {
        imgButton.overrideSprite = sprOnOff[1];
        imgTilt.overrideSprite = sprOnOff[0];
        imgWheel.overrideSprite = sprOnOff[1];
    }

    /// <summary>
    /// The label is found under the key txtMirrors in TextDict; UpdateSound does the same with
    /// txtSound.
    /// </summary>
    public void UpdateMirrors(string str)
    {
        TextDict["txtMirrors"].text = str;
    }

    public void UpdateSound(string str)
    {
        TextDict["txtSound"].text = str;
    }

    /// <summary>
    /// The three Show methods and the three Btn methods pair up on the same ImgDict keys (imgQuit,
    /// imgRestart, imgSet), switching that dialog's GameObject on and off.
    /// </summary>
    public void ShowQuit()
    {
        ImgDict["imgQuit"].gameObject.SetActive(true);
    }

    public void ShowRestart()
    {
        ImgDict["imgRestart"].gameObject.SetActive(true);
    }

    public void ShowSet()
    {
        ImgDict["imgSet"].gameObject.SetActive(true);
    }

    public void BtnNoQuit()
    {
        ImgDict["imgQuit"].gameObject.SetActive(false);
    }

    public void BtnNoRestart()
    {
        ImgDict["imgRestart"].gameObject.SetActive(false);
    }

    public void BtnCloseSet()
    {
        ImgDict["imgSet"].gameObject.SetActive(false);
    }
}
