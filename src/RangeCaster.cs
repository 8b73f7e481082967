/*
 * Each physics step, casts a ray from this object along the forward direction captured at Awake.
 * It stores the distance to the first hit on the masked layers, or 150 when nothing is hit within
 * 150. TrafficGuide compares these distances to pick a lane.
 */
using UnityEngine;

public class RangeCaster : MonoBehaviour {
    public LayerMask mask;
    public float distance = 150f;
    private RaycastHit hit; 
    private Ray ray;

    private void Awake() {
        ray.direction = transform.forward;
    }

    private void FixedUpdate() {
        ray.origin = transform.position;
        if (Physics.Raycast(ray, out hit, 150f, mask)) {
            distance = hit.distance;
        } else {
            distance = 150;
        }
    }
}
