/*
 * Passes score, current speed and gear to the game info view's properties unchanged, with no
 * formatting or checks in this presenter.
 */
using DG.Tweening;
using UnityEngine;

public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{
    public void UpdateScore(int score)
    {
        ViewComponent.Score = score;
    }

    public void UpdateCurrentSpeed(float speed)
    {
        ViewComponent.CurrentSpeed = speed;
    }

    public void UpdateGear(int gear)
    {
        ViewComponent.Gear = gear;
    }
}
