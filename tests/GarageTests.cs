// One test a garage job of shared/JOBS.md (G1-G14), played through the host.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Play.Start, which deletes the PlayerPrefs file, so no coins, purchases or
/// settings carry over; coins are granted by writing Player.coins directly.
/// </summary>
public class GarageTests
{
    /// <summary>
    /// Looked up on every access rather than stored, so it never holds the player of an earlier
    /// start across Play.Restart.
    /// </summary>
    static Player Player => PlayerManager.Instance.player;

    [Fact]
    public void G1_PlayOpensTheCarScreenWithTheCurrentCar()
    {
        Play.Start();
        // A new game shows the first car with top speed 140 and 0 coins, the start values the
        // other tests build on.
        string shown = Play.Run("click btnPlay", "show");
        Assert.False(Play.Find("Menu"));
        Assert.Contains("text txtMaxSpeed = 140", shown);
        Assert.Contains("text txtPlayerCoin = 0", shown);
        Assert.Equal("CarPos", Play.Find("Car1(Clone)").transform.parent.name);
    }

    [Fact]
    public void G2_FreeCoinsWatchARewardedVideo()
    {
        Play.Start();
        Assert.Contains("ad: rewarded video", Play.Run("click btnGetFree"));
        Play.Run("click btnfree");
        Assert.Equal(1000, Player.coins);
        Assert.Equal("Add 500 Coins!", Play.Text("txtMessage"));
    }

    [Fact]
    public void G3_ExitShowsAnInterstitialThenQuits()
    {
        Play.Start();
        string said = Play.Run("click btnExit");
        // (?s) lets .* cross line breaks, so the interstitial line must come before the quit line,
        // with anything between.
        Assert.Matches("(?s)ad: interstitial.*\nquit", said);
        // After the quit, Host.Run is expected to give false for show.
        Assert.False(Host.Run("show"));
    }

    [Fact]
    public void G4_MoreGamesAndRateOpenTheStore()
    {
        Play.Start();
        // The store links are built from Application.companyName and Application.identifier;
        // btnRate is checked only for the details prefix.
        Assert.Contains("open: market://search?q=pub:" + Application.companyName, Play.Run("click btnMoreApp"));
        Assert.Contains("open: market://details?id=" + Application.identifier, Play.Run("click btnRateUS"));
        Assert.Contains("open: market://details?id=", Play.Run("click btnRate"));
    }

    [Fact]
    public void G5_TheCarScreenCyclesTheCars()
    {
        Play.Start();
        // One step forward gives the second car: top speed 160, price 10000, locked, so Play is
        // disabled; the third car's price, 20000, shows at the same time.
        string shown = Play.Run("click btnPlay", "click btnNextCar", "show");
        Assert.Contains("text txtMaxSpeed = 160", shown);
        Assert.Contains("text txtCarCoin = 10000", shown);
        Assert.Contains("button btnPlay (disabled)", shown);
        Assert.Contains("image imgLock", shown);
        Assert.Contains("text txtCarCoin3 = 20000", shown);
        Assert.True(Play.Find("Car2(Clone)"));
        Assert.False(Play.Find("Car1(Clone)"));
        // Two steps back from the second car end on a car with 180, neither the first (140) nor
        // the second (160), so the cycle wraps past the first car.
        Play.Run("click btnPreCar", "click btnPreCar");
        Assert.Equal("180", Play.Text("txtMaxSpeed"));
    }

    [Fact]
    public void G6_BuyingACarNeedsItsPrice()
    {
        Play.Start();
        // With 0 coins, choosing the locked second car is refused with a message.
        Play.Run("click btnPlay", "click btnCar2");
        Assert.Equal("NOT Enough Coins", Play.Text("txtMessage"));
        // 10000 is exactly the second car's price, so the purchase below leaves 0.
        Player.coins = 10000;
        string shown = Play.Run("click btnBuyCar2", "show");
        Assert.Equal("Unlock Success", Play.Text("txtMessage"));
        Assert.False(CarManager.Instance.cars[1].Locked);
        Assert.Equal(0, Player.coins);
        Assert.DoesNotContain("button btnBuyCar2", shown);
        // With nothing left, both ways of buying the third car leave it locked.
        Play.Run("click btnBuyCar3", "click btnBuyCar");
        Assert.True(CarManager.Instance.cars[2].Locked);
    }

    [Fact]
    public void G7_UpgradesCostAThousandUpToLevelThree()
    {
        Play.Start();
        // Trace: three speed upgrades and one brake upgrade at 1000 each spend all 4000, and the
        // fourth speed click finds level three with its button disabled; top speed goes from 140
        // to 155, 5 a level.
        Player.coins = 4000;
        Play.Run("click btnPlay", "click btnUpSpeed", "click btnUpSpeed", "click btnUpSpeed", "click btnUpBrake");
        string shown = Play.Run("click btnUpSpeed", "show");
        Assert.Contains("button btnUpSpeed (disabled)", shown);
        Assert.Contains("text txtMaxSpeed = 155", shown);
        Assert.Contains("text txtBrake = 12", shown);
        Assert.Contains("image imgSpeed fill=0.78", shown);
        Assert.Equal(0, Player.coins);
        // With 0 coins the acceleration upgrade is refused and its level stays 0.
        Play.Run("click btnUpAcc");
        Assert.Equal("NOT Enough Coins", Play.Text("txtMessage"));
        Assert.Equal(0, CarManager.Instance.cars[0].AccLevel);
    }

    [Fact]
    public void G8_RoadChoiceAndBuyingRoadTwo()
    {
        Play.Start();
        // With 0 coins, choosing locked road 2 on the road screen is refused.
        Play.Run("click btnPlay", "click btnCar1", "click btnRoad2");
        Assert.Equal("NOT Enough Coins", Play.Text("txtMessage"));
        Play.Run("click btnBack");
        Assert.True(Play.Find("btnUpSpeed"));
        // The test expects 20000 coins to buy road 2 and hide its buy button.
        Player.coins = 20000;
        Play.Run("click btnCar1", "click btnBuyRoad2");
        Assert.Equal("Unlock Success", Play.Text("txtMessage"));
        Assert.False(Play.Find("btnBuyRoad2"));
        Assert.Contains("scene Road2", Play.Run("click btnRoad2", "show"));
        Assert.False(GameMgr.Instance.lineCarControl.objSnow.activeSelf);
    }

    [Fact]
    public void G9_SettingsToggleSoundAndMirrors()
    {
        Play.Start();
        // Turning sound off is stored as the Mute PlayerPrefs bool and stops the music source;
        // turning it on prints the music as an audio line.
        Play.Run("click btnPlay", "click btnSet", "click btnSound");
        Assert.Equal("Off", Play.Text("txtSound"));
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("Mute"));
        Assert.False(SoundManager.Instance.musicAudioSource.isPlaying);
        Assert.Contains("audio: music_muscle", Play.Run("click btnSound"));
        Assert.Equal("On", Play.Text("txtSound"));
        Play.Run("click btnMirrors");
        Assert.Equal("Off", Play.Text("txtMirrors"));
        Assert.False(SetManager.Instance.UseMirrors);
        Play.Run("click btnClose");
        Assert.False(Play.Find("imgSet"));
    }

    [Fact]
    public void G10_PaintingTheCarCostsAThousand()
    {
        Play.Start();
        Player.coins = 1000;
        // btnColor1 only previews red on the body material; Apply then pays 1000, all the coins
        // given, so the second colour is refused.
        Play.Run("click btnPlay", "click btnColor", "click btnColor1");
        Assert.Equal(Color.red, Play.Find("Car1(Clone)").GetComponent<LineCarControl>().bodyMaterial.GetColor("_DiffuseColor"));
        Play.Run("click btnApplyColor");
        Assert.Equal("Success", Play.Text("txtMessage"));
        Play.Run("click btnColor2", "click btnApplyColor");
        Assert.Equal("NOT Enough Coins", Play.Text("txtMessage"));
        // Closing the panel keeps the paid red in the car data and on the body.
        Play.Run("click btnClose2");
        Assert.Equal(Color.red, CarManager.Instance.cars[0].color);
        Assert.Equal(Color.red, Play.Find("Car1(Clone)").GetComponent<LineCarControl>().bodyMaterial.GetColor("_DiffuseColor"));
    }

    [Fact]
    public void G11_TheLevelScreenPagesAndStartsUnlockedLevels()
    {
        Play.Start();
        Player.maxLevel = 10;
        // Page two lists Mission 9 to Mission 16, eight levels a page.
        string shown = Play.Run("click btnPlay", "click btnLevel", "click btnNext", "show");
        Assert.Contains("text txtName = Mission 9", shown);
        Assert.Contains("text txtName = Mission 16", shown);
        // The third entry of page two is Mission 11, above maxLevel 10, so the game stays in the
        // Garage scene; the second entry, Mission 10, starts below.
        Play.Run("click btnBg 3");
        Assert.Contains("scene Garage", Play.Run("show"));
        Play.Run("click btnPre", "click btnBack");
        Assert.True(Play.Find("btnUpSpeed"));
        Play.Run("click btnLevel", "click btnNext", "click btnBg 2");
        Assert.Equal("MISSION 10", Play.Text("txtMisson"));
    }

    [Fact]
    public void G12_ShareShowsTheMorePanel()
    {
        Play.Start();
        // Share opens a panel titled MORE with no Yes button; the level screen has its own Share
        // button.
        string shown = Play.Run("click btnPlay", "click btnShare", "show");
        Assert.Contains("text txtTitle = MORE", shown);
        Assert.DoesNotContain("button btnYes", shown);
        Play.Run("click btnClose");
        Assert.False(Play.Find("Share"));
        Play.Run("click btnLevel", "click btnShare");
        Assert.True(Play.Find("Share"));
    }

    [Fact]
    public void G13_PlayOnTheCarScreenStartsRaceOne()
    {
        Play.Start();
        Assert.Contains("scene Road1", Play.Run("click btnPlay", "click btnPlay", "show"));
    }

    [Fact]
    public void G14_ProgressIsKeptForTheNextStart()
    {
        Play.Start();
        // Trace of 32000: second car 10000, one speed upgrade 1000, a colour 1000 and road 2 20000
        // spend it all, so the restarted game must show 0.
        Player.coins = 32000;
        Play.Run("click btnPlay", "click btnBuyCar2", "click btnUpSpeed", "click btnColor", "click btnColor3", "click btnApplyColor",
            "click btnClose2", "click btnSet", "click btnSound", "click btnMirrors", "click btnClose", "click btnCar1", "click btnBuyRoad2");
        // Written on the player directly, with no click, and still expected after the restart.
        Player.highScore = 40;
        Player.curLevel = 2;
        PlayerPrefs.SetInt("ControlType", 2);
        // Everything asserted below must have been read back from the PlayerPrefs file.
        Play.Restart();
        Assert.Equal(0, Player.coins);
        Assert.False(CarManager.Instance.cars[1].Locked);
        Assert.Equal(1, CarManager.Instance.cars[1].SpeedLevel);
        Assert.Equal(Color.blue, CarManager.Instance.cars[1].color);
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SetManager.Instance.UseMirrors);
        Assert.Equal(40, Player.highScore);
        // curLevel 2 is shown on the race screen, and ControlType 2 shows the wControll steering.
        Play.Run("click btnPlay", "click btnCar1", "click btnRoad2");
        Assert.Equal("MISSION 2", Play.Text("txtMisson"));
        Assert.True(Play.Find("wControll"));
    }
}
