/*
 * Runs the level-select screen. It pages through level lists supplied by LevelManager and shows
 * the player's coins. It starts play by loading scene build index 1 once a level is accepted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelViewPresenter : ViewPresenterMono<LevelViewPresenter,LevelView>
{
   

  

    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        LevelViewEvent eventID = (LevelViewEvent)Enum.Parse(typeof(LevelViewEvent), eventName);
        switch (eventID)
        {
            case LevelViewEvent.Back:

                HidePanel();
                // Back returns to the car screen by hiding this panel and showing that presenter's
                // panel.
                SingleMono<CarsViewPresenter>.Instance.ShowPanel();

                break;
            case LevelViewEvent.Pre:

                ShowPreLevelPage();

                break;
            case LevelViewEvent.Next:
                ShowNextLevelPage();
                break;
            case LevelViewEvent.Play:

                PlayGame();
                break;
            case LevelViewEvent.Level:

                // The payload is the chosen level number as text; int.Parse throws on anything
                // else.
                int level =  int.Parse(o.ToString());
                PlayGame(level);
                break;
            case LevelViewEvent.Rate:

                break;
            case LevelViewEvent.Share:
                ShareViewPresenter.Instance.ShowPanelAndMore();
                break;

        }

        // Runs after the switch, so it plays for every event, including the empty Rate case.
        SoundManager.Instance.PlayAudio("click");
    }



    /// <summary>
    /// 切换场景
    /// </summary>
    public void PlayGame(int lev = 0)
    {

        // The scene loads only when SetLevel returns true; the Play button passes the default 0.
        if (LevelManager.Instance.SetLevel(lev))
        {
            SceneManager.LoadScene(1);
        }
        

    }

    /// <summary>
    /// 显示缺省的关数页
    /// </summary>
    public void ShowDefLevelPage()
    {
        List<Level> list = LevelManager.Instance.PageLevels();
        // A null or empty page leaves the levels already on screen untouched.
        if (list == null || list.Count <=0)
        {
            return;
        }

        ShowLevel(list);

    }

    /// <summary>
    /// 显示前一页
    /// </summary>
    public void ShowPreLevelPage()
    {
        List<Level> list = LevelManager.Instance.PrePageLevels();
        if (list == null || list.Count <= 0)
        {
            return;
        }

        ShowLevel(list);

    }

    void ShowLevel(List<Level> list)
    {
        ViewComponent.InitLevel(list);
    }

    /// <summary>
    /// 显示后一页
    /// </summary>
    public void ShowNextLevelPage()
    {
        List<Level> list = LevelManager.Instance.NextPageLevels();
        if (list == null || list.Count <= 0)
        {
            return;
        }

        ShowLevel(list);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Sets the LEVEL state before filling the default page and the coin count.
        GameMgr.Instance.GameState = GameState.LEVEL;

        ShowDefLevelPage();

        UpdateCoin();

    }



    void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);

    }
}

public enum LevelViewEvent
{
    Back,
    Play,
    Rate,
    Pre,
    Next,
    Level,
    Share,
}
