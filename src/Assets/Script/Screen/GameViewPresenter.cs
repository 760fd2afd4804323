/*
 * Drives the in-game HUD. View events reach Execute as an event name plus a payload; they are
 * parsed into GameViewEvent and passed to the input system, camera manager, game manager or sound
 * manager. Steering, brake, throttle and fuel events carry a boolean payload as text, and the
 * camera button carries a CameraType name. ShowPanel puts the game into PLAY at normal time scale
 * and refreshes the mission number and fuel gauge. It already runs at Start, because InitPanel
 * calls it.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

public class GameViewPresenter : ViewPresenterMono<GameViewPresenter,GameView>
{
    /// <summary>
    /// Static, so the pause count is shared by every instance and survives scene reloads.
    /// </summary>
    static int showCount = 0;
    protected override void InitPanel()
    {
        base.InitPanel();
        ShowPanel();
    }



    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        // Enum.Parse throws ArgumentException for a name that is not a GameViewEvent member.
        GameViewEvent eventID = (GameViewEvent) Enum.Parse(typeof(GameViewEvent), eventName);
        switch (eventID)
        {
            case GameViewEvent.Left:

                    // Boolean.Parse accepts "True" or "false" in any case; any other text, or a
                    // null payload, throws.
                    bool l = Boolean.Parse(o.ToString());
                    UseLeftController(l);

                break;
            case GameViewEvent.Right:

                bool r = Boolean.Parse(o.ToString());
                UseRightController(r);
                break;
            case GameViewEvent.Brake:
                SetBrakeState(Boolean.Parse(o.ToString()));
                break;
            case GameViewEvent.Throttle:
                SetThrottle(Boolean.Parse(o.ToString()));
                break;
            case GameViewEvent.ToggleReversing:

                InputSystem.inputSystem.ToggleReversing();
                break;
            case GameViewEvent.Pause:
                HidePanel();
                SingleMono<PauseViewPresenter>.Instance.ShowPanel();

                showCount++;

                // An interstitial shows on the 2nd, 5th, 8th and later pauses in that pattern:
                // showCount 2 gives 2 % 3 == 2, and 5 gives 2 again.
                if (showCount % 3 == 2)
                {
                    Mad.Instance.ShowInterstitial(null);
                }

                break;
            case GameViewEvent.Retry:

                GameMgr.Instance.Retry();

                    break;
            
            case GameViewEvent.NextCam:

                CameraType camType = (CameraType)Enum.Parse(typeof(CameraType), o.ToString());
                UpdateCamIndex(camType);
                break;

            case GameViewEvent.Full:

                UseFull(Boolean.Parse(o.ToString()));
                break;

            case GameViewEvent.Horn:

                SoundManager.Instance.PlayAudio("Car_Horn2");
                break;

        }

        // Only these three buttons click; the held controls and the horn make no click.
        if (eventID == GameViewEvent.Pause
            ||eventID == GameViewEvent.Retry ||
            eventID == GameViewEvent.NextCam)
        {
            SoundManager.Instance.PlayAudio("click");
        }

        
    }

    void UseFull(bool flag)
    {

        GameMgr.Instance.useFull = flag;
        GameMgr.Instance.CarFull(flag);
        
    }

    void UseRightController(bool flag)
    {

        InputSystem.inputSystem.right = flag;

    }

    void UseLeftController(bool flag)
    {

        InputSystem.inputSystem.left = flag;

    }

    public void SetBrakeState(bool flag)
    {

        Debug.Log(0);
        InputSystem.inputSystem.Brake(flag);

    }


    public void SetThrottle(bool flag)
    {
        InputSystem.inputSystem.Accel(flag);

    }

    /// <summary>
    /// 更新摄像机状态
    /// </summary>
    /// <param name="camType"></param>
    void UpdateCamIndex(CameraType camType)
    {
        CameraManager.cameraManager.ActivateCam(camType);
        // Keeps the view's camera indicator in step with the camera just activated.
        ViewComponent.SetCamState(camType);
    }

    public void UpdateMissionNum(int num)
    {

        ViewComponent.SetMissionNumber(num);

    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        GameMgr.Instance.GameState = GameState.PLAY;
        // Resets the time scale that the pause panel sets to 0.
        Time.timeScale = 1.0f;
        UpdateMissionNum(PlayerManager.Instance.player.curLevel);


        // The fuel gauge is refreshed only when a car controller exists.
        if (GameMgr.Instance.lineCarControl != null)
        {
            Debug.Log("ShowPanel:" + GameMgr.Instance.lineCarControl);
            UpdateFull(GameMgr.Instance.lineCarControl.Fuel);
        }
        

    }

    public void UpdateFull(float f)
    {
        ViewComponent.UpdateImgFull(f);
    }


   
}

public enum GameViewEvent
{
    Throttle = 0,
    Full,
    Brake,
    ToggleReversing,
    Pause,
    Retry,
    NextCam,
    Left,
    Right,
    Horn
}
