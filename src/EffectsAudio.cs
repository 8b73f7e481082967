/*
 * Gives a racing body its sounds. Awake clones the shared AudioSources prefab under this object,
 * registers with the parent RacingBody and loads one engine sound for each entry in audios. The
 * other methods map events to fixed general slots: gear 0, horn 1, hit 2, crash 3, skid 4 and
 * brake 5. Engine pitch goes to custom slot 0.
 */
using UnityEngine;

public class EffectsAudio : MonoBehaviour {
    public byte[] audios;
    private AudioSources audioSources;

    private void Awake() {
        GameObject g = Instantiate (Singleton<MnAssets>.ins.audioSources);
        g.transform.SetParent (transform);
        g.transform.Reset ();

        audioSources = g.GetComponent<AudioSources> ();

        RacingBody parent = GetComponentInParent<RacingBody> ();
        parent.effectsAudio = this;

        SetAllAudio ();
    }

    public void SetAllAudio() {
        Debug.Log ("SetAllAudio");
        // Index i is the custom source slot and audios[i] is the sound id, so audios must be no
        // longer than customAudio.
        for (byte i = 0; i < audios.Length; i++) {
            audioSources.SetAudio (i, audios [i]);
        }
    }

    public void EnginePitch(float value) {
        audioSources.customAudio [0].Pitch (value);
    }

    public void GearSound() {
        audioSources.generalAudio [0].Play ();
    }

    public void HornSound() {
        audioSources.generalAudio [1].Play ();
    }

    public void HitSound() {
        audioSources.generalAudio [2].Play ();
    }

    public void CrashSound() {
        audioSources.generalAudio [3].Play ();
    }

    public void SkidSound(bool value) {
        audioSources.generalAudio [4].Activate (value);
    }

    /// <summary>
    /// Only true has an effect; false leaves slot 5 as it is.
    /// </summary>
    public void SpeedBreak(bool value) {
        if (value) {
            audioSources.generalAudio [5].ActivateWay (false, true);
        }
    }

    public void BrakeSound(bool value) {
        audioSources.generalAudio [5].Activate (value);
    }

}
