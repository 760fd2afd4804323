/*
 * Runs the pause screen. ShowPanel sets the PAUSE state, freezes time with timeScale 0, re-applies
 * the saved control scheme and refreshes the sound and mirror labels. Buttons then switch the
 * control scheme, toggle sound or mirrors, reload scenes, or resume by handing back to the game
 * presenter. The scheme is stored under the PlayerPrefs key "ControlType" as 0 tilt, 1 button or 2
 * wheel. Every switch needs GameMgr.Instance.lineCarControl to exist.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter,PauseView>
{



    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);

        PauseViewEvent eventId = (PauseViewEvent)Enum.Parse(typeof(PauseViewEvent), eventName);
        switch (eventId)
        {
            case PauseViewEvent.Menu:

                SceneManager.LoadScene(GameMgr.Instance.garageName); 
                break;
            case PauseViewEvent.Restart:

                SceneManager.LoadScene(SceneManager.GetActiveScene().name);

                break;
            case PauseViewEvent.Resume:

                ResumeGame();
                break;

            case PauseViewEvent.Button:

                SetButtonController();
                break;
            case PauseViewEvent.Wheel:

                SetWheelController();
                break;
            case PauseViewEvent.Tilt:

                SetTiltController();
                break;
            case PauseViewEvent.Sound:

                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;

                // The label reads "Off" while muted, so it shows the state after the flip.
                ViewComponent.UpdateSound(SetManager.Instance.SoundMute ? "Off": "On");

                break;
            case PauseViewEvent.Mirrors:

                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors ? "On": "Off");
                // The new mirror choice is also applied at once through SetUseMirrors.
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);

                break;


        }

        SoundManager.Instance.PlayAudio("click");
    }


    /// <summary>
    /// Resume game.
    /// </summary>
    void ResumeGame()
    {
        HidePanel();
        SingleMono<GameViewPresenter>.Instance.ShowPanel();
        // GameViewPresenter.ShowPanel already sets timeScale to 1; this repeats it after the
        // hand-over.
        Time.timeScale = 1;

    }



    void SetDefController()
    {

        //扫描控制模式
        int v = PlayerPrefs.GetInt("ControlType",0);
        // A missing key defaults to 0 (tilt); values other than 0, 1 or 2 leave the selection as
        // it was.
        switch (v)
        {
            case 0:

                SetTiltController();

                break;
            case 1:
                SetButtonController();
                break;
            case 2:

                SetWheelController();
                break;

        }

    }

    void SetMirrorsAndSound()
    {
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute ? "Off" : "On");
        ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors ? "On" : "Off");
    }

    void SetController(int ty)
    {
        PlayerPrefs.SetInt("ControlType", ty);
        InputSystem.inputSystem.SwitchController();
    }


    void SetTiltController()
    {
        ViewComponent.SelTilt();
        // Tilt is the only scheme that turns wheelControl off; button and wheel both set it true.
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    void SetWheelController()
    {
        ViewComponent.SelWheel();
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    void SetButtonController()
    {
        ViewComponent.SelButton();
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(1);
    }







    public override void ShowPanel()
    {

        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        Time.timeScale = 0;


        // Each Set*Controller call here also rewrites PlayerPrefs and calls SwitchController, so
        // opening the pause panel re-applies the saved scheme.
        SetDefController();
        SetMirrorsAndSound();
        


    }
}


public enum PauseViewEvent
{
    ShowSet,
    Restart,
    Menu,
    Resume,
    Button,
    Tilt,
    Wheel,
    Mirrors,
    Sound,
}
