/*
 * Collects driving input from keyboard, on-screen buttons, device tilt or a steering-wheel widget
 * and passes it to LineCarControl.Move on every physics step. The saved "ControlType" preference
 * picks the visible control and the steering source: 0 tilt, 1 arrow buttons, 2 wheel. Start waits
 * a frame before finding the car, and Update and FixedUpdate do nothing until it is found. Within
 * Update, tilt, wheel and arrow steering run after the keyboard and overwrite its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSystem : MonoBehaviour {
    /// <summary>
    /// Set in Start and cleared in OnDestroy; null before Start runs.
    /// </summary>
    public static InputSystem inputSystem;

    public InputType controllType;

    private LineCarControl lineCarControl;

    private float motorInput;

    private float steerInput;

    /// <summary>
    /// 0 or 1, passed to Move as the brake flag.
    /// </summary>
    private int handBrake;

    private bool reversing;

    [Header("Visuals")]
    public Image reverseImage;

    public Sprite reverseOffSprite;

    public Sprite reverseOnSprite;

    [Header("Components")]
    public SteeringWheel steeringWheel;

    private bool sWheelControl;

    public GameObject wControll;

    public GameObject aControll;

    public GameObject gControll;

    private Vector3 curAc;

    private float accelAxis;

    private bool accelInput;

    private bool arrowInput;

    [Header("Accelerometer")]
    public float accelSensibility = 10f;

    public float accelSmooth = 0.5f;

    [HideInInspector]
    public bool left;

    [HideInInspector]
    public bool right;

    private VehicleHorn hornComponent;

    private CameraManager camManager;

    public void SwitchController() {
        sWheelControl = false;
        arrowInput = false;
        accelInput = false;
        if (PlayerPrefs.GetInt("ControlType") == 0) {
            wControll.SetActive(false);
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        if (PlayerPrefs.GetInt("ControlType") == 1) {
            wControll.SetActive(false);
            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }
        if (PlayerPrefs.GetInt("ControlType") == 2) {
            wControll.SetActive(true);
            aControll.SetActive(false);
            gControll.SetActive(false);
            sWheelControl = true;
        }
    }

    private System.Collections.IEnumerator Start() {
        inputSystem = this;
        hornComponent = GetComponent<VehicleHorn>();
        camManager = GetComponent<CameraManager>();
        SwitchController();
        // Defers the search for LineCarControl until the end of the first frame.
        yield return new WaitForEndOfFrame();
        lineCarControl = FindObjectOfType<LineCarControl>();
        controllType = InputType.Mobile;
    }

    private void Update() {
        if (!lineCarControl) {
            return;
        }
        if (controllType == InputType.Mobile) {
            if (Input.GetKeyDown(KeyCode.W)) {
                motorInput = 1f;
            }
            if (Input.GetKeyUp(KeyCode.W)) {
                motorInput = 0f;
            }
            if (Input.GetKeyDown(KeyCode.S)) {
                handBrake = 1;
            }
            if (Input.GetKeyUp(KeyCode.S)) {
                handBrake = 0;
            }
            // the arrow buttons steer from the last frame's value; the keys' axis takes over while pressed
            if (!arrowInput || Input.GetAxis("Horizontal") != 0f) {
                steerInput = Input.GetAxis("Horizontal");
            }
            if (Input.GetKeyDown(KeyCode.R)) {
                reversing = !reversing;
                if (reverseImage) {
                    if (reversing) {
                        reverseImage.sprite = reverseOnSprite;
                    } else {
                        reverseImage.sprite = reverseOffSprite;
                    }
                }
            }
            // HornOn is called every frame H is held; releasing H or Space turns it off.
            if (Input.GetKey(KeyCode.H)) {
                hornComponent.HornOn();
            }
            if (Input.GetKeyUp(KeyCode.H) || Input.GetKeyUp(KeyCode.Space)) {
                hornComponent.HornOff();
            }
            if (Input.GetKeyDown(KeyCode.C)) {
                camManager.NextCam();
            }
        }
        if (accelInput) {
            // Low-pass filter on tilt: with accelSmooth 0.5 and a 0.02 second frame, 4% of the new
            // reading enters each frame.
            curAc = Vector3.Lerp(curAc, Input.acceleration - Vector3.zero, Time.deltaTime / accelSmooth);
            accelAxis = Mathf.Clamp(curAc.x * accelSensibility, -1f, 1f);
            steerInput = accelAxis;
            // The 1.5 factor exceeds Move's -1..1 clamp, so full lock comes at a tilt x of about
            // 0.067 instead of 0.1 with the default sensibility.
            steerInput = steerInput * 1.5f;
        }
        if (sWheelControl) {
            steerInput = steeringWheel.GetClampedValue();
        }
        if (arrowInput) {
            // left and right are set from outside; if both are true, both eases run and partly
            // cancel.
            if (left) {
                steerInput = Mathf.Lerp(steerInput, -1f, Time.deltaTime * 5f);
            }
            if (right) {
                steerInput = Mathf.Lerp(steerInput, 1f, Time.deltaTime * 5f);
            }
            if (!left && !right) {
                steerInput = Mathf.Lerp(steerInput, 0f, Time.deltaTime * 5f);
            }
        }
    }

    private void FixedUpdate() {
        if (lineCarControl) {
            lineCarControl.Move(steerInput, motorInput, handBrake);
        }
    }

    public void Throttle() {
        if (!reversing) {
            motorInput = 1f;
        } else {
            // Move clamps throttle to 0..1, so this -1 acts like a released throttle.
            motorInput = -1f;
        }
    }

    public void ThrottleRelease() {
        if (controllType == InputType.Mobile) {
            motorInput = 0f;
        }
    }

    public void Steer(bool state) {
        if (state) {
            // One easing step per call at 10 per second, so it must be called every frame to reach
            // full lock.
            steerInput = Mathf.Lerp(steerInput, 1f, Time.deltaTime * 10f);
        } else {
            steerInput = Mathf.Lerp(steerInput, -1f, Time.deltaTime * 10f);
        }
    }

    public void SteerRelease() {
        // controllType becomes Mobile only once Start has passed its frame wait, so releases
        // before then are ignored.
        if (controllType == InputType.Mobile) {
            steerInput = 0f;
        }
    }

    public void Brake(bool state) {
        if (state) {
            handBrake = 1;
        } else {
            handBrake = 0;
        }
    }

    public void Accel(bool state) {
        if (state) {
            motorInput = 1f;
        } else {
            motorInput = 0f;
        }
    }

    public void ToggleReversing() {
        reversing = !reversing;
        if (reversing) {
            // Unlike the R key path, reverseImage is not checked here, so it must be assigned.
            reverseImage.sprite = reverseOnSprite;
        } else {
            reverseImage.sprite = reverseOffSprite;
        }
    }

    private void OnDestroy() {
        inputSystem = null;
    }
}
