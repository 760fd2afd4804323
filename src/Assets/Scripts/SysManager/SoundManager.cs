/*
 * Builds a looping music source and an effect source on one object that survives scene loads, when
 * the singleton is constructed. Clips load by name from Resources under ResDir. Mute is read from
 * SetManager on each play, so a changed setting takes effect on the next call.
 */
using UnityEngine;

public class SoundManager : Single<SoundManager>
{
    public string ResDir = "Sounds";

    public AudioSource musicAudioSource;

    AudioSource effectAudioSource;

    public SoundManager()
    {
        GameObject go = new GameObject("SoundManager");
        Object.DontDestroyOnLoad(go);
        musicAudioSource = go.AddComponent<AudioSource>();
        musicAudioSource.loop = true;
        effectAudioSource = go.AddComponent<AudioSource>();
    }

    public void PlayAudio(string name)
    {
        if (!SetManager.Instance.SoundMute)
        {
            effectAudioSource.PlayOneShot(Resources.Load<AudioClip>(ResDir + "/" + name));
        }
    }

    public void PlayAudio(string name, Vector3 position)
    {
        PlayAudio(name);
    }

    public void PlayBGM(string name)
    {
        musicAudioSource.clip = Resources.Load<AudioClip>(ResDir + "/" + name);
        PlayBGM();
    }

    public void PlayBGM()
    {
        // Playing music while muted stops it instead.
        if (SetManager.Instance.SoundMute)
        {
            musicAudioSource.Stop();
        }
        else
        {
            musicAudioSource.Play();
        }
    }
}
