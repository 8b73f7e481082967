/*
 * Drives an AI racing body. Every physics step it sets throttle from trigger counters and steering
 * from a guide object. Start clones the guide prefab and points it at this bot, so each bot has
 * its own guide. Without a parent RacingBody the component disables itself.
 */
using UnityEngine;

public class BotDriver : MonoBehaviour {
	public float gas;
	public float dir;

    public ColliderCounter colN;
    public ColliderCounter colBr;
    public ColliderCounter colL;
    public ColliderCounter colR;

    public TrafficGuide guide;

	private RacingBody racingCar;

	private void Start() {
		racingCar = GetComponentInParent<RacingBody> ();
		if (!racingCar) {
			enabled = false;
            return;
		}

        GameObject g = Instantiate(guide.gameObject);
        guide = g.GetComponent<TrafficGuide>();

        guide.botCar = transform;
	}

	private void FixedUpdate() {
        Vertical();
        Horizontal();
	}

    private void Vertical() {
        if (colN.colCount == 0) {
            gas = 1f;
        } else {
            gas = 0f;
        }

        // A clear range below 15 units, or anything inside the brake trigger, forces gas to -1
        // whatever the front counter says.
        if (guide.maxRangeOfAll < 15) {
            gas = -1f;
        }

        if (colBr.colCount != 0) {
            gas = -1;
        }

        racingCar.gas = gas;
    }

    private void Horizontal() {
        // Example: guide at x 3 with the car at x 1.2 gives 1.8, which is clamped to 1; if the
        // right counter is occupied it becomes 0, otherwise the body receives half, 0.5.
        dir = Mathf.Clamp(guide.targetX - racingCar.transform.position.x, -1f, 1f);

        if (dir < 0f && colL.colCount != 0) {
            dir = 0f;
        } else if (dir > 0f && colR.colCount != 0) {
            dir = 0f;
        }

		racingCar.dir = dir * 0.5f;
    }
}
