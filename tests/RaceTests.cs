// One test a race job of shared/JOBS.md (R1-R15), played through the host.
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests start with Play.Race, and many call Play.NoTraffic so that only the cars placed by
/// Play.Ai are on the road.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// Read through GameMgr on every access, so after a restart or retry it is the current car.
    /// </summary>
    static LineCarControl Car => Play.Car;

    [Fact]
    public void R1_TheRaceStartsWithTheCarAndTheCountdown()
    {
        Play.Start();
        // 1000 coins pay for exactly one speed upgrade; the green is set on the car data without
        // the paint panel and must reach the race body.
        PlayerManager.Instance.player.coins = 1000;
        CarManager.Instance.cars[0].color = Color.green;
        Play.Run("click btnPlay", "click btnUpSpeed", "click btnCar1");
        string said = Play.Run("click btnRoad1", "show");
        Assert.Contains("ad: banner", said);
        Assert.Contains("text txtMisson = MISSION 1", said);
        Assert.Contains("text txtScore = 0", said);
        // Nitro starts half full, and 140 plus one speed level of 5 gives 145.
        Assert.Contains("image imgFull fill=0.5", said);
        Assert.Contains("text txtG1", said);
        Assert.Equal(145f, Car.MaxSpeed);
        Assert.Equal(Color.green, Car.bodyMaterial.GetColor("_DiffuseColor"));
        // The countdown goes from txtG1 to txtG3 in 2 s, and its screen is gone one second later.
        Assert.Contains("text txtG3", Play.Run("wait 2", "show"));
        Play.Run("wait 1");
        Assert.False(Play.Find("UIGameStart"));
        Assert.Contains("ad: banner hidden", Play.Run("click btnPause", "click btnShowQuit", "click btnYesQuit"));
    }

    [Fact]
    public void R2_ThrottleAndBrakeSetTheSpeedAndGear()
    {
        Play.Race();
        Play.NoTraffic();
        // Four seconds of the on-screen throttle reach top speed, 140, in fifth gear.
        Play.Run("down btnThrottleG", "wait 4");
        Assert.Equal("140", Play.Text("txtCurrentSpeed"));
        Assert.Equal("5", Play.Text("txtCurrentGear"));
        // Braking 5 s stops at 28 in second gear, the floor later tests start from.
        Play.Run("up btnThrottleG", "down btnBrakeG", "wait 5");
        Assert.Equal("28", Play.Text("txtCurrentSpeed"));
        Assert.Equal("2", Play.Text("txtCurrentGear"));
        Play.Run("up btnBrakeG", "key W down", "wait 1", "key W up");
        Assert.True(Car.CurrentSpeed > 60f);
        Play.Run("key S down", "wait 4");
        // S brakes back to the same 28, compared to one decimal place.
        Assert.Equal(28f, Car.CurrentSpeed, 1);
    }

    [Fact]
    public void R3_EachControlTypeSteers()
    {
        Play.Race();
        Play.NoTraffic();
        // Tilt steers under the control type a new game starts with: tilting -0.5 for half a
        // second moves the car more than 0.3 left.
        Play.Run("tilt -0.5", "wait 0.5", "tilt 0");
        float x = Car.transform.position.x;
        Assert.True(x < -0.3f);
        // Each control type is chosen from the pause menu; dragging the wheel by 200 steers right.
        Play.Run("click btnPause", "click btnWheel", "click btnResume", "drag SteeringWheel 200", "wait 0.5", "up SteeringWheel");
        Assert.True(Car.transform.position.x > x + 0.3f);
        x = Car.transform.position.x;
        Play.Run("click btnPause", "click btnButton", "click btnResume", "down btnSteerLeft", "wait 0.5", "up btnSteerLeft");
        Assert.True(Car.transform.position.x < x - 0.3f);
        x = Car.transform.position.x;
        // In button control the D key also steers right; RuleTests shows it does nothing under
        // tilt.
        Play.Run("key D down", "wait 0.5", "key D up");
        Assert.True(Car.transform.position.x > x);
    }

    [Fact]
    public void R4_NitroIsFasterWhileFuelLasts()
    {
        Play.Race();
        Play.NoTraffic();
        // From the floor speed 28, one second of nitro must add more than 30 while the gauge falls
        // from 0.5 to 0.4.
        Play.Run("down btnFull", "wait 1");
        Assert.True(Car.CurrentSpeed > 28f + 30f);
        Assert.Contains("image imgFull fill=0.4", Play.Run("show"));
        // Five more seconds use up the fuel, and nitro switches itself off.
        Play.Run("wait 5");
        Assert.False(Car.useFull);
        Assert.True(Car.Fuel <= 0f);
    }

    [Fact]
    public void R5_TheHornSounds()
    {
        Play.Race();
        Assert.Contains("audio: Car_Horn2", Play.Run("click btnHorn"));
        Assert.True(Play.Find("btnHorn"));
        // The H key sounds the horn once when pressed; holding it 2 s or releasing it gives no
        // second sound.
        Assert.Contains("audio: Car_Horn2", Play.Run("key H down"));
        Assert.DoesNotContain("audio: Car_Horn2", Play.Run("wait 2", "key H up"));
    }

    [Fact]
    public void R6_CameraButtonsAndKeyC()
    {
        Play.Race();
        // Only the chosen view's image and camera object are found; key C then moves from the back
        // view to the forward one.
        string shown = Play.Run("click btnNextCamBack", "show");
        Assert.Contains("image imgNextCamBack", shown);
        Assert.DoesNotContain("image imgNextCamLeft", shown);
        Assert.True(Play.Find("CamBack"));
        Assert.False(Play.Find("CamLeft"));
        Play.Run("key C down", "key C up");
        Assert.True(Play.Find("CamForward"));
        Assert.False(Play.Find("CamBack"));
    }

    [Fact]
    public void R7_ReverseTogglesItsImage()
    {
        Play.Race();
        // Both the button and the R key flip the reverse sprite; fill stays 1.
        Assert.Contains("image imgReverse fill=1 sprite=reverseOn", Play.Run("click btnToggleReversing", "show"));
        Assert.Contains("image imgReverse fill=1 sprite=reverseOff", Play.Run("key R down", "show"));
    }

    [Fact]
    public void R8_TrafficSpawnsAheadInTheLanesAndIsHiddenBehind()
    {
        Play.Race();
        // After 6 s every active AI car is in a RoadSetting lane and ahead of the player; cars
        // left of x 0 face 180 degrees, the rest 0.
        Play.Run("wait 6");
        var active = PoolManager.Instance.carAIactive;
        Assert.NotEmpty(active);
        foreach (var ai in active)
        {
            Assert.Contains(ai.transform.position.x, RoadSetting.Instance.roadWay);
            Assert.True(ai.transform.position.z > Car.transform.position.z);
            Assert.Equal(ai.transform.position.x < 0f ? 180f : 0f, ai.transform.eulerAngles.y, 1);
        }
        Play.NoTraffic();
        // A stopped car 20 m behind is returned within 1 s: hidden, out of the active list, and
        // the very object the pool hands out next.
        GameObject behind = Play.Ai(2f, -20f, 0f);
        Play.Run("wait 1");
        Assert.False(behind.activeSelf);
        Assert.DoesNotContain(behind, active);
        Assert.Same(behind, PoolManager.Instance.GetObject("CarAI0", true));
        CarAI changer = Play.Ai(2f, 20f, 20f).GetComponent<CarAI>();
        // BeforeGetObject is sent by hand before the type is set, then the car has 40 s to leave
        // its lane.
        changer.gameObject.SendMessage("BeforeGetObject", SendMessageOptions.DontRequireReceiver);
        changer.type = AIType.Chanage;
        float lane = changer.transform.position.x;
        Play.Run("wait 40");
        Assert.NotEqual(lane, changer.transform.position.x);
    }

    [Fact]
    public void R9_PassingACarFastScores()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Run("key W down", "wait 2");
        // After 2 s of throttle the car passes a car 2 m ahead going 5, scoring 5 points and 14
        // coins.
        Play.Ai(2f, 2f, 5f);
        string said = Play.Run("wait 1");
        Assert.Contains("audio: score", said);
        Assert.Equal(5, GameMgr.Instance.score);
        Assert.Equal(14, GameMgr.Instance.coins);
        Assert.Equal("5", Play.Text("txtScore"));
    }

    [Fact]
    public void R10_ThePassedRoadPieceMovesAhead()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Run("key W down", "wait 3");
        Assert.True(Car.transform.position.z > 100f);
        // After 3 s past z 100, the first road piece has moved forward to local z 400.
        Assert.Equal(400f, Play.Find("RoadPiece1").transform.parent.Find("RoadPiece0").transform.localPosition.z);
    }

    [Fact]
    public void R11_ACrashShowsTheOverScreenAndPaysTheCoinsOnce()
    {
        Play.Race();
        Play.NoTraffic();
        // Score and run coins are set directly; the over screen must show them unchanged, pay the
        // 28 to the player and stop time.
        GameMgr.Instance.score = 10;
        GameMgr.Instance.coins = 28;
        Assert.Contains("audio: Collsion", Play.Crash());
        string shown = Play.Run("show");
        Assert.Contains("image imgCrashed", shown);
        Assert.Contains("button btnFree", shown);
        Assert.Contains("image imgCar fill=1 sprite=Car1", shown);
        Assert.Contains("text txtCoins = 28", shown);
        Assert.Contains("text txtHightScore = 10", shown);
        Assert.Equal(28, PlayerManager.Instance.player.coins);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void R11_ScrapingAWallShowsSparks()
    {
        Play.Race();
        Play.NoTraffic();
        // x 7.5 puts the car at the road edge; a tenth of a second gives the scrape sound and a
        // sparks image.
        Car.transform.position = new Vector3(7.5f, 0f, 10f);
        Assert.Contains("audio: ZQ", Play.Run("wait 0.1"));
        Assert.True(Play.Find("imgSparks(Clone)"));
    }

    [Fact]
    public void R12_TheRewardedVideoContinuesTheRace()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Crash();
        // Watching the video on the crash screen ends the over state and returns to play, with the
        // pause button back.
        Assert.Contains("ad: rewarded video", Play.Run("click btnFree"));
        Assert.False(GameMgr.Instance.over);
        Assert.Equal(GameState.PLAY, GameMgr.Instance.GameState);
        Assert.True(Play.Find("btnPause"));
        Assert.False(Play.Find("imgCrashed"));
        float z = Car.transform.position.z;
        Play.Run("wait 1");
        // The car must cover more than 10 m in the next second.
        Assert.True(Car.transform.position.z > z + 10f);
    }

    [Fact]
    public void R13_TheOverScreenRestartsOrGoesToTheGarage()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Crash();
        // Cancel declines the continue and shows the over screen; Restart puts the car back near z
        // 0.
        Play.Run("click btnCancel");
        Assert.True(Play.Find("imgOver"));
        Assert.False(Play.Find("imgCrashed"));
        Play.Run("click btnRestart");
        Assert.False(GameMgr.Instance.over);
        Assert.True(Car.transform.position.z < 5f);
        Play.NoTraffic();
        Play.Crash();
        // From the over screen, Menu returns to the Garage.
        Assert.Contains("scene Garage", Play.Run("click btnCancel", "click btnMenu", "show"));
    }

    [Fact]
    public void R14_PauseStopsTimeAndHoldsTheSettings()
    {
        Play.Race();
        Play.Run("click btnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameState.PAUSE, GameMgr.Instance.GameState);
        // Button control shows the aControll group, hides gControll and stores ControlType 1.
        Play.Run("click btnButton");
        Assert.True(InputSystem.inputSystem.aControll.activeSelf);
        Assert.False(InputSystem.inputSystem.gControll.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
        // Mirrors off also hides the car's back camera.
        Play.Run("click btnShowSet", "click btnMirrors", "click btnSound");
        Assert.Equal("Off", Play.Text("txtMirrors"));
        Assert.False(Car.backCamera.activeSelf);
        Assert.Equal("Off", Play.Text("txtSound"));
        // Each confirm dialog closes on No without restarting or quitting.
        Play.Run("click btnCloseSet", "click btnShowRestart", "click btnNoRestart", "click btnShowQuit", "click btnNoQuit");
        Assert.False(Play.Find("imgQuit"));
        Play.Run("click btnResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Find("btnThrottleA"));
        // Restarting from the pause menu keeps button control, whose throttle button is still
        // found.
        Play.Run("click btnPause", "click btnShowRestart", "click btnYesRestart");
        Assert.True(Play.Find("btnThrottleA"));
        Assert.Contains("scene Garage", Play.Run("click btnPause", "click btnShowQuit", "click btnYesQuit", "show"));
    }

    [Fact]
    public void R15_RetryRestartsTheRace()
    {
        Play.Race();
        Play.NoTraffic();
        LineCarControl first = Car;
        Play.Run("key W down", "wait 1", "click btnRetry");
        // A destroyed Unity object compares false, so this checks Retry replaced the car; the new
        // one stands near the start of the same road.
        Assert.False(first);
        Assert.True(Car.transform.position.z < 5f);
        Assert.Contains("scene Road1", Play.Run("show"));
    }
}
