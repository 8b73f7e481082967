/*
 * On Start, registers itself with the parent PlayerEffects so horn actions can reach its
 * AnimControl.
 */
using UnityEngine;

public class EffectsAnim : MonoBehaviour {
    public AnimControl animControl;

    void Start () {
        PlayerEffects playerEffects = GetComponentInParent<PlayerEffects> ();
        playerEffects.effectsAnim = this;
    }
}
