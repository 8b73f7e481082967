/*
 * Handles a racing body's collision sounds and its networked horn and NOS effects. Horn and NOS
 * send RPCs to all clients, including this one, so each client plays the effects on its own copy.
 * EffectsLight and EffectsAnim fill in their fields in their Start methods, so a horn must not
 * arrive before they register.
 */
using UnityEngine;

public class PlayerEffects : MonoBehaviour {
    [HideInInspector]
    private RacingBody racingCar;

    [HideInInspector]
    public EffectsLight effectsLight;

    [HideInInspector]
    public EffectsAnim effectsAnim;

    private PhotonView photonView;

    private Coroutine lastCoroutine;

    private void Awake() {
        racingCar = GetComponentInParent<RacingBody> ();
        photonView = GetComponent<PhotonView> ();
    }

    private void OnCollisionEnter(Collision collision) {
        racingCar.effectsAudio.HitSound();
        // Only the collider of the last contact point decides whether the hit was a traffic car.
        string colName = collision.contacts[collision.contacts.Length - 1].otherCollider.name;
		// Every hit plays the hit sound. A traffic car hit at forward speed above 50 also crashes,
		// and only the owning client resets the miss combo and, in single mode, reports the crash.
		if (colName == "TrafficCar" && racingCar.velocity.z > 50) {
            racingCar.effectsAudio.CrashSound();
            if (photonView.isMine) {
                Singleton<NearColliders>.ins.Crash();
                if (Singleton<MnRoom>.ins.raceMode == Mode.Single) {
                    Singleton<MnDebug>.ins.Log("Destroy");
                    SingletonP<MnClient>.ins.ClientCrash();
                }
            }
        }
    }

    public void Horn() {
        photonView.RPC ("rHorn", PhotonTargets.All);
    }

    [PunRPC]
    private void rHorn() {
        racingCar.effectsAudio.HornSound();
        // Stopping the previous blink stops two blink coroutines from toggling the spot light
        // against each other.
        if (lastCoroutine != null) {
            StopCoroutine(lastCoroutine);
        }
        lastCoroutine = StartCoroutine(effectsLight.LightsSpotSignal());
        effectsAnim.animControl.HornAnim();
    }

    public void NOS(bool value) {
        photonView.RPC ("rNOS", PhotonTargets.All, value);
    }

    [PunRPC]
    private void rNOS(bool value) {
        racingCar.NOS(value);
    }

}
