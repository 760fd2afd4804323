/*
 * Plays a looping engine clip whose pitch follows LineCarControl.Revs every frame, plus an offset
 * p that LineCarControl.Move eases up while accelerating and back to 0 otherwise. The source
 * starts at a random point in the clip and follows the saved "Mute" preference.
 */
using UnityEngine;
using PreviewLabs;

public class LineCarAudio : MonoBehaviour {
    public AudioClip m_AudioClip;

    private LineCarControl lineCarControl;

    public AudioSource source;

    public float pitchMultiplier = 1f;

    public float pitchMin = 1f;

    public float pitchMax = 2f;

    private float pitch;

    public float highPitchMultiplier = 0.25f;

    public float maxRolloffDistance = 500f;

    public float dopplerLevel = 1f;

    public bool useDoppler = true;

    public float p;

    private void Awake() {
        lineCarControl = GetComponent<LineCarControl>();
        SetUpEngineAudioSource(m_AudioClip);
    }

    private void Update() {
        pitch = LineCarControl.ULerp(pitchMin, pitchMax, lineCarControl.Revs);
        pitch = Mathf.Min(pitchMax, pitch);
        // With defaults, Revs 0.5 gives pitch 1.5, so 1.5 * 1 * 0.25 + p = 0.375 + p.
        source.pitch = pitch * pitchMultiplier * highPitchMultiplier + p;
    }

    private void SetUpEngineAudioSource(AudioClip clip) {
        source.clip = clip;
        source.volume = 1f;
        source.loop = true;
        source.time = Random.Range(0f, clip.length);
        source.Play();
        source.minDistance = 5f;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0f;
        source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    /// <summary>
    /// Must be run with StartCoroutine; dips volume to 0.7 for 0.3 seconds.
    /// </summary>
    public System.Collections.IEnumerator Chanage() {
        source.volume = 0.7f;
        yield return new WaitForSeconds(0.3f);
        source.volume = 1f;
    }
}
