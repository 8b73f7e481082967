/*
 * Runs the garage screen: the player header (money, name, membership, NOS), the buy and select
 * state for the chosen body, and small shop actions. GaragePoint calls ChangeBody after each body
 * rebuild. ChangeBody decides whether the body is usable and records the choice through
 * AssetAvaible. BuyButtonClick charges lastPrice and then re-runs ChangeBody so the buttons match
 * the new ownership. Most actions save the player afterwards.
 */
using UnityEngine;

public class GarageRoot : Singleton<GarageRoot> {
	public UILabel moneyLabel;
	public UILabel playerName;
	public UILabel nosCount;
	public UI2DSprite memberSprite;
	public UI2DSprite avatarIcon;
	public GameObject selectButton, buyButton;
	public UILabel priceLabel;
	public GameObject priceObject;
	/// <summary>
	/// "Body" or "Rider"; AssetAvaible and BuyButtonClick branch on it. ChangeBody is the only
	/// place shown that sets it.
	/// </summary>
	[HideInInspector] public string lastMenu;
	[HideInInspector] public int lastPrice;
	[HideInInspector] public AssetBody lastBody;
	[HideInInspector] public AssetRider lastRider;
	public PowersPanel powersPanel;
	/// <summary>
	/// Guards SelectButtonClick so the back-button handler is registered only once.
	/// </summary>
	bool backAdded;
	public ToggleObjects toggleObjects;
	public GameObject k300;

	void Start () {
		avatarIcon.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		UpdateAll ();
		TryShow300k ();
	}

	public void UpdateAll () {
		moneyLabel.text = "$" + Singleton<MnPlayer>.ins.playerSave.money.ToString();
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
		// memberIcons is indexed directly by the premium level, so it needs an entry for every
		// level a save can hold.
		memberSprite.sprite2D = Singleton<MnAssets>.ins.memberIcons[Singleton<MnPlayer>.ins.playerSave.premium];
		nosCount.text = "NOS: " + Singleton<MnPlayer>.ins.playerSave.nos.ToString();
	}

	public void ChangeBody (byte id) {
		lastBody = Singleton<MnAssets>.ins.dbBodies.GetByID (id) as AssetBody;
		lastMenu = "Body";
		lastPrice = lastBody.price;
		priceLabel.text = lastPrice.ToString ();
		// A body is usable if any one of these holds: it is free, it is already owned, the uCars
		// flag is set, or its tier is at most the premium level. For example, a tier 1 body is
		// usable with premium 2 even when unowned. Only when all of them fail is the buy button
		// shown.
		if ( lastPrice == 0 ) {
			AssetAvaible (true);
		} else if ( Singleton<MnAssets>.ins.assetSave.bodies.Get (lastBody.id) ) {
			AssetAvaible (true);
		} else if ( Singleton<MnPlayer>.ins.playerSave.uCars ) {
			AssetAvaible (true);
		} else if ( lastBody.tier <= Singleton<MnPlayer>.ins.playerSave.premium ) {
			AssetAvaible (true);
		} else {
			AssetAvaible (false);
		}
		powersPanel.Set (lastBody);
	}
	
	public void ChangeRider (byte id) {
		lastRider = Singleton<MnAssets>.ins.dbRiders.GetByID (id) as AssetRider;
		Singleton<MnAssets>.ins.assetSave.lastRider = lastRider.id;
		Singleton<GaragePoint>.ins.SelectRider (id);
		Singleton<MnPlayer>.ins.Save ();
	}

	/// <summary>
	/// value true means usable. It then shows Select and hides Buy and the price, or does the
	/// reverse. It stores the current id as the last selection for the menu named in lastMenu and
	/// saves the player.
	/// </summary>
	void AssetAvaible (bool value) {
		SetBuyButton (!value);
		priceObject.SetActive (!value);
		if ( lastMenu == "Body" ) {
			Singleton<MnAssets>.ins.assetSave.lastBody = lastBody.id;
		} else if ( lastMenu == "Rider" ) {
			Singleton<MnAssets>.ins.assetSave.lastRider = lastRider.id;
		}
		Singleton<MnPlayer>.ins.Save ();
	}
	
	void SetBuyButton (bool value) {
		selectButton.SetActive (!value);
		buyButton.SetActive (value);
	}

	public void BuyButtonClick () {
		// Goes on only when AddMoney accepts the negative amount. Calling ChangeBody again after
		// marking the body owned switches the buttons to Select.
		if ( Singleton<MnPlayer>.ins.AddMoney (-lastPrice) ) {
			UpdateAll ();
			if ( lastMenu == "Body" ) {
				ArrayEx.Set<bool>(ref Singleton<MnAssets>.ins.assetSave.bodies,lastBody.id, true, false);
				ChangeBody (lastBody.id);
			}
			Singleton<MnAssets>.ins.assetSave.Save ();
		}
	}

	public void SelectButtonClick () {
		Singleton<MnAssets>.ins.assetSave.Save ();
		toggleObjects.True ();
		if ( !backAdded ) {
			backAdded = true;
			EventDelegate e = new EventDelegate(() => {
				toggleObjects.False ();
			});
			Singleton<RoomSelection>.ins.backButton.onClick.Add (e);
		}
	}

	/// <summary>
	/// The PlayerPrefs counter starts at 0, so the first call shows k300 and stores 4. Later calls
	/// count 3, 2, 1, 0, and the sixth call shows it again. The offer therefore appears once every
	/// five calls. Amazon builds skip this entirely.
	/// </summary>
	public void TryShow300k () {
		if ( MnPurchase.isAmazon ) return;
		int counter = PlayerPrefs.GetInt ("300k", 0);
		if ( counter == 0 ) { k300.SetActive (true); counter = 5; }
		counter--;
		PlayerPrefs.SetInt ("300k", counter);
	}

	public void TryBuyNOS () {
		// Costs 2500 money for 10 NOS. Nothing changes if AddMoney refuses.
		if ( Singleton<MnPlayer>.ins.AddMoney (-2500) ) {
			Singleton<MnPlayer>.ins.playerSave.nos += 10;
			Singleton<MnPlayer>.ins.Save();
			UpdateAll ();
		}
	}

	public void WatchVideo () {
		Singleton<MnUnity>.ins.TryShowRewarded ();
		UpdateAll();
	}
}
