/*
 * Holds a group of per-car custom audio sources and a group of general ones, and switches both
 * groups on or off together. On Awake it applies the current carEffect sound setting and
 * subscribes to a bool message named by eventType, so later changes to the setting toggle the
 * sources. OnDestroy unsubscribes with the same name and handler.
 */
using UnityEngine;

public class AudioSources : MonoBehaviour {
    public AudioSourceX[] customAudio;
    public AudioSourceX[] generalAudio;

    public string eventType = "CarAudio";

    private void Awake() {
        ActivateSources (Singleton<MnSound>.ins.carEffect);
        Register (true);
    }

    /// <summary>
    /// type1 picks the customAudio slot and id picks the asset from the engine-sound database; an
    /// asset that is not an AssetAudio becomes null through the as cast.
    /// </summary>
    public void SetAudio(byte type1, byte id) {
        AssetAudio asset = Singleton<MnAssets>.ins.dbEngineSounds.GetByID (id) as AssetAudio;
        customAudio [type1].SetAudio (asset);
    } 

    private void ActivateSources(bool value) {
        for (int i = 0; i < customAudio.Length; i++) {
            // Each source's Awake is called before Enable so it is set up before being switched.
            customAudio [i].Awake ();
            customAudio [i].Enable (value);
        }

        for (int i = 0; i < generalAudio.Length; i++) {
            generalAudio [i].Awake ();
            generalAudio [i].Enable (value);
        }
    }

    private void OnDestroy() {
        Register (false);
    }

    private void Register(bool value) {
        if (value) {
            Messenger<bool>.AddListener (eventType, Listener);
        } else {
            Messenger<bool>.RemoveListener (eventType, Listener);
        }
    }

    private void Listener(bool value) {
        ActivateSources (value);
    }
}
