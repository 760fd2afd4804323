/*
 * Keeps the mute and mirror settings in PreviewLabs.PlayerPrefs. Setting mute saves the value,
 * then applies it to every source in audioList and to the music source. SetUseMirrors toggles the
 * current car's back camera, so GameMgr.lineCarControl must be set first.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetManager : Single<SetManager>
{
    public List<AudioSource> audioList = new List<AudioSource>();

    public bool SoundMute
    {
        get { return PreviewLabs.PlayerPrefs.GetBool("Mute"); }
        set
        {
            PreviewLabs.PlayerPrefs.SetBool("Mute", value);
            // sources of races already left are destroyed
            foreach (AudioSource source in audioList)
            {
                if (source != null)
                {
                    source.mute = value;
                }
            }
            SoundManager.Instance.musicAudioSource.mute = value;
        }
    }

    public bool UseMirrors
    {
        // Mirrors default to on when never saved.
        get { return PreviewLabs.PlayerPrefs.GetBool("Mirrors", true); }
        set { PreviewLabs.PlayerPrefs.SetBool("Mirrors", value); }
    }

    public void SetUseMirrors(bool on)
    {
        GameMgr.Instance.lineCarControl.backCamera.SetActive(on);
    }
}
