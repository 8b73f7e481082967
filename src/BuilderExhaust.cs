/*
 * Spawns one copy of an exhaust asset at each mount point and controls their particle systems. On
 * Awake it registers itself in the parent EffectsBody's builderExhaust array at the slot given by
 * type. It then sizes its arrays to the point count and builds from the exhaust database if the id
 * resolves. OneShot and Emission play or stop the ParticleSystem taken from each spawned copy.
 */
using UnityEngine;

public class BuilderExhaust : MonoBehaviour {
    public byte type;
    public byte id;

    public Transform[] points;
    private GameObject[] objs;

    public ParticleSystem[] systems;

    private void Awake() {
        EffectsBody parent = GetComponentInParent<EffectsBody> ();
        ArrayEx.Set<BuilderExhaust> (ref parent.builderExhaust, type, this, false);

        objs = new GameObject[points.Length];
        systems = new ParticleSystem[points.Length];

        AssetMainM asset = Singleton<MnAssets>.ins.dbExhaust.GetByID (id);
        if (asset) {
            Build (asset);
        }
    }

    public void Build(AssetMainM asset) {
        GameObject a = asset.gameObject;
        // The asset stays inactive while it is cloned, so each copy awakens only after it is
        // parented to its point and reset.
        a.SetActive (false);

        for (int i = 0; i < points.Length; i++) {
            Destroy (objs[i]);
            objs[i] = Instantiate (a);
            objs[i].transform.SetParent (points[i].transform);
            objs[i].transform.Reset ();

            objs[i].SetActive (true);

            Destroy (systems[i]);
            systems[i] = objs[i].GetComponent<ParticleSystem> ();
        }

        a.SetActive (true);
    }

    /// <summary>
    /// Plays every stored system once, so Build must already have filled systems.
    /// </summary>
    public void OneShot() {
        for (int i = 0; i < systems.Length; i++) {
            systems [i].Play ();
        }
    }

    public void Emission(bool value) {
        Debug.Log ("Emission: " + value);
        if (value) {
            for (int i = 0; i < points.Length; i++) {
                systems [i].Play ();
            }
        } else {
            for (int i = 0; i < points.Length; i++) {
                systems [i].Stop ();
            }
        }
    }
}
