/*
 * Checks colliders entering its trigger for the "AI" tag, then does nothing.
 */
using UnityEngine;

public class ScoreTrigger : MonoBehaviour {
    private void OnTriggerEnter(Collider col) {
        if (col.tag == "AI") {
        }
    }
}
