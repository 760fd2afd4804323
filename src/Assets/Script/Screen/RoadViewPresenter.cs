/*
 * Runs the road-choice screen. Road 1 has no unlock check, while road 2 opens once bought for
 * 20000 coins. Choosing a road shows loading, loads its scene by build index and requests an
 * interstitial.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoadViewPresenter : ViewPresenterMono<RoadViewPresenter,RoadView>
{
    /// <summary>
    /// Static record of the last chosen road, 1 or 2, matching the build index loaded.
    /// </summary>
    public static int currentScene;


    public override void ShowPanel()
    {

        base.ShowPanel();
        ViewComponent.ShowBuyRoad2();
        UpdateCoin();
    }


    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);

        RoadViewEvent eventId = (RoadViewEvent)Enum.Parse(typeof(RoadViewEvent), eventName);
        switch (eventId)
        {
            case RoadViewEvent.Back:

                HidePanel();
                SingleMono<CarsViewPresenter>.Instance.ShowPanel();
                break;
            case RoadViewEvent.Road1:
               
                ViewComponent.ShowLoading(true);
                currentScene = 1;
                SceneManager.LoadScene(1);
                Mad.Instance.ShowInterstitial(null);
                break;

            case RoadViewEvent.Road2:
                int road2Locked = PlayerPrefs.GetInt("ROAD2_LOCKED",0);
                // A stored value of 1 opens road 2; a missing key reads 0 and sends the press to
                // BuyRoad.
                if (road2Locked ==1)
                {
                    ViewComponent.ShowLoading(true);
                    currentScene = 2;
                    SceneManager.LoadScene(2);
                    Mad.Instance.ShowInterstitial(null);
                }
                else
                {
                    BuyRoad();
                }


                break;
            case RoadViewEvent.BuyRoad2:

                BuyRoad();

                break;


        }

        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// 购买擂台
    /// </summary>
    void BuyRoad()
    {

        int price = 20000;
     

        // Coins equal to the price are enough: 20000 coins buys the road and leaves 0, and 25000
        // leaves 5000.
        if (PlayerManager.Instance.player.coins < price)
        {

            ShowTipMessage("NOT Enough Coins");
            return;

        }
        else
        {

            // The unlock is saved to PlayerPrefs, while the coin change is made on the player
            // object.
            PlayerPrefs.SetInt("ROAD2_LOCKED",1);
            PlayerManager.Instance.player.coins -= price;
            UpdateCoin();

            ShowTipMessage("Unlock Success");


            // Refreshes the road-2 buy display now that the flag is set.
            ViewComponent.ShowBuyRoad2();

        }
        



    }



    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);

    }
}


public enum RoadViewEvent
{
    Back,
    Road1,
    Road2,
    BuyRoad2
}
