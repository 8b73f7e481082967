/*
 * On Awake, registers itself as the rider builder of the parent BuilderAll. It applies a rider
 * asset by putting the asset's material on this object's SkinnedMeshRenderer.
 */
using UnityEngine;

public class BuilderRider : MonoBehaviour {
    private void Awake() {
        BuilderAll buildAll = GetComponentInParent<BuilderAll> ();
        buildAll.builderRider = this;
    }

    public void BuildRider(AssetMainM asset) {
        AssetRider assetRider = asset as AssetRider;
        SkinnedMeshRenderer curRider = GetComponent<SkinnedMeshRenderer> ();

        curRider.material = assetRider.mat;
    }
}
