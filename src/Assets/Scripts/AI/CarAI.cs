/*
 * Drives a pooled traffic car along one of four lanes whose x positions come from
 * RoadSetting.Instance.roadWay. Each physics step it either goes straight or, for the
 * lane-changing type, now and then picks a new lane and slides sideways to it. Cars that fall
 * below y = -5 go back to PoolManager. Start sets the first lane and heading, and BeforeGetObject
 * rerolls type, lane and change timer without touching the heading.
 */
using UnityEngine;

public class CarAI : AI {
    public AIType type;

    public Way way;

    /// <summary>
    /// Lane x positions indexed 0 to 3, matching Way.One to Way.Foure; cached in Awake, so
    /// RoadSetting.Instance must already be set by then.
    /// </summary>
    private float[] roadWay;

    [HideInInspector]
    public float speed;

    private float timer;

    /// <summary>
    /// Seconds until the next lane change; held at float.MaxValue during a change so it cannot fire
    /// again mid-slide.
    /// </summary>
    private float restimer;

    private bool change;

    private Rigidbody rig;

    public Way newWay;

    private GameObject lightRed;

    private GameObject lightYellow;

    private Vector3 dir;

    public float temp;

    private int r;

    private void OnEnable() {
        // Float Random.Range includes both ends, so speed is 8 to 20 units per second.
        speed = Random.Range(8f, 20f);
    }

    private void Awake() {
        roadWay = RoadSetting.Instance.roadWay;
        lightRed = transform.Find("lightRed").gameObject;
        lightYellow = transform.Find("lightYellow").gameObject;
        rig = GetComponent<Rigidbody>();
    }

    private void Start() {
        int num = Random.Range(0, 4);
        switch (num) {
            case 0:
                way = Way.One;
                temp = roadWay[0];
                break;
            case 1:
                way = Way.Two;
                temp = roadWay[1];
                break;
            case 2:
                way = Way.Three;
                temp = roadWay[2];
                break;
            default:
                if (num == 3) {
                    way = Way.Foure;
                    temp = roadWay[3];
                }
                break;
        }
        transform.position = new Vector3(temp, transform.position.y, transform.position.z);
        // Lanes One and Two face 180 degrees and drive toward -z; the other two drive toward +z.
        if (way == Way.One || way == Way.Two) {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
        } else {
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    private void FixedUpdate() {
        if (type == AIType.Chanage) {
            MoveChanage();
        } else {
            MoveVertical();
        }
        if (transform.position.y < -5f) {
            PoolManager.Instance.HideObject(gameObject, true);
        }
    }

    private void BeforeGetObject() {
        // Integer Random.Range excludes 10, so a change fires 6 to 9 seconds after reuse.
        restimer = Random.Range(6, 10);
        timer = 0f;
        int num = Random.Range(0, 2);
        switch (num) {
            case 1:
                type = AIType.Chanage;
                break;
            case 0:
                type = AIType.Vertical;
                break;
        }
        int num2 = Random.Range(0, 4);
        switch (num2) {
            case 0:
                way = Way.One;
                temp = roadWay[0];
                break;
            case 1:
                way = Way.Two;
                temp = roadWay[1];
                break;
            case 2:
                way = Way.Three;
                temp = roadWay[2];
                break;
            default:
                if (num2 == 3) {
                    way = Way.Foure;
                    temp = roadWay[3];
                }
                break;
        }
        transform.position = new Vector3(temp, transform.position.y, transform.position.z);
    }

    private void MoveVertical() {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    private void MoveChanage() {
        timer += Time.deltaTime;
        if (timer >= restimer) {
            change = true;
            restimer = float.MaxValue;
            // The new lane can be the current one; the car is then already inside the 0.1 band and
            // the change ends on the next step.
            RandomWay();
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        if (change) {
            // transform.right is a world vector but Translate reads it as local, so the yaw is
            // applied twice; for both 0 and 180 degree headings this moves world -x here and +x
            // below. Example: x = 5, temp = 2 drifts at 1 unit per second until x - temp falls
            // inside [-0.1, 0.1).
            if (transform.position.x - temp >= 0.1f) {
                transform.Translate(-transform.right * Time.deltaTime * 1f);
            } else if (transform.position.x - temp < -0.1f) {
                transform.Translate(transform.right * Time.deltaTime * 1f);
            } else {
                change = false;
                timer = 0f;
                restimer = Random.Range(6, 10);
            }
        }
    }

    private void RandomWay() {
        r = Random.Range(0, 4);
        switch (r) {
            case 0:
                way = Way.One;
                break;
            case 1:
                way = Way.Two;
                break;
            case 2:
                way = Way.Three;
                break;
            case 3:
                way = Way.Foure;
                break;
        }
        temp = roadWay[r];
    }

    private void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Player") {
            // World +z at 10, whatever the car's heading.
            rig.velocity = 10 * Vector3.forward;
        }
    }

    private void OnCollisionStay(Collision col) {
        if (col.gameObject.tag == "Player") {
            // Runs on every physics step of contact, so several Yellow coroutines can overlap.
            YellowLight();
        }
    }

    public void RedLight(bool b) {
        lightRed.SetActive(b);
    }

    public void YellowLight() {
        StartCoroutine(Yellow());
    }

    private System.Collections.IEnumerator Yellow() {
        // Off and back on within the same frame, so the light stays lit about 0.4 seconds, then
        // goes out.
        for (int i = 0; i < 4; i++) {
            lightYellow.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            lightYellow.SetActive(false);
        }
    }
}
