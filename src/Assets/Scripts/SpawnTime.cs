/*
 * Keeps one time pickup that, after more than 5 seconds and only while inactive, reappears on a
 * random lane at this object's y and z.
 */
using UnityEngine;

public class SpawnTime : MonoBehaviour
{
    private float timer = 0.0f;

    [SerializeField]
    private GameObject AddTime;

    [HideInInspector]
    public GameObject go;

    float[] roadWay;

    private float restartime = 5.0f;
    // Use this for initialization
    void Start()
    {
        go = Instantiate(AddTime);
        go.SetActive(false);
        roadWay = RoadSetting.Instance.roadWay;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > restartime && !go.activeSelf)
        {
            go.SetActive(true);
            // Integer Random.Range excludes its upper bound, so only roadWay indices 0 to 3 are
            // used.
            go.transform.position = new Vector3(roadWay[Random.Range(0, 4)], transform.position.y,
                transform.position.z);
            timer = 0.0f;
        }
    }
}
