/*
 * Drives the rider Animator from race state: while a race singleton exists, each frame it copies
 * whether the race has started and the parent body's isNos flag into Animator bools. HornAnim
 * fires the driveActs trigger with a random driveActNo in 0..1.
 */
using UnityEngine;

public class AnimControl : MonoBehaviour {
    private Animator animator;
    private RacingBody racingBody;

    private void Awake() {
        animator = GetComponent<Animator> ();
        racingBody = GetComponentInParent<RacingBody> ();
    }

    private void Update() {
        if (Singleton<MnRace>.ins) {
            animator.SetBool ("drive", Singleton<MnRace>.ins.isStarted);
            animator.SetBool ("nos", racingBody.isNos);
        }
    }

    public void HornAnim() {
        animator.SetTrigger ("driveActs");
        animator.SetFloat ("driveActNo", Random.Range (0f, 1f));
    }
}
