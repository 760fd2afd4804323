/*
 * Road-selection panel: turns clicks on named buttons into RoadViewEvent messages and toggles a
 * loading indicator. It also shows the second road's price, its buy button and the player's coins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoadView : ViewMono<RoadViewPresenter>
{
    public GameObject objLoading;

    protected override void InitPanel()
    {
        base.InitPanel();
        // Runs after the lookup tables are filled, so the loading indicator starts hidden.
        ShowLoading(false);
    }

    protected override bool HandButton(GameObject btn)
    {
        // The base returns true when nobody listens on OnSendMessage, and the click is then
        // dropped.
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case "btnRoad1":
                OnSendMessage(RoadViewEvent.Road1.ToString());
                break;
            case "btnRoad2":
                OnSendMessage(RoadViewEvent.Road2.ToString());
                break;
            case "btnBuyRoad2":
                OnSendMessage(RoadViewEvent.BuyRoad2.ToString());
                break;
            case "btnBack":
                OnSendMessage(RoadViewEvent.Back.ToString());
                break;
        }

        return true;
    }

    public void ShowLoading(bool show)
    {
        objLoading.SetActive(show);
    }

    public void ShowBuyRoad2()
    {
        UpdateText("txtRoadCoin2", 20000);
        int road2Locked = PlayerPrefs.GetInt("ROAD2_LOCKED", 0);
        // The buy button shows only while the stored value is 0, which is also what GetInt returns
        // when the key was never saved.
        SetButtonActive("btnBuyRoad2", road2Locked == 0);
    }

    public void UpdatePlayerCoin(int coin)
    {
        UpdateText("txtPlayerCoin", coin);
    }
}
