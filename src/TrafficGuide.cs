/*
 * Picks a lane for a bot. This object follows the bot's z each physics step. Steer chooses the
 * range caster with the longest clear distance, storing its x as targetX and that distance as
 * maxRangeOfAll. A new choice is made at start and whenever the chosen caster's distance drops
 * below rangeMin.
 */
using UnityEngine;
using System.Collections;

public class TrafficGuide : MonoBehaviour {
    public Transform botCar;
    public float rangeMin = 50f;
    public float maxRangeOfAll = 75f;

    public float targetX;

    public RangeCaster[] rangeCasters;
    private int lastSelection;

    private Vector3 tempPos;

    private void Start() {
        targetX = botCar.position.x;
        transform.position = new Vector3(0f, 0.5f, 0f);
        StartCoroutine(Routine());
    }

    private void FixedUpdate() {
        tempPos = transform.position;
        tempPos.z = botCar.position.z;
        transform.position = tempPos;

        if (rangeCasters[lastSelection].distance < rangeMin) {
            Steer();
        }
    }

    private IEnumerator Routine() {
        Steer();
        yield return new WaitForSeconds(1f);
    }

    private void Steer() {
        maxRangeOfAll = 0f;
        float curRange = 0f;

        for (int i = 0; i < rangeCasters.Length; i++) {
            curRange = rangeCasters[i].distance;

            // Strict greater-than keeps the first of equal distances; if every caster reports 0,
            // targetX and the selection stay unchanged.
            if (curRange > maxRangeOfAll) {
                maxRangeOfAll = curRange;
                lastSelection = i;

                targetX = rangeCasters[i].transform.position.x;
            }
        }
    }  
}
