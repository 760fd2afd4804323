/*
 * Holds the state of one race run. InitPlayer resets score and coins and copies the current car's
 * speed, acceleration, brake, fuel and colour onto lineCarControl, which must be set before it or
 * GameUpdate, CarFull and SetUseMirrors are called. GameUpdate pushes speed, gear and fuel to the
 * HUD and game presenters. CarCollision ends the run once, pays coins and records the high score,
 * then swaps the game panel for the over panel. StartGame and Retry reload the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMgr : Single<GameMgr>
{
    public GameState GameState;

    public string garageName = "Garage";

    public LineCarControl lineCarControl;

    public bool over;

    public bool useFull;

    public int score;

    public int coins;

    public float currentSpeed;

    public float startPlayTime;

    public GameObject triggerHideCar;

    public GameObject triggerScoreCar;

    // the run's coins already given to the player
    int paidCoins;

    public void InitPlayer()
    {
        score = 0;
        coins = 0;
        paidCoins = 0;
        useFull = false;
        startPlayTime = Time.time;
        Car car = CarManager.Instance.currentCar;
        lineCarControl.MaxSpeed = car.MaxSpeed;
        lineCarControl.Acc = car.Acc;
        lineCarControl.Brake = car.Brake;
        lineCarControl.Fuel = car.Fuel;
        lineCarControl.bodyMaterial.SetColor("_DiffuseColor", car.color);
        // Reapplies the saved mirror setting to this car's back camera.
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
        UpdateScore();
    }

    public void GameUpdate()
    {
        currentSpeed = lineCarControl.CurrentSpeed;
        SingleMono<GameInfoViewPresenter>.Instance.UpdateCurrentSpeed(currentSpeed);
        SingleMono<GameInfoViewPresenter>.Instance.UpdateGear(lineCarControl.m_GearNum);
        SingleMono<GameViewPresenter>.Instance.UpdateFull(lineCarControl.Fuel);
    }

    public void CarFull(bool flag)
    {
        // Needs fuel above zero: with Fuel 0, a true flag still gives false and the sound stops.
        lineCarControl.useFull = flag && lineCarControl.Fuel > 0f;
        if (lineCarControl.useFull)
        {
            lineCarControl.fullAudioSource.Play();
        }
        else
        {
            lineCarControl.fullAudioSource.Stop();
        }
    }

    public void UpdateScore()
    {
        SingleMono<GameInfoViewPresenter>.Instance.UpdateScore(score);
    }

    public void CarCollision()
    {
        // a second hit while the run is already over changes nothing
        if (GameState == GameState.OVER)
        {
            return;
        }
        GameState = GameState.OVER;
        Player player = PlayerManager.Instance.player;
        // Pays only coins not yet paid: with coins 30 and paidCoins 0 it adds 30 and paidCoins
        // becomes 30, so a later payout in the same run adds only what exceeds 30.
        PlayerManager.Instance.AddCoins(coins - paidCoins);
        paidCoins = coins;
        if (score > player.highScore)
        {
            player.highScore = score;
        }
        SingleMono<GameViewPresenter>.Instance.HidePanel();
        SingleMono<OverViewPresenter>.Instance.ShowPanel();
        // The sprite index follows the cars list order, as GamePlay.sprites is built.
        SingleMono<OverViewPresenter>.Instance.UpdateOverInfo(GamePlay.Instance.sprites[CarManager.Instance.cars.IndexOf(CarManager.Instance.currentCar)], score, coins, player.highScore);
    }

    public void ContinueGame()
    {
        over = false;
        SingleMono<OverViewPresenter>.Instance.HidePanel();
        SingleMono<GameViewPresenter>.Instance.ShowPanel();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Retry()
    {
        StartGame();
    }
}
