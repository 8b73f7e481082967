/*
 * Sets the object to startState on Awake, then flips its active state after delay seconds and
 * again every toggleTime seconds by scheduling itself anew.
 */
using UnityEngine;

public class ToggleCoroutine : MonoBehaviour {
    public bool startState;
    public float delay = 1f;
    public float toggleTime = 1f;

    private void Awake() {
        gameObject.SetActive (startState);
        Invoke ("Invoke", delay);
    }

    private void Invoke() {
        gameObject.SetActive (!gameObject.activeSelf);
        Invoke ("Invoke", toggleTime);
    }
}
