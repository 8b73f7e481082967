/*
 * Builds one RiderButton per rider asset on Awake, filling in id, price, label and sprite. It
 * parents each button under this panel and stores it at the index equal to the rider's id. The
 * price tag is hidden for free riders and for riders marked true in the saved data. RiderButton
 * reaches the buttons through riderButtons by id.
 */
using UnityEngine;

public class RidersPanel : Singleton<RidersPanel> {
    public UIGrid grid;
    public RiderButton buttonBase;
    public RiderButton[] riderButtons;

    private void Awake() {
        // The array is sized by the asset count, so rider ids must run from 0 to count-1 for the
        // id-indexed store.
        riderButtons = new RiderButton[Singleton<MnAssets>.ins.dbRiders.assets.Length];

        SetRiders ();
    }

    private void SetRiders() {
        RiderButton riderButton;
        foreach (AssetRider asset in Singleton<MnAssets>.ins.dbRiders.assets) {
            riderButton = Instantiate (buttonBase.gameObject).GetComponent<RiderButton> ();

            riderButton.id = asset.id;

            riderButton.price = asset.price;
            riderButton.priceLabel.text = asset.price.ToString ();

            riderButton.buttonTexture.sprite2D = asset.buttonSprite;

            if (asset.price == 0) {
                riderButton.priceObject.SetActive (false);
            } else {
                riderButton.priceObject.SetActive (!Singleton<MnAssets>.ins.assetSave.riders.Get (asset.id));
            }

            riderButton.transform.parent = transform;
            riderButton.transform.Reset ();

            riderButtons [asset.id] = riderButton;
        }
        grid.Reposition ();
    }
}
