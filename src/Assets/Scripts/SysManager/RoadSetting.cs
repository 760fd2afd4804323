/*
 * Recycles a ring of road segments and holds the lane x positions that CarAI reads through the
 * Instance set in Awake. Each SetNextRoad call moves the current segment one full ring length
 * ahead and advances the index, wrapping to 0.
 */
using UnityEngine;

public class RoadSetting : MonoBehaviour {
    public static RoadSetting Instance;

    public GameObject[] roads;

    public float[] roadWay;

    private int currentRoad;

    private float temp;

    public float distance;

    private GameObject map1;

    private GameObject map2;

    private Vector3 v;

    private void Awake() {
        Instance = this;
        v = Vector3.zero;
    }

    public void SetNextRoad() {
        if (roads.Length > 3) {
            for (int i = 0; i < roads.Length; i++) {
                roads[i].gameObject.SetActive(true);
            }
            // With more than 3 segments, only the one being moved and the one before it, wrapping
            // to the last, are hidden.
            roads[currentRoad].gameObject.SetActive(false);
            if (currentRoad - 1 < 0) {
                roads[roads.Length - 1].gameObject.SetActive(false);
            } else {
                roads[currentRoad - 1].gameObject.SetActive(false);
            }
        }
        // With 5 segments 100 apart, a segment at z 0 moves to 500.
        v.z = roads.Length * distance + roads[currentRoad].gameObject.transform.localPosition.z;
        roads[currentRoad].transform.localPosition = v;
        currentRoad++;
        if (currentRoad > roads.Length - 1) {
            currentRoad = 0;
        }
    }
}
