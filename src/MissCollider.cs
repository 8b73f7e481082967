/*
 * Reports a near miss to NearColliders whenever a collider named TrafficCar enters this trigger.
 */
using UnityEngine;

public class MissCollider : MonoBehaviour {
    public NearColliders nearColliders;

    private void OnTriggerEnter(Collider other) {
        if (other.name == "TrafficCar") {
            nearColliders.Miss();
        }
    }
}
