/*
 * Replaces the body model under this transform with a new copy of an asset. The source is
 * deactivated while it is cloned, so the copy's components do not awaken until the copy is
 * parented and reset; then both are reactivated.
 */
using UnityEngine;

public class BuilderBody : MonoBehaviour {
    private GameObject curBody;

    public void BuildBody(AssetMainM asset) {
        asset.gameObject.SetActive (false);

        Destroy (curBody);
        curBody = Instantiate (asset.gameObject);
        curBody.transform.parent = transform;
        curBody.transform.Reset ();
        curBody.SetActive (true);

        asset.gameObject.SetActive (true);
    }
}
