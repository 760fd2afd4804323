// Starts the game through the host from empty PlayerPrefs and a fresh engine, and runs typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static singletons and Console output, so they run one at a time.
/// </summary>
static class Play
{
    /// <summary>
    /// The PlayerPrefs file lives in the temp folder; Start deletes it to begin a new game.
    /// </summary>
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "traffic-racer-test-prefs.txt");
    static StringWriter output;

    // A new game: no PlayerPrefs, the garage loaded.
    public static void Start()
    {
        File.Delete(Prefs);
        Restart();
    }

    // The next start of the game: singletons and the ad stand-in forgotten, only PlayerPrefs kept.
    public static void Restart()
    {
        // Clearing m_instance makes the next Instance access build a new singleton; only direct
        // subclasses of Single<> are found.
        foreach (var type in typeof(GameMgr).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } b
            && b.GetGenericTypeDefinition() == typeof(Single<>)))
        {
            type.BaseType.GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
        typeof(admob.Admob).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // A fixed seed makes traffic and other random draws repeat from run to run.
        UnityEngine.Random.InitState(1);
        output = new StringWriter();
        // Host output goes to this writer, which Run reads back.
        Console.SetOut(output);
        Host.Start(Prefs);
    }

    // Runs the commands and returns what the host printed meanwhile.
    public static string Run(params string[] lines)
    {
        // Cleared first, so Run returns only what this call printed.
        output.GetStringBuilder().Clear();
        foreach (var line in lines)
        {
            Host.Run(line);
        }
        return output.ToString();
    }

    /// <summary>
    /// Objects inactive in the hierarchy are not found; null counts as false in Assert.False.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // A new game driven to race scene 1 with the first car.
    public static void Race()
    {
        Start();
        Run("click btnPlay", "click btnCar1", "click btnRoad1");
    }

    public static LineCarControl Car => GameMgr.Instance.lineCarControl;

    // The spawners stopped, so that a test places the traffic itself.
    public static void NoTraffic()
    {
        foreach (var spawner in Engine.Objects().Where(o => o.GetComponent<SpawnCar>() != null))
        {
            spawner.SetActive(false);
        }
    }

    // The car driven 2 s at full throttle into a slow AI car ahead in its lane; what was printed until the over screen.
    public static string Crash()
    {
        Run("key W up", "key W down", "wait 2");
        Ai(0f, 8f, 5f);
        return Run("wait 1.2");
    }

    // An AI car from the pool, driving forward at x, dz metres ahead of the player's car.
    public static GameObject Ai(float x, float dz, float speed)
    {
        GameObject ai = PoolManager.Instance.GetObject("CarAI0", true);
        ai.transform.position = new Vector3(x, 0f, 1000f);
        Engine.Frame();
        ai.transform.position = new Vector3(x, 0f, Car.transform.position.z + dz);
        ai.transform.eulerAngles = Vector3.zero;
        ai.GetComponent<CarAI>().speed = speed;
        return ai;
    }
}
