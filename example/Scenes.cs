// The scenes and resources the Unity editor would hold, built in code: the garage, the race
// (both roads), the car, traffic and level-item prefabs, and blank placeholder sounds and sprites.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Crash emitter prefab, handed to every player car by PlayerCar, so it must be set by
    /// AddResources before any Car prefab is built.
    /// </summary>
    static GameObject sparks;
    /// <summary>
    /// The time-bonus prefab that Race gives to SpawnTime as its AddTime field.
    /// </summary>
    static GameObject addTime;

    static void AddResources()
    {
        // Each name becomes an asset at "Sounds/<name>", the path SoundManager builds from ResDir
        // and the clip name, so PlayAudio("click") finds "Sounds/click".
        foreach (string clip in "click Car_Horn2 ZQ Collsion shache music_muscle dq engine".Split(' '))
        {
            Engine.AddAsset("Sounds/" + clip, new AudioClip(clip, 1f));
        }
        // the crash emitter is named img… so that show lists it while it burns
        sparks = Engine.Prefab("imgSparks", () => Panel("imgSparks", null));
        // A root made by Panel starts inactive, tagged AddTime, with a 2 m trigger box.
        addTime = Engine.Prefab("AddTime", () =>
        {
            GameObject go = Panel("AddTime", null);
            go.tag = "AddTime";
            Box(go, new Vector3(2f, 2f, 2f), true);
            return go;
        });
        // name is declared inside the loop, so each factory keeps its own string and the three
        // prefabs are Car1, Car2 and Car3.
        for (int i = 1; i <= 3; i++)
        {
            string name = "Car" + i;
            Engine.AddPrefab(name, () => PlayerCar(name));
        }
        // Ten traffic prefabs, CarAI0 to CarAI9, all built alike by TrafficCar.
        for (int i = 0; i < 10; i++)
        {
            string name = "CarAI" + i;
            Engine.AddPrefab(name, () => TrafficCar(name));
        }
        Engine.AddPrefab("Level", LevelItem);
    }

    // A view component on an active holder; its ViewObject is the panel, shown or hidden.
    static T View<T>(string panelName, bool shown, string children, Action<T, Transform> setup = null) where T : MonoBehaviour
    {
        // The holder has no parent, so Panel makes it inactive; the view added below wakes only
        // when the holder is activated at the end, after ViewObject and the setup's fields are in
        // place.
        GameObject holder = Panel(typeof(T).Name, null);
        GameObject panel = Panel(panelName, holder.transform, children);
        // The panel sits under the holder, so it only shows once the holder is activated as well.
        panel.SetActive(shown);
        T view = holder.AddComponent<T>();
        // Set by reflection because the field may be non-public.
        SetField(view, "ViewObject", panel);
        if (setup != null)
        {
            setup(view, panel.transform);
        }
        holder.SetActive(true);
        return view;
    }

    static void Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    /// <summary>
    /// Sets built so that Run gives the new scene a second frame for its Starts.
    /// </summary>
    static void Garage()
    {
        built = true;
        // Only the menu starts shown; every other garage view starts hidden.
        View<MenuView>("Menu", true, "btnPlay btnGetFree btnfree btnExit btnMoreApp btnRateUS btnRate btnLeft");
        // A root that stays inactive; CarsView only needs its Transform.
        GameObject carPos = Panel("CarPos", null);
        View<CarsView>("Cars", false, "txtPlayerCoin txtCarCoin txtMaxSpeed txtMaxFuel txtBrake txtAcc imgSpeed imgBrake imgFuel imgAcc imgLock"
            + " btnBack btnPlay btnPreCar btnNextCar btnBuyCar btnUpSpeed btnUpBrake btnUpFuel btnUpAcc btnColor btnSet btnLevel btnShare"
            + " btnRate btnGetFree btnRank btnCar1 btnCar2 txtCarCoin2 btnBuyCar2 btnCar3 txtCarCoin3 btnBuyCar3", (v, p) =>
        {
            SetField(v, "CarPos", carPos.transform);
            // objLock is the view's imgLock child, taken from the built panel.
            SetField(v, "objLock", p.Find("imgLock").gameObject);
        });
        View<RoadView>("Roads", false, "txtPlayerCoin btnRoad1 btnRoad2 txtRoadCoin2 btnBuyRoad2 btnBack imgLoading",
            (v, p) => v.objLoading = p.Find("imgLoading").gameObject);
        // One colour per swatch, in button order: colors[0] is red for btnColor1, and colors[9],
        // (1, 0.5, 0), is for btnColor10.
        Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.white, Color.black,
            Color.gray, new Color(1f, 0.5f, 0f, 1f) };
        View<SetView>("Set", false, "", (v, p) =>
        {
            // These windows have a parent, so Panel leaves them active; they show whenever the Set
            // panel does.
            Panel("imgSet", p, "btnSound txtSound btnMirrors txtMirrors btnClose");
            Transform colorWindow = Panel("imgColor", p, "btnColor1 btnColor2 btnColor3 btnColor4 btnColor5 btnColor6 btnColor7"
                + " btnColor8 btnColor9 btnColor10 btnApplyColor btnClose2").transform;
            // i runs 0 to 9 and paints btnColor(i+1), so the loop bound must match the ten buttons
            // named above.
            for (int i = 0; i < colors.Length; i++)
            {
                Get<Image>(colorWindow, "btnColor" + (i + 1)).color = colors[i];
            }
        });
        // An empty child that the level view is given as LevelParent.
        View<LevelView>("Levels", false, "txtPlayerCoin btnPre btnNext btnPlay btnBack btnRate btnShare",
            (v, p) => SetField(v, "LevelParent", Panel("LevelParent", p).transform));
        View<ShareView>("Share", false, "txtTitle btnLeft btnRight btnYes btnNo btnClose");
        View<TipView>("Tip", false, "txtMessage");
    }

    // Road 1 and road 2: every view first (GamePlay.Start uses their presenters), GamePlay last.
    static void Race()
    {
        built = true;
        // Both sprites are shared: imgReverse starts on reverseOff, and InputSystem gets both so
        // it can swap between them.
        Sprite reverseOff = new Sprite("reverseOff");
        Sprite reverseOn = new Sprite("reverseOn");
        // View returns the holder's component; Find("Game") takes the panel itself, whose children
        // InputSystem needs below.
        Transform game = View<GameView>("Game", true, "txtMisson imgFull btnFull btnHorn btnPause btnRetry btnToggleReversing imgReverse"
            + " btnNextCamLeft btnNextCamRight btnNextCamCenter btnNextCamBack btnNextCamForward"
            + " imgNextCamLeft imgNextCamRight imgNextCamCenter imgNextCamBack imgNextCamForward", (v, p) =>
        {
            Panel("gControll", p, "btnThrottleG btnBrakeG");
            Panel("aControll", p, "btnThrottleA btnBarkeA btnSteerLeft btnSteerRight");
            // The wheel sits inside wControll, which is why InputSystem looks for SteeringWheel
            // under wControll.
            GameObject wheel = Panel("SteeringWheel", Panel("wControll", p, "btnThrottleW btnBrakeW").transform);
            wheel.AddComponent<Image>();
            wheel.AddComponent<SteeringWheel>();
            Get<Image>(p, "imgReverse").sprite = reverseOff;
            // Only imgNextCamLeft stays active, matching camera 0 (CamLeft), the one left on
            // below.
            foreach (string cam in "Right Center Back Forward".Split(' '))
            {
                p.Find("imgNextCam" + cam).gameObject.SetActive(false);
            }
        }).transform.Find("Game");
        View<GameInfoView>("HUD", true, "txtScore txtPassScore txtCurrentSpeed txtCurrentGear");
        View<PauseView>("Pause", false, "btnResume btnShowRestart btnShowQuit btnShowSet btnButton imgButton btnTilt imgTilt btnWheel imgWheel", (v, p) =>
        {
            // The three confirm windows start hidden inside the pause panel.
            Panel("imgRestart", p, "btnYesRestart btnNoRestart").SetActive(false);
            Panel("imgQuit", p, "btnYesQuit btnNoQuit").SetActive(false);
            Panel("imgSet", p, "btnSound txtSound btnMirrors txtMirrors btnCloseSet").SetActive(false);
            SetField(v, "imgButton", Get<Image>(p, "imgButton"));
            SetField(v, "imgTilt", Get<Image>(p, "imgTilt"));
            SetField(v, "imgWheel", Get<Image>(p, "imgWheel"));
            // Two sprites in the order on, then off.
            SetField(v, "sprOnOff", new[] { new Sprite("on"), new Sprite("off") });
        });
        View<OverView>("Over", false, "imgCar txtScore txtCoins txtHightScore btnRank btnLevel", (v, p) =>
        {
            Panel("imgCrashed", p, "btnFree btnCancel").SetActive(false);
            Panel("imgOver", p, "btnRestart btnMenu").SetActive(false);
        });
        View<SuccessView>("Success", false, "txtUseTime txtBestTime btnNext btnRestart btnMenu");
        View<FailView>("Fail", false, "txtUseTime txtBestTime btnRestart btnMenu");
        View<TipView>("Tip", false, "txtMessage");

        // A countdown whose children read 3, 2, 1: for i = 0 the text is 3 - 0 = "3" on txtG1.
        GameObject countdown = Panel("UIGameStart", null, "txtG1 txtG2 txtG3");
        UIGameStart start = countdown.AddComponent<UIGameStart>();
        start.g1 = countdown.transform.GetChild(0).gameObject;
        start.g2 = countdown.transform.GetChild(1).gameObject;
        start.g3 = countdown.transform.GetChild(2).gameObject;
        for (int i = 0; i < 3; i++)
        {
            countdown.transform.GetChild(i).GetComponent<Text>().text = (3 - i).ToString();
        }
        // Activated only after g1 to g3 are set, so the component wakes with its fields filled.
        countdown.SetActive(true);

        // the five cameras in CameraType order; the first is on
        GameObject input = Panel("InputSystem", null, "CamLeft CamRight CamCenter CamBack CamForward");
        InputSystem inputSystem = input.AddComponent<InputSystem>();
        inputSystem.reverseImage = Get<Image>(game, "imgReverse");
        inputSystem.reverseOffSprite = reverseOff;
        inputSystem.reverseOnSprite = reverseOn;
        inputSystem.gControll = game.Find("gControll").gameObject;
        inputSystem.aControll = game.Find("aControll").gameObject;
        inputSystem.wControll = game.Find("wControll").gameObject;
        // Found under wControll, where the wheel was nested above.
        inputSystem.steeringWheel = Get<SteeringWheel>(inputSystem.wControll.transform, "SteeringWheel");
        CameraManager cameras = input.AddComponent<CameraManager>();
        cameras.cameras = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            cameras.cameras[i] = input.transform.GetChild(i).gameObject;
            // Only camera 0 is active at start.
            cameras.cameras[i].SetActive(i == 0);
        }
        input.AddComponent<VehicleHorn>();
        input.SetActive(true);

        // four pieces of 100 m, each with the next-road trigger at its far end and walls at both sides
        GameObject road = Panel("RoadSetting", null);
        RoadSetting roads = road.AddComponent<RoadSetting>();
        // Lane centres in metres; the spawners below take their x from this array, one per lane.
        roads.roadWay = new[] { -6f, -2f, 2f, 6f };
        // Matches the 100 m spacing of the pieces, which stand at z 0, 100, 200 and 300.
        roads.distance = 100f;
        roads.roads = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Panel("RoadPiece" + i, road.transform, "TriggerNextRoad WallLeft WallRight");
            piece.transform.localPosition = new Vector3(0f, 0f, 100f * i);
            GameObject trigger = piece.transform.GetChild(0).gameObject;
            // At the piece's far end: piece i has its trigger at world z 100(i+1).
            trigger.transform.localPosition = new Vector3(0f, 0f, 100f);
            // 20 m wide, x -10 to 10, so it spans the four lanes and the walls at x ±9.
            Box(trigger, new Vector3(20f, 4f, 2f), true);
            trigger.AddComponent<TriggerNextRoad>();
            for (int side = 0; side < 2; side++)
            {
                GameObject wall = piece.transform.GetChild(1 + side).gameObject;
                wall.tag = "Wall";
                // Centred at z 50 with 100 m depth, each wall covers its whole piece; the box is
                // solid, not a trigger.
                wall.transform.localPosition = new Vector3(side == 0 ? -9f : 9f, 0f, 50f);
                Box(wall, new Vector3(2f, 2f, 100f), false);
            }
            roads.roads[i] = piece;
        }
        road.SetActive(true);

        // spawners, one a lane, 200 m ahead of the car (SpawnParent keeps them there)
        GameObject spawn = Panel("SpawnParent", null, "SpawnCar0 SpawnCar1 SpawnCar2 SpawnCar3 SpawnTime");
        // 200 m ahead of the road start, at two road pieces' length.
        spawn.transform.position = new Vector3(0f, 0f, 200f);
        SpawnParent spawnParent = spawn.AddComponent<SpawnParent>();
        spawnParent.spawnCars = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject spawner = spawn.transform.GetChild(i).gameObject;
            // Spawner i stands in lane i: SpawnCar0 at x -6, SpawnCar3 at x 6.
            spawner.transform.localPosition = new Vector3(roads.roadWay[i], 0f, 0f);
            Box(spawner, new Vector3(3f, 2f, 10f), true);
            spawner.AddComponent<SpawnCar>();
            spawnParent.spawnCars[i] = spawner;
        }
        // Child 4 is SpawnTime, which gets the time-bonus prefab.
        SetField(spawn.transform.GetChild(4).gameObject.AddComponent<SpawnTime>(), "AddTime", addTime);
        spawn.SetActive(true);

        GameObject play = Panel("GamePlay", null);
        GamePlay gamePlay = play.AddComponent<GamePlay>();
        gamePlay.spawnParent = spawnParent;
        // Indexed like CarManager's cars list: GameMgr.CarCollision picks the sprite by
        // cars.IndexOf(currentCar).
        gamePlay.sprites = new[] { new Sprite("Car1"), new Sprite("Car2"), new Sprite("Car3") };
        play.SetActive(true);
    }

    static GameObject PlayerCar(string name)
    {
        GameObject car = Panel(name, null, "Body cameraObj backCamera steeringWheel speedPointer gearPointer objSnow TriggerScore TriggerHideCar");
        Transform t = car.transform;
        // The Player tag makes show list the car, and Colour reads its LineCarControl.
        car.tag = "Player";
        Box(car, new Vector3(1.8f, 1.5f, 4.5f), false);
        GameObject score = t.Find("TriggerScore").gameObject;
        // A 20 m wide trigger around the car's centre, for passing traffic.
        Box(score, new Vector3(20f, 4f, 8f), true);
        score.AddComponent<AudioSource>().clip = new AudioClip("score", 1f);
        score.AddComponent<TriggerScore>();
        GameObject hide = t.Find("TriggerHideCar").gameObject;
        // 30 m behind the car, 30 m wide.
        hide.transform.localPosition = new Vector3(0f, 0f, -30f);
        Box(hide, new Vector3(30f, 4f, 4f), true);
        hide.AddComponent<TriggerHideCar>();

        LineCarControl control = car.AddComponent<LineCarControl>();
        control.Body = t.Find("Body");
        control.cameraObj = t.Find("cameraObj").gameObject;
        control.backCamera = t.Find("backCamera").gameObject;
        SetField(control, "steeringWheel", t.Find("steeringWheel"));
        control.speedPointer = t.Find("speedPointer");
        control.gearPointer = t.Find("gearPointer");
        control.objSnow = t.Find("objSnow").gameObject;
        control.crashEmitterPrefab = sparks;
        // The body colour lives here: GameMgr.InitPlayer sets _DiffuseColor and show's Colour
        // reads it back.
        control.bodyMaterial = new Material();
        // bodyRotationY stays small: the car takes Acos/Asin of 6.28 * bodyRotationY * steer / 360
        control.bodyRotationY = 10f;
        control.bodyRotationX = 2f;
        control.bodyRotationZ = 3f;
        control.bodyRotationSpeed = 5f;
        control.pitch = 1f;
        control.cameraZ = 0.2f;
        LineCarAudio carAudio = car.AddComponent<LineCarAudio>();
        carAudio.source = car.AddComponent<AudioSource>();
        // The clip registered by AddResources under Sounds/engine.
        carAudio.m_AudioClip = Resources.Load<AudioClip>("Sounds/engine");
        return car;
    }

    static GameObject TrafficCar(string name)
    {
        GameObject car = Panel(name, null, "lightRed lightYellow");
        car.tag = "AI";
        // Both light children start hidden.
        car.transform.GetChild(0).gameObject.SetActive(false);
        car.transform.GetChild(1).gameObject.SetActive(false);
        Box(car, new Vector3(1.8f, 1.5f, 4.5f), false);
        // Traffic gets a Rigidbody; the player car only a solid box.
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarAI>();
        return car;
    }

    /// <summary>
    /// UILevel's fields may be private, so each is set by reflection to the matching child.
    /// </summary>
    static GameObject LevelItem()
    {
        GameObject item = Panel("Level", null, "btnBg txtLevel txtName imgStar1 imgStar2 imgStar3 imgLock");
        Transform t = item.transform;
        UILevel level = item.AddComponent<UILevel>();
        SetField(level, "btnBg", Get<Button>(t, "btnBg"));
        SetField(level, "imgLock", Get<Image>(t, "imgLock"));
        SetField(level, "imgStars", new[] { Get<Image>(t, "imgStar1"), Get<Image>(t, "imgStar2"), Get<Image>(t, "imgStar3") });
        SetField(level, "txtLevel", Get<Text>(t, "txtLevel"));
        SetField(level, "txtName", Get<Text>(t, "txtName"));
        return item;
    }
}
