/*
 * Keeps this spawner 200 units ahead of the player along z on every physics step. While no police
 * car is active, it times how long the player stays above 90% of MaxSpeed; an active police car is
 * hidden once it falls more than 150 units behind. Awake resets the pooled objects, and play and
 * player must be set before the first FixedUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnParent : MonoBehaviour
{
    public GameObject prefabPoliceCar;

    public Transform startPoint;
 
    [HideInInspector]
    public GameObject play;
	[HideInInspector]
	public LineCarControl player;
    public GameObject[] spawnCars;
    private Vector3 temp;

    private float highSpeedTime = 0.0f;

    private GameObject policeCarObj;

    void Awake()
    {
        PoolManager.Instance.InitAllPool();
        PoolManager.Instance.carAIactive = new List<GameObject>();
    }

    // Use this for initialization
    void Start()
    {
        // Copying the start position keeps x and y fixed while FixedUpdate overwrites only z.
        temp.x = transform.position.x;
        temp.y = transform.position.y;
        temp.z = transform.position.z;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        temp.z = play.transform.position.z + 200;
        transform.position = temp;
		if (policeCarObj == null || (policeCarObj != null && policeCarObj.activeSelf == false))
		{
			// With MaxSpeed 200 the threshold is 180; time above it accumulates, and dropping to
			// or below it resets the counter to zero.
			if (player.CurrentSpeed > player.MaxSpeed * .9f)
            {
                highSpeedTime += Time.deltaTime;

                if (highSpeedTime > 3.0f)
                {
                }
            }
            else
            {
                highSpeedTime = 0.0f;
            }
        }
        else
        {
            if ((play.transform.position.z - policeCarObj.transform.position.z) > 150)
            {
                policeCarObj.SetActive(false);
            }
        }
    }

    void CreatePoliceCar()
    {
        if (policeCarObj == null)
        {
			// The first call instantiates the police car 30 units behind the player, and later
			// calls reactivate it; both paths then reposition it there.
			policeCarObj = (GameObject)Instantiate(prefabPoliceCar, play.transform.position -new Vector3(0, 0, 30), play.transform.rotation);
			policeCarObj.GetComponent<CarPolice>().init(startPoint);
        }
        else
        {
            policeCarObj.SetActive(true);
        }

		policeCarObj.transform.position = play.transform.position - new Vector3(0, 0, 30);
    }

    public void SpawnCar()
    {
        for (int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].SetActive(true);
        }
    }
}
