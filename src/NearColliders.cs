/*
 * Counts near misses and chains them into a combo. Each Miss adds to the race total, plays a
 * sound, and restarts a 3 s window shown in the game UI. A miss inside a running window raises the
 * combo count; otherwise the count restarts at 1.
 */
using UnityEngine;
using System.Collections;

public class NearColliders : Singleton<NearColliders> {
    public int serialMiss = 0;
    public float missTime = 0;

    public AudioSourceX audiosource;

    private Coroutine missTimer;

    public void Miss() {
        Singleton<MnRace>.ins.nearMiss++;
        audiosource.Play();

        if (missTime > 0) {
            serialMiss++;
        } else {
            serialMiss = 1;
        }

        Singleton<UIGame>.ins.missLabel.text = "x" + serialMiss;
        missTime = 3;

        if (missTimer != null) {
            StopCoroutine(missTimer);
        }

        missTimer = StartCoroutine(MissTimer());
    }

    /// <summary>
    /// The running timer sees zero at its next check, hides the miss display, and the next miss
    /// starts a new combo.
    /// </summary>
    public void Crash() {
        missTime = 0;
    }

    private IEnumerator MissTimer() {
        Singleton<UIGame>.ins.missObj.SetActive(true);
        while (missTime > 0) {
            // Counts down on unscaled time, so changes to the time scale do not stretch or freeze
            // the window.
            missTime -= Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        Singleton<UIGame>.ins.missObj.SetActive(false);
    }
}
