/*
 * Moves the player's car by translating its transform directly rather than through forces. Move,
 * called each physics step with steer, throttle and brake, updates speed, tilts body, camera and
 * steering wheel, then recomputes gear, revs and gauge needles in that order. CurrentSpeed and
 * MaxSpeed are km/h while the stored speed is units per second. LineCarAudio reads Revs and the
 * pitch offset p set here. Collisions play sounds, end the run on a hard hit into traffic, and
 * show a crash emitter against walls until shortly after contact ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LineCarControl : MonoBehaviour {
    public GameObject cameraObj;

    public GameObject backCamera;

    /// <summary>
    /// Each gear covers one fifth of the 0 to MaxSpeed range.
    /// </summary>
    private static int NoOfGears = 5;

    public GameObject objSnow;

    public GameObject crashEmitterPrefab;

    private GameObject crashEmitter;

    [HideInInspector]
    public LineCarAudio lineCarAudio;

    public Transform Body;

    public Material bodyMaterial;

    [SerializeField]
    private Transform steeringWheel;

    public float steery;

    public Transform speedPointer;

    public Transform gearPointer;

    public AudioSource fullAudioSource;

    private float speed;

    [HideInInspector]
    public float Brake;

    [HideInInspector]
    public float Acc;

    [HideInInspector]
    public float Fuel;

    [HideInInspector]
    public float MaxSpeed;

    [HideInInspector]
    public bool start;

    private float speedPointerAngleZ;

    private float gearPointerAngleZ;

    private float m_GearFactor;

    public float maxSteerAngle = 45f;

    public int m_GearNum;

    public float Revs;

    private float overZ;

    [HideInInspector]
    public bool useFull;

    public float bodyRotationY;

    public float bodyRotationX;

    public float bodyRotationZ;

    public float bodyRotationSpeed;

    public float pitch;

    public float cameraZ;

    private Vector3 v1 = new Vector3(0f, 0f, 0.01f);

    private Vector3 v2 = new Vector3(0f, 0f, -0.01f);

    private float gear1AngleZ = 96.5f;

    private float gear2AngleZ = 62.5f;

    private float gear3AngleZ = 28.5f;

    private float gear4AngleZ = -4.5f;

    private float gear5AngleZ = -38.5f;

    private float f;

    private Quaternion target;

    private Quaternion target2;

    private Quaternion wheelTarget;

    public bool wheelControl;

    private float timer;

    public float CurrentSpeed {
        get {
            return speed * 3.6f;
        }
    }

    private void Awake() {
        SetupCrashFire();
        if (SceneManager.GetActiveScene().name == GameMgr.Instance.garageName) {
            cameraObj.SetActive(false);
        }
        lineCarAudio = GetComponent<LineCarAudio>();
        speedPointerAngleZ = speedPointer.localEulerAngles.z;
        // Separate source for the boost sound; its clip is loaded in Start.
        fullAudioSource = gameObject.AddComponent<AudioSource>();
        if (objSnow != null) {
            objSnow.SetActive(RoadViewPresenter.currentScene == 1);
        }
    }

    private void Start() {
        fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "/dq") as AudioClip;
        Body.transform.localPosition = Vector3.zero;
    }

    public void Move(float steer, float accel, int brake) {
        steer = Mathf.Clamp(steer, -1f, 1f);
        accel = Mathf.Clamp(accel, 0f, 1f);
        if (!wheelControl) {
            // Without wheelControl the wheel snaps to the steer angle with steery as extra yaw;
            // otherwise it eases there at 5 per second.
            steeringWheel.rotation = transform.rotation * Quaternion.Euler(21f, steery, steer * maxSteerAngle * -1f);
        } else {
            wheelTarget = transform.rotation * Quaternion.Euler(21f, 0f, steer * maxSteerAngle * -1f);
            steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, wheelTarget, Time.deltaTime * 5f);
        }
        // Boost overrides the pedals: +10 per second squared until Fuel, counted in seconds,
        // reaches 0.
        if (useFull) {
            speed += Time.deltaTime * 10f;
            Fuel -= Time.deltaTime;
            bodyRotationX = -Mathf.Abs(bodyRotationX);
            cameraZ = Mathf.Abs(cameraZ);
            if (Fuel <= 0f) {
                useFull = false;
                fullAudioSource.Stop();
            }
        } else if (accel == 1f && brake == 0) {
            speed += Time.deltaTime * Acc * 2f;
            bodyRotationX = -Mathf.Abs(bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10f);
            cameraZ = Mathf.Abs(cameraZ);
        } else if (accel == 0f && brake == 1) {
            speed -= Time.deltaTime * Brake;
            bodyRotationX = Mathf.Abs(bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0f, Time.deltaTime * 10f);
            cameraZ = -Mathf.Abs(cameraZ);
        } else if (accel == 0f && brake == 0) {
            speed -= Time.deltaTime * 3f;
            bodyRotationX = -Mathf.Abs(bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0f, Time.deltaTime * 10f);
            cameraZ = -Mathf.Abs(cameraZ);
        } else if (accel == 1f && brake == 1) {
            speed -= Time.deltaTime * Brake;
            bodyRotationX = Mathf.Abs(bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0f, Time.deltaTime * 10f);
            cameraZ = Mathf.Abs(cameraZ);
        }
        // Any pedal applies the full pitch bodyRotationX, whose sign was set above: positive while
        // braking, negative otherwise.
        f = accel + brake;
        f = Mathf.Clamp(f, 0f, 1f);
        if (GameMgr.Instance.over) {
            // After game over the body slides back 5 units per second and speed eases to 2, with
            // no steering.
            overZ += Time.deltaTime * 5f;
            Vector3 position;
            position.x = (position.y = 0f);
            position.z = -overZ;
            Body.localPosition = position;
            speed = Mathf.Lerp(speed, 2f, Time.deltaTime * 5f);
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        } else {
            if (CurrentSpeed >= MaxSpeed) {
                // 0.27778 is 1/3.6, turning the km/h cap into units per second; the floor,
                // 7.77778, is 28 km/h, so the running car never drops below that.
                speed = MaxSpeed * 0.27778f;
            }
            if (speed < 7.77778f) {
                speed = 7.77778f;
            }
            // The argument is bodyRotationY * steer degrees in radians and must stay within [-1,
            // 1] for Acos and Asin. Straight ahead gives Acos(0) = 1.571 forward and 0 sideways;
            // bodyRotationY 20 at full steer gives 0.349, so 1.215 forward and 0.356 sideways.
            transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Acos(6.28f * (bodyRotationY * steer / 360f)));
            transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Asin(6.28f * (bodyRotationY * steer / 360f)));
            target = Quaternion.Euler(bodyRotationX * f, bodyRotationY * 0.4f * steer, bodyRotationZ * steer);
            Body.rotation = Quaternion.Lerp(Body.rotation, target, Time.deltaTime * bodyRotationSpeed);
            Vector3 localPosition;
            localPosition.x = (localPosition.y = 0f);
            localPosition.z = cameraZ;
            target2 = Quaternion.Euler(0f, bodyRotationY * 0.4f * steer, 0f);
            cameraObj.transform.localPosition = Vector3.Lerp(cameraObj.transform.localPosition, localPosition, Time.deltaTime * 10f);
            cameraObj.transform.rotation = Quaternion.Lerp(cameraObj.transform.rotation, target2, Time.deltaTime * bodyRotationSpeed);
        }
        // Revs run before GearChanging, so they use the previous step's gear.
        CalculateRevs();
        GearChanging();
        SetPointerAngle();
    }

    private void SetPointerAngle() {
        Vector3 localEulerAngles;
        localEulerAngles.x = speedPointer.localEulerAngles.x;
        localEulerAngles.y = speedPointer.localEulerAngles.y;
        // The needle turns 180 degrees from its start at MaxSpeed, 90 at half.
        localEulerAngles.z = speedPointerAngleZ - CurrentSpeed / MaxSpeed * 180f;
        speedPointer.localEulerAngles = localEulerAngles;
        if (m_GearNum == 0) {
            // Gear 0 runs the other way: -70 at factor 0, up to 131 at factor 1.
            gearPointerAngleZ = Mathf.Lerp(131f, -70f, 1f - m_GearFactor);
        } else if (m_GearNum == 1) {
            gearPointerAngleZ = Mathf.Lerp(gear1AngleZ, -70f, m_GearFactor);
        } else if (m_GearNum == 2) {
            gearPointerAngleZ = Mathf.Lerp(gear2AngleZ, -70f, m_GearFactor);
        } else if (m_GearNum == 3) {
            gearPointerAngleZ = Mathf.Lerp(gear3AngleZ, -70f, m_GearFactor);
        } else if (m_GearNum == 4) {
            gearPointerAngleZ = Mathf.Lerp(gear4AngleZ, -70f, m_GearFactor);
        } else if (m_GearNum == 5) {
            gearPointerAngleZ = Mathf.Lerp(gear5AngleZ, -70f, m_GearFactor);
        }
        Vector3 localEulerAngles2;
        localEulerAngles2.x = (localEulerAngles2.y = 0f);
        localEulerAngles2.z = gearPointerAngleZ;
        gearPointer.transform.localEulerAngles = localEulerAngles2;
    }

    public void GearChanging() {
        // Gear n spans speed ratios n/5 to (n+1)/5, shifting at most one gear each way per call;
        // at ratio 0.45 in gear 1, the upper bound 0.4 is passed and it moves to gear 2.
        float num = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float num2 = 1f / NoOfGears * (m_GearNum + 1);
        float num3 = 1f / NoOfGears * m_GearNum;
        if (m_GearNum > 0 && num < num3) {
            m_GearNum--;
        }
        if (m_GearNum < NoOfGears - 1 && num > num2) {
            m_GearNum++;
        }
    }

    private static float CurveFactor(float factor) {
        // Ease-out curve: 0.4 gives 1 - 0.36 = 0.64.
        return 1f - (1f - factor) * (1f - factor);
    }

    public static float ULerp(float from, float to, float value) {
        return (1f - value) * from + value * to;
    }

    private void CalculateGearFactor() {
        // Position within the current gear's band, smoothed at 5 per second; ratio 0.5 in gear 2
        // (band 0.4 to 0.6) gives 0.5.
        float value = Mathf.InverseLerp(0.2f * m_GearNum, 0.2f * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, value, Time.deltaTime * 5f);
    }

    private void CalculateRevs() {
        CalculateGearFactor();
        float num = (float)m_GearNum / NoOfGears;
        float b = ULerp(0f, 1f, CurveFactor(num));
        float b2 = ULerp(1f, 1f, num);
        // b2 is always 1, so revs run from the eased gear start up to 1; gear 2 at factor 0.5
        // gives 0.64 + 0.5 * 0.36 = 0.82.
        Revs = ULerp(b, b2, m_GearFactor);
    }

    private void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "AI") {
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
            // Objects tagged "AI" must carry CarAI; both speeds are units per second, so 30
            // against 12 beats the 15 margin and ends the run.
            float speed = col.gameObject.GetComponent<CarAI>().speed;
            if (this.speed - speed > 15f) {
                SoundManager.Instance.PlayAudio("Collsion", transform.position);
                GameMgr.Instance.over = true;
                GameMgr.Instance.CarCollision();
            }
        }
        if (col.gameObject.tag == "Wall") {
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
            // Only the contact's x is kept; height and forward offset are fixed, so the emitter
            // moves sideways to the impact.
            Vector3 localPosition = transform.InverseTransformPoint(col.contacts[0].point);
            localPosition.y = 0.85f;
            localPosition.z = 3.549988f;
            crashEmitter.transform.localPosition = localPosition;
            crashEmitter.SetActive(true);
        }
    }

    private void OnCollisionStay(Collision col) {
        if (col.gameObject.tag == "Wall") {
            timer += Time.deltaTime;
            // Repeats the scrape sound once per 10 units travelled, every 0.5 seconds at speed 20.
            if (timer > 10f / speed) {
                SoundManager.Instance.PlayAudio("ZQ", transform.position);
                timer -= 10f / speed;
            }
        }
    }

    public void OpenAudioSource(bool b) {
        lineCarAudio.enabled = b;
        if (b && !lineCarAudio.source.isPlaying) {
            lineCarAudio.source.Play();
        }
    }

    protected void SetupCrashFire() {
        GameObject gameObject = Instantiate(crashEmitterPrefab);
        gameObject.transform.parent = transform;
        gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        gameObject.transform.localPosition = Vector3.zero;
        crashEmitter = gameObject;
        crashEmitter.SetActive(false);
    }

    protected void StopCrashFire() {
        crashEmitter.SetActive(false);
    }

    private void OnCollisionExit(Collision collisionInfo) {
        // Cancelling first means only the latest exit's 0.3 second timer hides the emitter,
        // whatever collider left.
        CancelInvoke("StopCrashFire");
        Invoke("StopCrashFire", 0.3f);
    }
}
