// The rules and error paths the jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    static Player Player => PlayerManager.Instance.player;

    [Fact]
    public void PayingRefusesWithoutEnoughCoinsAndAnUpgradeStopsAtLevelThree()
    {
        Play.Start();
        // 999 is one short of 1000: the refused payment keeps all 999, while paying exactly 999
        // leaves 0.
        Player.coins = 999;
        Assert.False(PlayerManager.Instance.GetCoins(1000));
        Assert.Equal(999, Player.coins);
        Assert.True(PlayerManager.Instance.GetCoins(999));
        Assert.Equal(0, Player.coins);
        Player.coins = 5000;
        // At level 3 the button is disabled, and calling UpBrake directly still gives Highest
        // Level without taking coins.
        CarManager.Instance.cars[0].BrakeLevel = 3;
        Assert.Contains("button btnUpBrake (disabled)", Play.Run("click btnPlay", "show"));
        CarsViewPresenter.Instance.UpBrake();
        Play.Run("wait 0");
        Assert.Equal("Highest Level", Play.Text("txtMessage"));
        Assert.Equal(5000, Player.coins);
        Assert.Equal(3, CarManager.Instance.cars[0].BrakeLevel);
    }

    [Fact]
    public void LevelPagesStopAtEitherEndAndLockedLevelsAreRefused()
    {
        Play.Start();
        // The first page starts at level 1 with no page before it; the third page ends at 24, so a
        // fourth NextPageLevels gives null.
        Assert.Equal(1, LevelManager.Instance.PageLevels()[0].Index);
        Assert.Null(LevelManager.Instance.PrePageLevels());
        LevelManager.Instance.NextPageLevels();
        Assert.Equal(24, LevelManager.Instance.NextPageLevels().Last().Index);
        Assert.Null(LevelManager.Instance.NextPageLevels());
        // Only level 1 is open: 2 is locked and 25 is past the last; 0 is accepted and leaves
        // curLevel 1.
        Assert.False(LevelManager.Instance.SetLevel(2));
        Assert.False(LevelManager.Instance.SetLevel(25));
        Assert.True(LevelManager.Instance.SetLevel(0));
        Assert.Equal(1, Player.curLevel);
        Player.maxLevel = 2;
        Assert.True(LevelManager.Instance.SetLevel(2));
        Assert.Equal(2, Player.curLevel);
        // The \n makes the entry exactly Mission 1, not Mission 10 to 16; carriage returns are
        // removed first so the check holds with either line ending.
        Assert.Contains("text txtName = Mission 1\n", Play.Run("click btnPlay", "click btnLevel", "click btnPre", "show").Replace("\r", ""));
    }

    [Fact]
    public void NoCarSpawnsWhileSixtyAreActive()
    {
        Play.Race();
        for (int i = PoolManager.Instance.carAIactive.Count; i < 60; i++)
        {
            // The extra cars start from z 5000, far ahead, so none is reached in the 16 s.
            PoolManager.Instance.GetObject("CarAI1", true).transform.position = new Vector3(0f, 0f, 5000f + 10f * i);
        }
        Play.Run("wait 16");
        Assert.Equal(60, PoolManager.Instance.carAIactive.Count);
        // Both the pool list and the AI-tagged objects stay at 60, so no car was spawned.
        Assert.Equal(60, Engine.Objects().Count(o => o.tag == "AI"));
    }

    [Fact]
    public void OnlyAHitMoreThanFifteenMetresASecondFasterCrashes()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Run("key W down", "wait 4");
        // After 4 s at top speed, AI speeds 24 and 23 sit on either side of the limit: 24 only
        // scrapes and the race goes on, 23 ends it.
        Play.Ai(0f, 8f, 24f);
        Assert.Contains("audio: ZQ", Play.Run("wait 0.5"));
        Assert.False(GameMgr.Instance.over);
        Play.Ai(0f, 8f, 23f);
        Play.Run("wait 0.2");
        Assert.True(GameMgr.Instance.over);
    }

    [Fact]
    public void TheRunsCoinsArePaidOnceAcrossAContinue()
    {
        Play.Race();
        Play.NoTraffic();
        GameMgr.Instance.coins = 14;
        Play.Crash();
        Play.Run("click btnFree");
        Assert.Equal(14, Player.coins);
        GameMgr.Instance.coins = 28;
        Play.Crash();
        // After the continue, the second crash leaves the player at the run's new total, 28, not
        // 14 plus 28.
        Assert.Equal(28, Player.coins);
        Assert.Equal("28", Play.Text("txtCoins"));
    }

    [Fact]
    public void ASecondHitInTheCrashSecondLeavesTheContinueRunning()
    {
        Play.Race();
        Play.NoTraffic();
        GameMgr.Instance.coins = 14;
        Play.Run("key W down", "wait 2");
        Play.Ai(0f, 8f, 5f);
        // A second car just behind the first is hit while the crash of the first is still showing;
        // the continue must still drive on and pay once.
        Play.Ai(0.5f, 9f, 5f);
        Play.Run("wait 1.5", "click btnFree");
        float z = Play.Car.transform.position.z;
        Play.Run("wait 1");
        Assert.True(Play.Car.transform.position.z - z > 10f);
        Assert.Equal(14, Player.coins);
    }

    [Fact]
    public void NoScoreBelowEightyOrOnceOver()
    {
        Play.Race();
        Play.NoTraffic();
        Play.Run("key W down", "wait 2");
        // Passing a car while over is set scores nothing; the car is placed 5.5 m behind, just
        // passed.
        GameMgr.Instance.over = true;
        Play.Ai(2f, -5.5f, 0f);
        Play.Run("wait 0.2");
        GameMgr.Instance.over = false;
        // Braked to 28 for 3 s, the car then passes a standing car below the speed of 80 that
        // scoring needs.
        Play.Run("key W up", "key S down", "wait 3");
        Play.Ai(2f, 2f, 0f);
        Play.Run("wait 1");
        Assert.Equal(0, GameMgr.Instance.score);
        Assert.Equal(0, GameMgr.Instance.coins);
    }

    [Fact]
    public void TheControlTypeChoosesWhichSteeringCounts()
    {
        Play.Race();
        Play.NoTraffic();
        // Under the starting tilt control the D key leaves the car at x 0, and under button
        // control a full tilt does too.
        Play.Run("key D down", "wait 0.5", "key D up");
        Assert.Equal(0f, Play.Car.transform.position.x, 2);
        Play.Run("click btnPause", "click btnButton", "click btnResume", "tilt 1", "wait 0.5");
        Assert.Equal(0f, Play.Car.transform.position.x, 2);
        // Switching to tilt while the tilt is still 1 steers right at once.
        Play.Run("click btnPause", "click btnTilt", "click btnResume", "wait 0.5");
        Assert.True(Play.Car.transform.position.x > 0.3f);
    }
}
