/*
 * Plays a start sequence that shows g1, g2 and g3 alone, one second each in turn, then hides the
 * whole object.
 */
using UnityEngine;

public class UIGameStart : MonoBehaviour {
    public GameObject g1;

    public GameObject g2;

    public GameObject g3;

    private void Start() {
        StartCoroutine(StartGame());
    }

    private System.Collections.IEnumerator StartGame() {
        g1.SetActive(true);
        g2.SetActive(false);
        g3.SetActive(false);
        yield return new WaitForSeconds(1f);
        g1.SetActive(false);
        g2.SetActive(true);
        g3.SetActive(false);
        yield return new WaitForSeconds(1f);
        g1.SetActive(false);
        g2.SetActive(false);
        g3.SetActive(true);
        yield return new WaitForSeconds(1f);
        // This runs about three seconds after Start, once the last step has shown.
        gameObject.SetActive(false);
    }
}
