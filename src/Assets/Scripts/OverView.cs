using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class OverView : ViewMono<OverViewPresenter>
{
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnCancel":
                OnSendMessage(OverViewEvent.Cancel.ToString());
                break;
            case "btnFree":
                OnSendMessage(OverViewEvent.Free.ToString());
                break;
            case "btnRank":
                OnSendMessage(OverViewEvent.Rank.ToString());
                break;
            case "btnMenu":
                OnSendMessage(OverViewEvent.Menu.ToString());
                break;
            case "btnRestart":
                OnSendMessage(OverViewEvent.Restart.ToString());
                break;
            case "btnLevel":
                OnSendMessage(OverViewEvent.Achievement.ToString());
                break;
        }
        return true;
    }

    public void btnCancelActive()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // Invoke counts scaled time, so Show runs one second later, before it sets timeScale to 0.
        Invoke("Show", 1.0f);
    }

    void Show()
    {
        // imgCrashed appears only when Mad.Instance.HasVideo() is true; otherwise the over panel
        // shows directly.
        if(Mad.Instance.HasVideo())
        {
            ImgDict["imgCrashed"].gameObject.SetActive(true);
        }
        else
        {
            btnCancelActive();
        }
        // Freezes the game behind the panel; whatever leaves this view must restore timeScale.
        Time.timeScale = 0.0f;
    }

    public void UpdateOverInfo(Sprite sp, int score, int coins, int highScore)
    {
        ImgDict["imgCar"].sprite = sp;
        // Adding string.Empty turns the int into its text form.
        TextDict["txtScore"].text = score + string.Empty;
        TextDict["txtCoins"].text = coins + string.Empty;
        TextDict["txtHightScore"].text = highScore + string.Empty;
    }
}
