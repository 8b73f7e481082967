// Host layout of the main menu, the garage and the room selection.
using UnityEngine;

public static partial class Game
{
	static void MainMenu()
	{
		// The menu camera sits at z = -6. Every window built below starts hidden and is shown only
		// through an Open delegate.
		MainCamera(-6);
		GameObject m = Go("MainMenu");
		MnMainMenu mm = m.AddComponent<MnMainMenu>();
		mm.moneyLabel = Label("MoneyLabel", m);
		mm.playerName = Label("PlayerName", m);
		mm.memberSprite = Add<UI2DSprite>("MemberIcon", m);
		mm.avatarIcon = Add<UI2DSprite>("Avatar", m);
		Button("GarageButton", m, D(mm, "GarageButton"));
		mm.fbConnect = Button("FacebookButton", m, D(mm, "FacebookLogin"));
		// The Google button, the rankboard and the leaderboard button sit under one GooglePlay
		// object, also stored in googlePlayButton.
		GameObject gp = mm.googlePlayButton = Go("GooglePlay", m);
		mm.gConnect = Button("GoogleButton", gp, D(mm, "SocialLogin"));
		mm.rankboard = Go("Rankboard", gp);
		mm.rankLabel = Label("RankLabel", mm.rankboard);
		mm.scoreLabel = Label("ScoreLabel", mm.rankboard);
		Button("LeaderboardButton", gp, D(mm, "CheckLeaderBoard"));
		Button("WatchVideoButton", m, D(mm, "WatchVideo"));

		GameObject prem = mm.premPanel = Window("PremiumPanel", m, "ClosePremium");
		Button("PremiumButton", m, Open(prem));
		for (int i = 1; i <= 2; i++)
		{
			GameObject g = Button("Premium" + i, prem);
			PrmInfo pi = g.AddComponent<PrmInfo>();
			pi.prem = i;
			// Price is i × 3000 − 1000, giving 2000 for Silver (i = 1) and 5000 for Gold (i = 2).
			pi.price = i * 3000 - 1000;
			pi.priceLabel = Label("Price", g);
			pi.infoLabel = Label("Info", g, i == 1 ? "Silver, 30 days" : "Gold, 30 days");
			pi.lockSprite = Off(Go("Lock", g));
			pi.currentText = Label("Current", g, "CURRENT").gameObject;
			g.GetComponent<UIButton>().onClick.Add(D(pi, "TryBuy"));
		}

		GameObject shop = mm.shopWindow = Window("Shop", m, "CloseShop");
		mm.shopButton = Button("ShopButton", m, Open(shop));
		Purchase("BuyCoins", shop, "coins_10000", 10000);
		// This button's reward is 0. Its onSuccess calls uCarsSuccess on the main menu.
		Purchase("UnlockAllCars", shop, "open_allcar", 0).onSuccess.Add(D(mm, "uCarsSuccess"));
		Button("RestoreButton", shop, D(mm, "RestorePurchase"));
		mm.spOffer = Go("Offer", m);
		mm.spOfferTimer = Label("OfferTimer", mm.spOffer);
		// The offer button opens the same shop window as ShopButton.
		Button("OfferButton", mm.spOffer, Open(shop));

		GameObject sw = Window("Settings", m, "CloseSettings");
		Button("SettingsButton", m, Open(sw));
		SettingsWindow s = sw.AddComponent<SettingsWindow>();
		s.music = Toggle("MusicToggle", sw, s, "Music");
		s.effects = Toggle("EffectsToggle", sw, s, "Effects");
		s.facebook = Toggle("FacebookToggle", sw, s, "Facebook");
		s.cam = List("CamList", sw, s, "Cam", "0", "1");
		s.control = List("ControlList", sw, s, "Control", "hardware", "gyro", "button");
		s.layout = List("LayoutList", sw, s, "Layout", "left", "right");
		// The language list gets no items here, and a RefreshLanguage component is added to it.
		s.language = List("LanguageList", sw, s, "Language");
		s.language.gameObject.AddComponent<RefreshLanguage>();
		s.quality = List("QualityList", sw, s, "Quality", "basic", "low", "medium", "high");
		Button("ResetButton", sw, D(s, "ResetGame"));

		// The menu bike is the ShowBike set with a MenuBuilder pointing back at its BuilderAll.
		BuilderAll ba = ShowBike("MenuBike", null);
		ba.gameObject.AddComponent<MenuBuilder>().builderAll = ba;
	}

	static void Garage()
	{
		MainCamera(-6);
		GameObject root = Go("Garage");
		GarageRoot gr = root.AddComponent<GarageRoot>();
		GameObject ui = Go("GarageUI");
		gr.moneyLabel = Label("MoneyLabel", ui);
		gr.playerName = Label("PlayerName", ui);
		gr.nosCount = Label("NosCount", ui);
		gr.memberSprite = Add<UI2DSprite>("MemberIcon", ui);
		gr.avatarIcon = Add<UI2DSprite>("Avatar", ui);
		gr.selectButton = Button("SelectButton", ui, D(gr, "SelectButtonClick"));
		gr.buyButton = Button("BuyButton", ui, D(gr, "BuyButtonClick"));
		gr.priceObject = Go("Price", ui);
		gr.priceLabel = Label("PriceLabel", gr.priceObject);
		Button("NosButton", ui, D(gr, "TryBuyNOS"));
		Button("WatchVideoButton", ui, D(gr, "WatchVideo"));
		// The 300K offer window starts hidden and is closed by its Close300k button. No button
		// built in this method opens it.
		gr.k300 = Window("Offer300k", ui, "Close300k");
		Label("OfferText", gr.k300, "300K");
		PowersPanel pp = gr.powersPanel = Add<PowersPanel>("Powers", ui);
		pp.infos = new[] { Label("BikeName", pp.gameObject), Label("BikeTier", pp.gameObject) };
		pp.sprites = new[] { Add<UISprite>("SpeedBar", pp.gameObject), Add<UISprite>("AccelerationBar", pp.gameObject), Add<UISprite>("SteerBar", pp.gameObject) };
		pp.labels = new[] { Label("SpeedValue", pp.gameObject), Label("AccelerationValue", pp.gameObject), Label("SteerValue", pp.gameObject) };
		LoaderHelper lh = ui.AddComponent<LoaderHelper>();
		lh.levelNo = 2;
		// The home button reloads level 2, the same levelNo the init scene's Starter uses.
		Button("HomeButton", ui, D(lh, "LoadLevelNo"));

		GaragePoint pt = Add<GaragePoint>("GaragePoint", null);
		pt.builderAll = ShowBike("Bike", pt.gameObject);
		// Each lambda captures pt and steps the body index by +1 or -1.
		Button("NextBike", ui, D(() => pt.SwapBody(1)));
		Button("PrevBike", ui, D(() => pt.SwapBody(-1)));
		RidersPanel rp = Add<RidersPanel>("Riders", ui);
		rp.grid = rp.gameObject.AddComponent<UIGrid>();
		// Requires Prefabs.Build to have run, which Init does, since the rider prefab's
		// RiderButton serves as the button template.
		rp.buttonBase = Prefabs.p.rider.GetComponent<RiderButton>();

		ToggleObjects t = gr.toggleObjects = root.AddComponent<ToggleObjects>();
		// A fresh room panel is built for each garage. The ToggleObjects lists it under
		// trueObjects and the garage UI under falseObjects.
		t.trueObjects = new[] { RoomPanel() };
		t.falseObjects = new[] { ui };
	}

	public static GameObject RoomPanel()
	{
		GameObject r = Go("RoomSelection");
		RoomSelection rs = r.AddComponent<RoomSelection>();
		rs.panelAlpha = Tween(r);
		// When the panel fade finishes it calls RoomSelection.Destroy.
		rs.panelAlpha.onFinished.Add(D(rs, "Destroy"));
		rs.bgAlpha = Tween(Go("Background", r));
		rs.rooms = Go("Rooms", r);
		for (byte i = 0; i < 3; i++)
		{
			GameObject g = Button("Room" + i, rs.rooms);
			InfoRoom ir = g.AddComponent<InfoRoom>();
			ir.roomID = ir.premiumLevel = i;
			// Indexed by the byte loop variable, which also sets roomID and premiumLevel: room 0
			// costs 0, room 1 costs 500, room 2 costs 2000.
			ir.price = new[] { 0, 500, 2000 }[i];
			ir.reward = Label("Reward", g);
			ir.fee = Label("Fee", g);
			ir.feeL = ir.fee.gameObject.AddComponent<UILocalize>();
			ir.roomSprite = g.AddComponent<UI2DSprite>();
			ir.roomSprite.sprite2D = new Sprite();
			// Room 0 wires SingleRoom and rooms 1 and 2 wire JoinRoom.
			g.GetComponent<UIButton>().onClick.Add(D(ir, i == 0 ? "SingleRoom" : "JoinRoom"));
		}
		GameObject w = rs.waiting = Off(Go("Waiting", r));
		rs.playerAvatar = Add<UI2DSprite>("PlayerAvatar", w);
		rs.playerName = Label("PlayerName", w);
		rs.playerPremium = Add<UI2DSprite>("PlayerPremium", w);
		rs.opponentAvatar = Add<UI2DSprite>("OpponentAvatar", w);
		rs.opponentName = Label("OpponentName", w, "?");
		rs.opponentPremium = Add<UI2DSprite>("OpponentPremium", w);
		rs.priceLabel = Label("RoomPrice", w);
		rs.randomAlpha = Tween(Go("Searching", w));
		rs.cancelButton = Button("CancelButton", w, D(rs, "CancelWaiting"));
		// The back button gets no delegate here, only a reference on RoomSelection.
		rs.backButton = Button("BackButton", r).GetComponent<UIButton>();
		// The root is deactivated last, after all children are built, so the panel starts hidden
		// whether it is used in a scene or kept as a prefab.
		r.SetActive(false);
		return r;
	}

	/// <summary>
	/// The display bike is a subset of baseMotor's components. It has no Rigidbody, collider,
	/// drivers or floating point, and its RacingBody is disabled.
	/// </summary>
	static BuilderAll ShowBike(string name, GameObject parent)
	{
		GameObject g = Go(name, parent);
		g.AddComponent<RacingBody>().enabled = false;
		g.AddComponent<PhotonView>();
		g.AddComponent<PlayerEffects>();
		BuilderAll ba = g.AddComponent<BuilderAll>();
		ba.builderBody = Add<BuilderBody>("Body", g);
		return ba;
	}

	static GameObject Window(string name, GameObject parent, string close)
	{
		GameObject w = Off(Go(name, parent));
		// The lambda captures w, so the close button hides only its own window.
		Button(close, w, D(() => w.SetActive(false)));
		return w;
	}

	static EventDelegate Open(GameObject g) { return D(() => g.SetActive(true)); }

	static PurchaseButton Purchase(string name, GameObject parent, string id, int reward)
	{
		GameObject g = Button(name, parent);
		PurchaseButton b = g.AddComponent<PurchaseButton>();
		b.id = id;
		b.reward = reward;
		b.priceLabel = Label("Price", g);
		g.GetComponent<UIButton>().onClick.Add(D(b, "OnClick"));
		return b;
	}

	/// <summary>
	/// The holder's name drops "Toggle", e.g. "MusicToggle" becomes "Music". The ON and OFF buttons
	/// share one name, so a click by name depends on which is active or on the index given.
	/// </summary>
	static ToggleObjects Toggle(string name, GameObject parent, SettingsWindow s, string method)
	{
		GameObject g = Go(name.Replace("Toggle", ""), parent);
		ToggleObjects t = g.AddComponent<ToggleObjects>();
		// Clicking ON calls ToggleObjects.False and then the settings method, while OFF calls True
		// and then the same method.
		GameObject on = Button(name, g, D(t, "False"), D(s, method));
		Label("State", on, "ON");
		GameObject off = Button(name, g, D(t, "True"), D(s, method));
		Label("State", off, "OFF");
		t.trueObjects = new[] { on };
		t.falseObjects = new[] { off };
		return t;
	}

	static UIPopupList List(string name, GameObject parent, SettingsWindow s, string method, params string[] items)
	{
		UIPopupList l = Add<UIPopupList>(name, parent);
		l.items.AddRange(items);
		UILabel v = Label("Value", l.gameObject);
		// The value-label update comes before the settings method, so the label already shows the
		// new value when SettingsWindow runs. Items may be empty, as for the language list.
		l.onChange.Add(D(() => v.text = l.value));
		l.onChange.Add(D(s, method));
		return l;
	}
}
