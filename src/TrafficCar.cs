/*
 * Drives AI traffic. ColliderCounter tracks how many colliders sit in a trigger, and TrafficCar
 * uses such counters to slow down behind obstacles and to pick a clear side lane. Each physics
 * step, Steer adds a sideways pull toward targetX and Drive adds forward speed before writing the
 * sum to the rigidbody. A coroutine proposes lane changes once a second.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each enter adds one and each exit subtracts one, so zero means the trigger is clear.
/// </summary>
public class ColliderCounter : MonoBehaviour {
    public int colCount = 0;

    private void OnTriggerEnter(Collider other) {
        colCount++;
    }

    private void OnTriggerExit(Collider other) {
        colCount--;
    }
}

public class TrafficCar : MonoBehaviour {
    public Vector3 velocity;
    private Vector3 localVelocity;
    public Rigidbody rigid;

	public float minSpeed = 35f;
	public float defSpeed = 45f;
	public float maxSpeed = 60f;

    public int steerChange = 25;

    public ColliderCounter colF;
    public ColliderCounter[] sideCol;

    public bool isSteering;
    public float targetX;

    public GameObject[] lightGroup;

	private void Awake() {
        lightGroup[0].SetActive(true);
        lightGroup[1].SetActive(false);
        lightGroup[2].SetActive(false);
        RandomLight();
	}

    private void RandomLight() {
        if (Singleton<MnRoom>.ins.raceMode != Mode.Single) {
            lightGroup[0].SetActive(true);
            int lightPass = Random.Range(0, 6);
            if (lightPass==1) {
                lightGroup[1].SetActive(true);
                lightGroup[2].SetActive(true);
            }
        }
    }

    private void Start() {
		defSpeed = Random.Range (defSpeed, maxSpeed);

        velocity.z = defSpeed;
        targetX = transform.position.x;

        StartCoroutine(CheckSteer());
    }

    private void FixedUpdate() {
        // Reset each step because Steer and Drive both add to it.
        localVelocity = Vector3.zero;
        Steer();
        Drive();
    }

    private void Drive() { 
        if (colF.colCount > 0) {
            // Lerp by deltaTime closes part of the gap each step: 45 toward 35 with deltaTime 0.02
            // gives 44.8.
            velocity.z = Mathf.Lerp(velocity.z, minSpeed, Time.deltaTime);
        } else {
            velocity.z = Mathf.Lerp(velocity.z, defSpeed, Time.deltaTime);
        }

        localVelocity += transform.forward * velocity.z * 0.5f;
        rigid.velocity = localVelocity;
    }

    private void Steer() {
        // Example: target 3 with the car at 2 gives 0.5. Once the result is under 0.02, meaning
        // closer than 0.04, the car snaps to targetX and the lane change ends.
        velocity.x = (targetX - transform.position.x) * 0.5f;

        if (Mathf.Abs(velocity.x) > 0.02f) {
            localVelocity.x += velocity.x;
        } else {
            Vector3 pos = transform.position;
            pos.x = targetX;
            transform.position = pos;
            isSteering = false;
        }

        lightGroup[1].SetActive(velocity.x < -0.3f);
        lightGroup[2].SetActive(velocity.x > 0.3f);
    }

    private IEnumerator CheckSteer() {
        yield return new WaitForSeconds(1f);
        while (true) {
            if (!isSteering) {
                int colNo = Random.Range(0, 2);
                // Picks one of the two side counters at random. If it is clear, it moves toward
                // that counter's x with a steerChange percent chance.
                if (sideCol[colNo].colCount == 0 && Random.Range(0, 100) < steerChange) {
                    isSteering = true;
                    targetX = sideCol[colNo].transform.position.x;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Pausing stops FixedUpdate and makes the rigidbody kinematic; the argument must be a boxed
    /// bool.
    /// </summary>
    public void OnGamePause(object value) {
        bool isPaused = (bool)value;
        enabled = !isPaused;
        rigid.isKinematic = isPaused;
    }
}
