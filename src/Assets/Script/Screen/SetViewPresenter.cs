/*
 * Handles the settings and paint windows: sound and mirror toggles, plus a colour picker that
 * previews a colour on the current car body and charges 1000 coins to keep it. A picked colour is
 * held in CarManager.currentColor until ApplyColor buys it or ColorClose redraws the current car.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetViewPresenter : ViewPresenterMono<SetViewPresenter,SetView>
{

    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);

        // Transmission has no case, so it parses but does nothing.
        SetViewEvent eventId = (SetViewEvent)Enum.Parse(typeof(SetViewEvent), eventName);
        switch (eventId)
        {
            case SetViewEvent.Sound:

                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;

                ViewComponent.UpdateSound(SetManager.Instance.SoundMute ? "Off": "On");

                SoundManager.Instance.PlayBGM();

                break;

            case SetViewEvent.Mirrors:

                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors ? "On" : "Off");

                break;
            case SetViewEvent.Color:


                // The payload must be a boxed Color; anything else throws InvalidCastException on
                // unboxing.
                Color c = (Color)o ;

                // Preview only: the body material changes now, but nothing is saved or charged
                // until ApplyColor.
                SingleMono<CarsViewPresenter>.Instance.lineCarControl.bodyMaterial.SetColor("_DiffuseColor", c);



                CarManager.Instance.currentColor = c;


                break;
            case SetViewEvent.ApplyColor:

                BuyColor();
                break;
            case SetViewEvent.ColorClose:

                SingleMono<CarsViewPresenter>.Instance.ShowCurrCar();
                break;
            case SetViewEvent.SetClose:

                break;


        }
    }


    public void BtnSound()
    {
        
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }



    /// <summary>
    /// Sets the sound and mirror labels from SetManager each time the window opens.
    /// </summary>
    public void ShowSetting()
    {
        ViewComponent.ShowSetWindow();


        ViewComponent.UpdateSound(SetManager.Instance.SoundMute ? "Off" : "On");
        ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors ? "On" : "Off");

    }

    public void ShowColor()
    {

        ViewComponent.ShowColorWindow();
    }


    public void BuyColor()
    {
        // The colour is saved under the car's name and set on the car only when GetCoins(1000)
        // returns true.
        if (PlayerManager.Instance.GetCoins(1000))
        {
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            SingleMono<CarsViewPresenter>.Instance.UpdateCoin();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            ShowTipMessage("Success");
            


        }
        else
        {
            ShowTipMessage("NOT Enough Coins");
        }
    }

}

public enum SetViewEvent
{
   Sound,
   Mirrors,
   Transmission,
   SetClose,
   ColorClose,
   Color,
   ApplyColor
}
