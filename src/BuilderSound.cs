/*
 * Component holding a sound type byte and an array of audio sources.
 */
using UnityEngine;

public class BuilderSound : MonoBehaviour {
    public byte type;

    public AudioSource[] sources;

    public void Build(AssetMainM asset) {
    }
}
