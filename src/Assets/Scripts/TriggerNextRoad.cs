/*
 * Tells RoadSetting to set the next road when a Player-tagged collider enters.
 */
using UnityEngine;

public class TriggerNextRoad : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            RoadSetting.Instance.SetNextRoad();
        }
    }
}
