/*
 * Garage panel. It shows one car model spawned at CarPos, that car's stats as text and fill bars,
 * and the purchase state of two further cars. It also holds upgrade buttons whose interactability
 * the caller sets. Every named button click becomes a CarsViewEvent name sent through
 * OnSendMessage with no payload. ShowPanel activates the CarPos holder, while HidePanel destroys
 * the spawned car and deactivates the holder before the base hide, so ShowCar must run again after
 * reopening.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CarsView : ViewMono<CarsViewPresenter>
{
    [SerializeField] private Transform CarPos = null;

    [HideInInspector] public GameObject CurrCarObj = null;

    [SerializeField] private GameObject objLock = null;

    [SerializeField] private Dropdown selController;


    /// <summary>
    /// True shows the lock overlay and disables the color and play buttons; false reverses both.
    /// </summary>
    public bool Lock
    {
        set
        {
            objLock.SetActive(value);
            SetButtonInteractable("btnColor",!value);
            SetButtonInteractable("btnPlay", !value);
        }
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        // OnSendMessage is non-null past the base check, which returns true when it is null. Names
        // with no case still report as handled.
        switch (btn.name)
        {
            case "btnBack":
                OnSendMessage(CarsViewEvent.Back.ToString());
                break;
            case "btnPlay":
                OnSendMessage(CarsViewEvent.Play.ToString());
                break;
            case "btnNextCar":
                OnSendMessage(CarsViewEvent.NextCar.ToString());
                break;
            case "btnPreCar":
                OnSendMessage(CarsViewEvent.PreCar.ToString());
                break;
            case "btnBuyCar":
                OnSendMessage(CarsViewEvent.BuyCar.ToString());
                break;

            case "btnRate":
                OnSendMessage(CarsViewEvent.Rate.ToString());
                break;
            case "btnShare":
                OnSendMessage(CarsViewEvent.Share.ToString());
                break;
            case "btnGetFree":
                OnSendMessage(CarsViewEvent.FreeCoins.ToString());
                break;
            case "btnRank":
                OnSendMessage(CarsViewEvent.Rank.ToString());
                break;
            case "btnUpSpeed":
                OnSendMessage(CarsViewEvent.UpSpeed.ToString());
                break;
            case "btnUpBrake":
                OnSendMessage(CarsViewEvent.UpBrake.ToString());
                break;
            case "btnUpFuel":
                OnSendMessage(CarsViewEvent.UpFuel.ToString());
                break;
            case "btnUpAcc":
                OnSendMessage(CarsViewEvent.UpAcc.ToString());
                break;
            case "btnLevel":
                OnSendMessage(CarsViewEvent.Level.ToString());
                break;
            case "btnSet":
                OnSendMessage(CarsViewEvent.Set.ToString());
                break;
            case "btnColor":
                OnSendMessage(CarsViewEvent.Color.ToString());
                break;
            case "btnCar1":
                OnSendMessage(CarsViewEvent.Car1.ToString());
                break;
            case "btnCar2":
                OnSendMessage(CarsViewEvent.Car2.ToString());
                break;
            case "btnBuyCar2":
                OnSendMessage(CarsViewEvent.BuyCar2.ToString());
                break;
            case "btnCar3":
                OnSendMessage(CarsViewEvent.Car3.ToString());
                break;
            case "btnBuyCar3":
                OnSendMessage(CarsViewEvent.BuyCar3.ToString());
                break;
        }
        return true;
    }

    public void UpdatePlayerCoin(int coin)
    {
        UpdateText("txtPlayerCoin", coin);
    }

    public void ShowCar(string carName)
    {
        // ShowCar replaces the current car rather than stacking another beside it.
        DestroyCar();
        // The prefab is looked up by name through ResManager, placed at CarPos's pose, then
        // parented with its world position kept.
        CurrCarObj = (GameObject)Instantiate(ResManager.Instance.LoadPrefab(carName), CarPos.position, CarPos.rotation);
        CurrCarObj.transform.SetParent(CarPos);
    }

    /// <summary>
    /// ActiveDown and DisActiveDown only toggle CarPos's GameObject when its own active flag
    /// differs from the target.
    /// </summary>
    public void ActiveDown()
    {
        if (!CarPos.gameObject.activeSelf)
            CarPos.gameObject.SetActive(true);
    }

    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf)
            CarPos.gameObject.SetActive(false);
    }

    public void UpdateInfo(Car car)
    {
        UpdateText("txtCarCoin", car.price);
        UpdateText("txtMaxSpeed", car.MaxSpeed);
        UpdateText("txtMaxFuel", car.Fuel);
        UpdateText("txtBrake", car.Brake);
        UpdateText("txtAcc", car.Acc);
        // Bars are normalised against fixed maxima: speed 200, brake 20, fuel and acceleration 10.
        // For example, MaxSpeed 150 fills 0.75, and larger values are clamped to 1 by Image.
        ImgDict["imgSpeed"].fillAmount = car.MaxSpeed/ 200.0f;
        ImgDict["imgBrake"].fillAmount = car.Brake / 20.0f;
        ImgDict["imgFuel"].fillAmount = car.Fuel/ 10.0f;
        ImgDict["imgAcc"].fillAmount = car.Acc/10.0f;
        Lock = car.Locked;
    }
    public void UpdateCar2Info(Car car)
    {
        UpdateText("txtCarCoin2", car.price);
        // The buy button stays visible only while that car is still locked.
        SetButtonActive("btnBuyCar2", car.Locked);
    }
    public void UpdateCar3Info(Car car)
    {
        UpdateText("txtCarCoin3", car.price);
        SetButtonActive("btnBuyCar3", car.Locked);
    }

    public void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ActiveDown();
    }

    public override void HidePanel()
    {
        // Mirrors ShowPanel in reverse: the car teardown runs first, then the base hide.
        DestroyCar();
        DisActiveDown();
        base.HidePanel();
    }

    /// <summary>
    /// b defaults to true, so a bare call re-enables the speed upgrade button; the three methods
    /// below follow the same pattern.
    /// </summary>
    public void UpdateUpSpeed(bool b = true)
    {
        this.GetButton("btnUpSpeed").interactable = b;
    }
    public void UpdateUpFuel(bool b = true)
    {
        this.GetButton("btnUpFuel").interactable = b;
    }
    public void UpdateUpAcc(bool b = true)
    {
        this.GetButton("btnUpAcc").interactable = b;
    }
    public void UpdateUpBrake(bool b = true)
    {
        this.GetButton("btnUpBrake").interactable = b;
    }
}
