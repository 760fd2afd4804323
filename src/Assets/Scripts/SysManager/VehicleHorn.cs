/*
 * Gives its object a looping horn sound, loaded in Awake; HornOn starts it only when not already
 * playing, so repeated calls don't restart it.
 */
using UnityEngine;

public class VehicleHorn : MonoBehaviour
{
    AudioSource hornSource;

    void Awake()
    {
        hornSource = gameObject.AddComponent<AudioSource>();
        hornSource.clip = Resources.Load<AudioClip>("Sounds/Car_Horn2");
        hornSource.loop = true;
    }

    public void HornOn()
    {
        if (!hornSource.isPlaying)
        {
            hornSource.Play();
        }
    }

    public void HornOff()
    {
        hornSource.Stop();
    }
}
