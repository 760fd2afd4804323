/*
 * In-game HUD. Its setters show the score, the speed truncated to an int, and the gear shifted
 * from zero-based to one-based.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameInfoView : ViewMono<GameInfoViewPresenter>
{

    public int Score
    {
        set
        {
            UpdateText("txtScore", value);
            // Deactivating and then reactivating txtPassScore fires its components' OnDisable and
            // OnEnable on every score change.
            TextDict["txtPassScore"].gameObject.SetActive(false);
            TextDict["txtPassScore"].gameObject.SetActive(true);
        }
    }

    public float CurrentSpeed
    {
        set
        {
            UpdateText("txtCurrentSpeed", (int)value);
        }

    }

    public int Gear
    {
        set
        {
            UpdateText("txtCurrentGear", value + 1);

        }
    }
}
