using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Turns button input into presenter messages, picked by the button's GameObject name.
/// </summary>
public class GameView : ViewMono<GameViewPresenter>
{
    private Image imgFull;

    protected override void InitPanel()
    {
        base.InitPanel();
        // Press and release listeners on every button let held controls such as steering, throttle
        // and brake report both edges.
        foreach (var btn in this.ButtonDict.Values)
        {
            EventTriggerListener temp = btn.gameObject.AddComponent<EventTriggerListener>();
            temp.onDown = new EventTriggerListener.VoidDelegate(OnDown);
            temp.onUp = new EventTriggerListener.VoidDelegate(OnUp);
        }
        imgFull = GetImage("imgFull");
    }

    /// <summary>
    /// b is true on press and false on release; names not listed send nothing.
    /// </summary>
    void SendButtonState(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Left.ToString(), b);
                }
                break;
            case "btnSteerRight":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Right.ToString(), b);
                }
                break;
            case "btnFull":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Full.ToString(), b);
                }
                break;
            case "btnBrakeW":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Brake.ToString(), b);
                }
                break;
            case "btnThrottleW":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Throttle.ToString(), b);
                }
                break;
            // The W, G and A button sets share the same Throttle and Brake events. Only btnBrakeG
            // plays the brake sound, and only on press.
            case "btnBrakeG":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Brake.ToString(), b);
                    if (b)
                    {
                        SoundManager.Instance.PlayAudio("shache");
                    }
                }
                break;
            case "btnThrottleG":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Throttle.ToString(), b);
                }
                break;
            case "btnThrottleA":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Throttle.ToString(), b);
                }
                break;
            case "btnBarkeA":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Brake.ToString(), b);
                }
                break;
            case "btnHorn":
                if (OnSendMessage != null)
                {
                    OnSendMessage(GameViewEvent.Horn.ToString(), b);
                }
                break;
            // btnPause is also handled in HandButton, which sends Pause without a state argument.
            case "btnPause":
                if (OnSendMessage != null)
                {
                    Debug.Log("puase ===================");
                    OnSendMessage(GameViewEvent.Pause.ToString(), b);
                }
                break;
        }
    }

    void OnUp(GameObject go)
    {
        SendButtonState(go, false);
    }

    void OnDown(GameObject go)
    {
        SendButtonState(go, true);
    }

    public void SetCamState(CameraType camId)
    {
        // Only the indicator matching camId is shown; any other value hides all five.
        SetImageState("imgNextCamLeft", camId == CameraType.Left);
        SetImageState("imgNextCamRight", camId == CameraType.Right);
        SetImageState("imgNextCamCenter", camId == CameraType.Center);
        SetImageState("imgNextCamBack", camId == CameraType.Back);
        SetImageState("imgNextCamForward", camId == CameraType.Forward);
    }

    public void SetMissionNumber(int num)
    {
        UpdateText("txtMisson", string.Format("MISSION {0}", num));
    }

    public void UpdateImgFull(float f)
    {
        // fillAmount spans 0 to 1, so f is on a 0 to 10 scale; for example, f = 7 fills 70%.
        imgFull.fillAmount = f * 0.1f;
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnNextCamLeft":
                OnSendMessage(GameViewEvent.NextCam.ToString(), CameraType.Left);
                break;
            case "btnNextCamRight":
                OnSendMessage(GameViewEvent.NextCam.ToString(), CameraType.Right);
                break;
            case "btnNextCamCenter":
                OnSendMessage(GameViewEvent.NextCam.ToString(), CameraType.Center);
                break;
            case "btnNextCamBack":
                OnSendMessage(GameViewEvent.NextCam.ToString(), CameraType.Back);
                break;
            case "btnNextCamForward":
                OnSendMessage(GameViewEvent.NextCam.ToString(), CameraType.Forward);
                break;
            case "btnPause":
                OnSendMessage(GameViewEvent.Pause.ToString());
                break;
            case "btnRetry":
                OnSendMessage(GameViewEvent.Retry.ToString());
                break;
            case "btnToggleReversing":
                OnSendMessage(GameViewEvent.ToggleReversing.ToString());
                break;
        }
        // Returns true whether or not a name matched, so any button that base declines is treated
        // as handled.
        return true;
    }
}
