/*
 * Garage presenter. When its panel opens it sets the CARSSELECT state, shows the current car model
 * and coin count, and starts music. It then maps each CarsView event name to navigation, car
 * browsing, purchases or stat upgrades. Purchases and upgrades spend coins from PlayerManager's
 * player and change the selected car in CarManager, and the car info, coin label and upgrade
 * buttons are then redrawn from that shared state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// Set in ShowCar to the LineCarControl on the car model the view is currently displaying.
    /// </summary>
    public LineCarControl lineCarControl;

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        ShowCurrCar();
        UpdateCoin();

        // Music starts only when nothing is playing, so reopening the garage does not restart a
        // track that is already running.
        if (!SoundManager.Instance.musicAudioSource.isPlaying)
        {
            SoundManager.Instance.PlayBGM("music_muscle");
        }
    }

    protected override void Execute(string eventName, object o)
    {
        base.Execute(eventName, o);
        // Enum.Parse throws if eventName matches no CarsViewEvent member, so view buttons must
        // send exact member names.
        CarsViewEvent carEvent = (CarsViewEvent) System.Enum.Parse(typeof(CarsViewEvent), eventName);
        switch (carEvent)
        {
            case CarsViewEvent.Back:
                HidePanel();
                MenuViewPresenter.Instance.ShowPanel();
                break;
            case CarsViewEvent.Play:
                // Play loads by build index 1, so the scene order in the build settings decides
                // what starts.
                SceneManager.LoadScene(1);
                break;
            case CarsViewEvent.PreCar:
                ShowPreCar();
                break;
            case CarsViewEvent.NextCar:
                ShowNextCar();
                break;
            case CarsViewEvent.BuyCar:
                BuyCar();
                break;
            // Rate, FreeCoins and Rank do nothing, but still reach the click sound after the
            // switch.
            case CarsViewEvent.Rate:
                break;
            case CarsViewEvent.Share:
                ShareViewPresenter.Instance.ShowPanelAndMore();
                break;
            case CarsViewEvent.FreeCoins:
                break;
            case CarsViewEvent.Rank:
                break;
            case CarsViewEvent.Level:
                HidePanel();
                LevelViewPresenter.Instance.ShowPanel();
                break;
            case CarsViewEvent.Set:
                SetViewPresenter.Instance.ShowSetting();
                break;
            case CarsViewEvent.Color:
                SetViewPresenter.Instance.ShowColor();
                break;
            case CarsViewEvent.UpSpeed:
                UpSpeed();
                break;
            case CarsViewEvent.UpBrake:
                UpBrake();
                break;
            case CarsViewEvent.UpFuel:
                UpFuel();
                break;
            case CarsViewEvent.UpAcc:
                UpAcc();
                break;
            // Car1 only navigates when the car is unlocked and has no purchase branch, unlike Car2
            // and Car3, which try to buy a locked car. In every case currentCar stays switched to
            // the chosen car even if that car remains locked.
            case CarsViewEvent.Car1:
                CarManager.Instance.currentCar = CarManager.Instance.cars[0];
                if (!CarManager.Instance.currentCar.Locked)
                {
                    HidePanel();
                    RoadViewPresenter.Instance.ShowPanel();
                }

                break;
            case CarsViewEvent.Car2:
                CarManager.Instance.currentCar = CarManager.Instance.cars[1];
                if (!CarManager.Instance.currentCar.Locked)
                {
                    HidePanel();
                    RoadViewPresenter.Instance.ShowPanel();
                }
                else
                {
                    BuyCar();
                }

                break;
            case CarsViewEvent.Car3:
                CarManager.Instance.currentCar = CarManager.Instance.cars[2];
                if (!CarManager.Instance.currentCar.Locked)
                {
                    HidePanel();
                    RoadViewPresenter.Instance.ShowPanel();
                }
                else
                {
                    BuyCar();
                }

                break;
            // BuyCar2 and BuyCar3 only attempt a purchase and never navigate. If the car is
            // already unlocked, the only effect is making it current.
            case CarsViewEvent.BuyCar2:
                CarManager.Instance.currentCar = CarManager.Instance.cars[1];
                if (CarManager.Instance.currentCar.Locked)
                {
                    BuyCar();
                }

                break;
            case CarsViewEvent.BuyCar3:
                CarManager.Instance.currentCar = CarManager.Instance.cars[2];
                if (CarManager.Instance.currentCar.Locked)
                {
                    BuyCar();
                }

                break;
            default:
                break;
        }

        // Runs after every event that parsed, including the ones that do nothing.
        SoundManager.Instance.PlayAudio("click");
        
    }

    /// <summary>
    /// Redraws the main car and, separately, the panels for cars[1] and cars[2], so CarManager.cars
    /// needs at least three entries.
    /// </summary>
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.name, CarManager.Instance.currentCar);
        ViewComponent.UpdateCar2Info(CarManager.Instance.cars[1]);
        ViewComponent.UpdateCar3Info(CarManager.Instance.cars[2]);
    }

    /// <summary>
    /// C# evaluates arguments left to right, so GetNextCar().name is evaluated before currentCar is
    /// read, and ShowCar receives currentCar as it is after GetNextCar returns. currentColor is
    /// then set to that car's color.
    /// </summary>
    private void ShowNextCar()
    {
        ShowCar(CarManager.Instance.GetNextCar().name, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    private void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().name, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }


    /// <summary>
    /// The view must build the model before CurrCarObj is read. The model's LineCarControl body
    /// material gets the car's color on "_DiffuseColor", and then the stat display and upgrade
    /// buttons are refreshed.
    /// </summary>
    private void ShowCar(string carName, Car carInfo)
    {
        ViewComponent.ShowCar(carName);
        lineCarControl = ViewComponent.CurrCarObj.GetComponent<LineCarControl>();
        lineCarControl.bodyMaterial.SetColor("_DiffuseColor", carInfo.color);
        ViewComponent.UpdateInfo(carInfo);
        UpdateBtnUpgrade();
    }

    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);
    }

    private void UpdateCurrLock()
    {
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
    }


    /// <summary>
    /// Coins equal to the price are enough: with 3000 coins and a 3000 price the check passes and
    /// the balance becomes 0, while with 2999 only the tip is shown and nothing changes.
    /// ShowCurrCar then redraws the main car and the cars[1] and cars[2] panels.
    /// </summary>
    private void BuyCar()
    {
        if (PlayerManager.Instance.player.coins < CarManager.Instance.currentCar.price)
        {
            ShowTipMessage("NOT Enough Coins");
            return;
        }

        CarManager.Instance.currentCar.Locked = false;
        PlayerManager.Instance.player.coins -= CarManager.Instance.currentCar.price;
        UpdateCoin();
        ShowCurrCar();
        ShowTipMessage("Unlock Success");
    }


    /// <summary>
    /// Level 3 is the cap, and each step costs 1000 coins through PlayerManager.GetCoins; a false
    /// result shows the not-enough tip. On success, going from level 2 to 3 disables the button
    /// through UpdateUpSpeed(false), while lower levels leave it enabled. UpBrake, UpFuel and UpAcc
    /// repeat this pattern for their own level and button.
    /// </summary>
    public void UpSpeed()
    {
        if (CarManager.Instance.currentCar.SpeedLevel == 3)
        {
            ShowTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(1000))
        {
            CarManager.Instance.currentCar.SpeedLevel += 1;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);
            ShowTipMessage("Upgrade Success");

            if (CarManager.Instance.currentCar.SpeedLevel == 3)
            {
                ViewComponent.UpdateUpSpeed(false);
            }
            else
            {
                ViewComponent.UpdateUpSpeed();
            }
        }
        else
        {
            ShowTipMessage("NOT Enough Coins");
        }
    }

    public void UpBrake()
    {
        if (CarManager.Instance.currentCar.BrakeLevel == 3)
        {
            ShowTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(1000))
        {
            CarManager.Instance.currentCar.BrakeLevel += 1;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);
            ShowTipMessage("Upgrade Success");

            if (CarManager.Instance.currentCar.BrakeLevel == 3)
            {
                ViewComponent.UpdateUpBrake(false);
            }
            else
            {
                ViewComponent.UpdateUpBrake();
            }
        }
        else
        {
            ShowTipMessage("NOT Enough Coins");
        }
    }

    public void UpFuel()
    {
        if (CarManager.Instance.currentCar.FuelLevel == 3)
        {
            ShowTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(1000))
        {
            CarManager.Instance.currentCar.FuelLevel += 1;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);
            ShowTipMessage("Upgrade Success");

            if (CarManager.Instance.currentCar.FuelLevel == 3)
            {
                ViewComponent.UpdateUpFuel(false);
            }
            else
            {
                ViewComponent.UpdateUpFuel();
            }
        }
        else
        {
            ShowTipMessage("NOT Enough Coins");
        }
    }

    public void UpAcc()
    {
        if (CarManager.Instance.currentCar.AccLevel == 3)
        {
            ShowTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(1000))
        {
            CarManager.Instance.currentCar.AccLevel += 1;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.coins);
            ShowTipMessage("Upgrade Success");

            if (CarManager.Instance.currentCar.AccLevel == 3)
            {
                ViewComponent.UpdateUpAcc(false);
            }
            else
            {
                ViewComponent.UpdateUpAcc();
            }
        }
        else
        {
            ShowTipMessage("NOT Enough Coins");
        }
    }


    /// <summary>
    /// Enables each of the four upgrade buttons unless that stat is at the cap of 3, so after a car
    /// switch the buttons match the newly shown car.
    /// </summary>
    private void UpdateBtnUpgrade()
    {
        if (CarManager.Instance.currentCar.AccLevel == 3)
        {
            ViewComponent.UpdateUpAcc(false);
        }
        else
        {
            ViewComponent.UpdateUpAcc();
        }

        if (CarManager.Instance.currentCar.FuelLevel == 3)
        {
            ViewComponent.UpdateUpFuel(false);
        }
        else
        {
            ViewComponent.UpdateUpFuel();
        }

        if (CarManager.Instance.currentCar.BrakeLevel == 3)
        {
            ViewComponent.UpdateUpBrake(false);
        }
        else
        {
            ViewComponent.UpdateUpBrake();
        }

        if (CarManager.Instance.currentCar.SpeedLevel == 3)
        {
            ViewComponent.UpdateUpSpeed(false);
        }
        else
        {
            ViewComponent.UpdateUpSpeed();
        }
    }
    
}
