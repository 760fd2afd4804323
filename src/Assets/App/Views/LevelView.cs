/*
 * Level-select panel. InitLevel builds one UILevel tile per Level from the Resources prefab
 * "Level", keys each tile by its list position and parents it under LevelParent. Tile clicks and
 * the named buttons go out through OnSendMessage as LevelViewEvent names, and the level index
 * rides along as the payload. HidePanel clears the tiles after the base hide, so reopening needs
 * another InitLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelView : ViewMono<LevelViewPresenter>
{
    [SerializeField] private Transform LevelParent;

    private readonly Dictionary<int, UILevel> AllUILevel = new Dictionary<int, UILevel>();

    public void UpdatePlayerCoin(int coin)
    {
        UpdateText("txtPlayerCoin", coin);
    }

    public void InitLevel(List<Level> list)
    {
        // Clearing first keeps the list-position keys unique, since Add throws on a repeated key.
        ClearLevel();
        var prefab = Resources.Load<GameObject>("Level");
        for (var i = 0; i < list.Count; i++)
        {
            var go = Instantiate(prefab);
            var ui = go.GetComponent<UILevel>();
            ui.UpdateInfo(list[i]);
            ui.OnClickLevel = OnClickLevel;
            AllUILevel.Add(i, ui);
            go.transform.SetParent(LevelParent, false);
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();
        ClearLevel();
    }

    public void ClearLevel()
    {
        foreach (var item in AllUILevel)
        {
            // Dropping the callback before destroying stops a click in the same frame from
            // reaching this view.
            item.Value.OnClickLevel = null;
            DestroyObject(item.Value.gameObject);
        }
        AllUILevel.Clear();
    }

    void OnClickLevel(int level)
    {
        if(OnSendMessage != null)
        {
            OnSendMessage(LevelViewEvent.Level.ToString(), level);
        }
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnPre":
                // OnSendMessage is non-null here, because the base returns true when it is null.
                OnSendMessage(LevelViewEvent.Pre.ToString());
                break;
            case "btnNext":
                OnSendMessage(LevelViewEvent.Next.ToString());
                break;
            case "btnBack":
                OnSendMessage(LevelViewEvent.Back.ToString());
                break;
            case "btnPlay":
                OnSendMessage(LevelViewEvent.Play.ToString());
                break;
            case "btnRate":
                OnSendMessage(LevelViewEvent.Rate.ToString());
                break;
            case "btnShare":
                OnSendMessage(LevelViewEvent.Share.ToString());
                break;
        }
        return true;
    }
}
