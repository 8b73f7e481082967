/*
 * Broadcasts a Shake effect message on every collision this object receives.
 */
using UnityEngine;

public class PlayerEffectsMain : MonoBehaviour {
    private void OnCollisionEnter(Collision collision) {
        Messenger<string>.Broadcast("Effect", "Shake");
    }
}
