using UnityEngine;

public class ScoreTirgger : MonoBehaviour {
    private void OnTriggerEnter(Collider col) {
        if (col.tag == "AI") {
        }
    }
}
