/*
 * Places a copy of the light asset chosen by type at each mount point, removing earlier copies
 * first. Awake allocates one slot per point before building. The asset is deactivated during
 * cloning so copies awaken only after being parented and reset.
 */
using UnityEngine;

public class BuilderLight : MonoBehaviour {
    public byte type;
    public Transform[] points;
    private GameObject[] objs;

    private void Awake() {
        objs = new GameObject[points.Length];
        Build (Singleton<MnAssets>.ins.dbLights.GetByID (type));
    }

    public void Build(AssetMainM asset) {
        GameObject a = asset.gameObject;
        a.SetActive (false);

        for (int i = 0; i < points.Length; i++) {
            Destroy (objs[i]);
            objs[i] = Instantiate (a);
            objs[i].transform.SetParent (points[i].transform);
            objs[i].transform.Reset ();

            objs[i].SetActive (true);
        }

        a.SetActive (true);
    }
}
