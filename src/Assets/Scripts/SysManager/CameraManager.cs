/*
 * Activates the camera whose index matches the CameraType and deactivates all others. The last
 * instance to wake is published in the static cameraManager.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager cameraManager;

    // one per CameraType, in its order
    public GameObject[] cameras;

    int current;

    void Awake()
    {
        cameraManager = this;
    }

    public void ActivateCam(CameraType type)
    {
        current = (int)type;
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetActive(i == current);
        }
    }

    public void NextCam()
    {
        // With three cameras, index 2 steps to (2+1)%3 = 0.
        ActivateCam((CameraType)((current + 1) % cameras.Length));
    }
}
