/*
 * Rider selection button. When the price tag is showing, a click spends the price through
 * AddMoney. If that returns true, it marks the rider in the saved riders array, saves, selects the
 * rider, hides the tag and refreshes the garage. Without the tag, a click only selects the rider.
 */
using UnityEngine;

public class RiderButton : MonoBehaviour {
    public byte id;

    public int price;
    public UILabel priceLabel;

    public UI2DSprite buttonTexture;

    public GameObject priceObject;

    public void OnClick() {
        if (priceObject.activeSelf) {
            if (Singleton<MnPlayer>.ins.AddMoney (-price)) {
                ArrayEx.Set<bool> (ref Singleton<MnAssets>.ins.assetSave.riders, id, true, true);
                Singleton<MnAssets>.ins.assetSave.Save ();
                Singleton<GarageRoot>.ins.ChangeRider (id);
                Singleton<RidersPanel>.ins.riderButtons [id].priceObject.SetActive (false);
                Singleton<GarageRoot>.ins.UpdateAll ();
            }
        } else {
            Singleton<GarageRoot>.ins.ChangeRider (id);
        }
    }
}
