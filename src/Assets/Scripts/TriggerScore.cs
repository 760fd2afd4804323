/*
 * Registers itself with GameMgr on Start. When an AI-tagged collider exits the trigger at speed 80
 * or more before game over, it adds 5 score and 14 coins, refreshes the score and plays its
 * AudioSource.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour
{

    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        GameMgr.Instance.triggerScoreCar = gameObject;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI")
        {
            if (GameMgr.Instance.currentSpeed >= 80.0f && !GameMgr.Instance.over)
            {
                GameMgr.Instance.score += 5;
                GameMgr.Instance.coins += 14;
                GameMgr.Instance.UpdateScore();
                audioSource.Play();
            }
        }
    }
}
