/*
 * Audio asset record that holds a clip and the pitch to play it at, which defaults to 1.
 */
using UnityEngine;

public class AssetAudio : AssetBaseM {
    public AudioClip clip;
    public float pitch = 1f;
}
