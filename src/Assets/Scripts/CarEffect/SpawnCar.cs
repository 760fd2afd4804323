using System.Collections.Generic;
using UnityEngine;

public class SpawnCar : MonoBehaviour
{
    private float timer = 0.0f;

    private float restime = 0.0f;

    private bool can = true;

    int[] carNumbers = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    private List<GameObject> aiList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        restime = Random.Range(2.0f, 4.0f);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Spawning stays paused while any AI car is inside this trigger, so a new car is never
        // placed onto one.
        if (timer > restime && can)
        {
            // At most 60 active AI cars; the timer still resets when this cap skips a spawn.
            if (PoolManager.Instance.carAIactive.Count < 60)
            {
                int num = Random.Range(0, carNumbers.Length);
                // Pool keys run from "CarAI0" to "CarAI9", one per entry in carNumbers.
                var car = PoolManager.Instance.GetObject("CarAI" + carNumbers[num],true);
                car.transform.position = transform.position;
                car.transform.rotation = transform.rotation;
                car.SendMessage("BeforeGetObject",SendMessageOptions.DontRequireReceiver);
			}

            timer = 0.0f;
            restime = Random.Range(5.0f, 15.0f);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
            can = false;
            aiList.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI")
        {
            aiList.Remove(col.gameObject);
            // Spawning resumes only after every AI car has left, followed by a shorter 3 to 5
            // second wait.
            if (aiList.Count == 0)
            {
                can = true;
                timer = 0.0f;
                restime = Random.Range(3.0f, 5.0f);
            }
        }
    }
}
