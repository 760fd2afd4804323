/*
 * Data objects that read and write straight through to stored preferences, with no cached copies.
 * Player holds coins, current and highest level, high score and per-level best times. Car holds
 * base stats in fields and keeps its lock, colour and four upgrade levels under keys prefixed by
 * its name; the public stats add the upgrades to the base values. Level derives its name, stars
 * and lock from its number and the player's highest level.
 */
using UnityEngine;

public class Player
{
    public int coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public int curLevel
    {
        get { return PlayerPrefs.GetInt("CurLevel", 1); }
        set
        {
            PlayerPrefs.SetInt("CurLevel", value);
            // Raising the current level also raises maxLevel, which is what unlocks levels;
            // setting a lower level leaves maxLevel alone.
            if (value > maxLevel)
            {
                maxLevel = value;
            }
        }
    }

    public int maxLevel
    {
        get { return PlayerPrefs.GetInt("MaxLevel", 1); }
        set { PlayerPrefs.SetInt("MaxLevel", value); }
    }

    public int highScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

    public float GetBestTime(int level)
    {
        return PlayerPrefs.GetFloat("BestTime" + level, 0f);
    }
}

public class Car
{
    public string name;
    public int price;
    int maxSpeed, acc, brake, fuel;

    public Car(string name, int price, int maxSpeed, int acc, int brake, int fuel)
    {
        this.name = name;
        this.price = price;
        this.maxSpeed = maxSpeed;
        this.acc = acc;
        this.brake = brake;
        this.fuel = fuel;
    }

    public bool Locked
    {
        // With nothing stored, a car is locked exactly when it has a price, so the free first car
        // starts unlocked.
        get { return PlayerPrefs.GetInt(name + "Locked", price > 0 ? 1 : 0) == 1; }
        set { PlayerPrefs.SetInt(name + "Locked", value ? 1 : 0); }
    }

    public Color color
    {
        // Kept through PreviewLabs.PlayerPrefs under the bare car name; white when nothing is
        // stored.
        get { return PreviewLabs.PlayerPrefs.GetColor(name, Color.white); }
        set { PreviewLabs.PlayerPrefs.SetColor(name, value); }
    }

    public int SpeedLevel
    {
        get { return PlayerPrefs.GetInt(name + "SpeedLevel", 0); }
        set { PlayerPrefs.SetInt(name + "SpeedLevel", value); }
    }

    public int BrakeLevel
    {
        get { return PlayerPrefs.GetInt(name + "BrakeLevel", 0); }
        set { PlayerPrefs.SetInt(name + "BrakeLevel", value); }
    }

    public int FuelLevel
    {
        get { return PlayerPrefs.GetInt(name + "FuelLevel", 0); }
        set { PlayerPrefs.SetInt(name + "FuelLevel", value); }
    }

    public int AccLevel
    {
        get { return PlayerPrefs.GetInt(name + "AccLevel", 0); }
        set { PlayerPrefs.SetInt(name + "AccLevel", value); }
    }

    /// <summary>
    /// Each upgrade level adds 5 to top speed, 2 to brake and 1 to acceleration and fuel; Car2 at
    /// SpeedLevel 2 gives 160 + 2*5 = 170.
    /// </summary>
    public int MaxSpeed { get { return maxSpeed + SpeedLevel * 5; } }

    public int Acc { get { return acc + AccLevel; } }

    public int Brake { get { return brake + BrakeLevel * 2; } }

    public int Fuel { get { return fuel + FuelLevel; } }
}

public class Level
{
    public int Index;

    public Level(int index)
    {
        Index = index;
    }

    public string Name { get { return "Mission " + Index; } }

    public int Star { get { return PlayerPrefs.GetInt("Star" + Index, 0); } }

    /// <summary>
    /// A level is locked while its number exceeds the highest level reached; with maxLevel 3,
    /// levels 1 to 3 are open.
    /// </summary>
    public bool Lock { get { return Index > PlayerManager.Instance.player.maxLevel; } }
}
