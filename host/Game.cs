// Host start-up: registers the five scenes, lays out splash and init, and holds the layout helpers.
using System;
using UnityEngine;

public static partial class Game
{
	/// <summary>
	/// The engine host, the prefab cache and the quit flag are all reset, so a second Start
	/// rebuilds everything. EngineHost.Boot runs only after all five scenes are registered.
	/// </summary>
	public static void Start()
	{
		EngineHost.Reset();
		Prefabs.Clear();
		Commands.Quitted = false;
		int seed;
		// The seed falls back to 1 when GAME_SEED is unset or not an integer, so an unset seed
		// still gives repeatable random values.
		if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out seed)) seed = 1;
		UnityEngine.Random.InitState(seed);
		// The numeric name prefixes line up with the levelNo values given to LoaderHelper here: 1
		// for the init scene and 2 for the main menu.
		EngineHost.AddScene("0_Splash", Splash);
		EngineHost.AddScene("1_Init", Init);
		EngineHost.AddScene("2_MainMenu", MainMenu);
		EngineHost.AddScene("3_Garage", Garage);
		EngineHost.AddScene("4_Race", Race);
		EngineHost.Boot();
	}

	static void Splash()
	{
		GameObject g = Go("Splash");
		LoaderHelper l = g.AddComponent<LoaderHelper>();
		l.levelNo = 1;
		// On start the splash object calls LoadLevelNoU with levelNo 1.
		g.AddComponent<SingleEventTrigger>().start.Add(D(l, "LoadLevelNoU"));
	}

	static void Init()
	{
		// Prefabs are built first because the MnAssets fields below are read from Prefabs.p. A
		// garage built later also reads Prefabs.p.rider.
		Prefabs.Build();
		Prefabs p = Prefabs.p;
		Mgr<MnApplication>().targetFPS = 60;
		Mgr<MnDebug>().debugMode = true;
		MnAssets a = Mgr<MnAssets>();
		a.baseMotor = p.baseMotor; a.mainCam = p.mainCam; a.missColliders = p.miss; a.botDriver = p.bot;
		a.floatingUI = p.floating; a.audioSources = p.audio;
		a.dbBodies = p.bodies; a.dbRiders = p.riders; a.dbLights = p.lights; a.dbExhaust = p.exhaust;
		a.dbEngineSounds = p.sounds; a.dbTraffic = p.traffic;
		a.memberIcons = new[] { new Sprite(), new Sprite(), new Sprite() };
		a.mapMin = 4; a.levels = new byte[] { 0, 0, 0, 0, 100 };
		a.defaultSprite = new Sprite(); a.defaultTexture = new Texture2D(64, 64);
		Mgr<MnPlayer>();
		MnSound s = Mgr<MnSound>();
		s.music = Go("Music", s.gameObject).AddComponent<AudioSource>();
		s.coinLoop = Go("CoinLoop", s.gameObject).AddComponent<AudioSource>();
		MnLoader l = Mgr<MnLoader>();
		// The loading screen and the popup window start inactive. Their labels, sprite and
		// OK/Cancel buttons are created inside them.
		l.loadingScreens = Off(Go("LoadingScreen", l.gameObject));
		l.label = Label("LoadingLabel", l.loadingScreens);
		l.sprite = Add<UI2DSprite>("LoadingBar", l.loadingScreens);
		MnPopup pp = Mgr<MnPopup>();
		pp.window = Off(Go("PopupWindow", pp.gameObject));
		pp.text = Label("PopupText", pp.window);
		pp.infoLabel = Label("PopupInfo", pp.window);
		Button("PopupOk", pp.window, D(pp, "OK"));
		Button("PopupCancel", pp.window, D(pp, "Cancel"));
		Mgr<MnPhoton>().maxPlayers = 2;
		// Mgr adds the extra component types before T, so PhotonView and ManuelViewID already
		// exist when MnClient is added.
		MnClient c = Mgr<MnClient>(typeof(PhotonView), typeof(ManuelViewID));
		c.GetComponent<ManuelViewID>().manuelViewID = 1;
		MnRoom r = Mgr<MnRoom>();
		r.waitTime = 10;
		r.botNames = new[] { "Ayla", "Burak", "Can", "Deniz", "Emre" };
		MnInput i = Mgr<MnInput>(typeof(Gyro));
		i.gyro = i.GetComponent<Gyro>();
		Mgr<MnGyro>(); Mgr<MnFacebook>(); Mgr<MnOneSignal>(); Mgr<MnPurchase>();
		Mgr<MnUnity>().reward = 1000;
		Mgr<MnUltimate>();
		GameObject st = Go("Starter");
		LoaderHelper lh = st.AddComponent<LoaderHelper>();
		lh.levelNo = 2;
		BaseEventTrigger b = st.AddComponent<BaseEventTrigger>();
		b.delayTime = 0.5f;
		b.onCall.Add(D(lh, "LoadLevelNo"));
		// The chain runs: start fires BaseEventTrigger.Call, which has delayTime set to 0.5, and
		// its onCall list invokes LoadLevelNo with levelNo 2.
		st.AddComponent<SingleEventTrigger>().start.Add(D(b, "Call"));
	}

	/// <summary>
	/// T must declare a public instance field named dontDestroy. Otherwise GetField returns null
	/// and SetValue throws a NullReferenceException. Each call makes a new object named after the
	/// type and tagged "Singleton".
	/// </summary>
	static T Mgr<T>(params Type[] more) where T : Component
	{
		GameObject g = Go(typeof(T).Name);
		g.tag = "Singleton";
		foreach (Type t in more) g.AddComponent(t);
		T c = g.AddComponent<T>();
		typeof(T).GetField("dontDestroy").SetValue(c, true);
		return c;
	}

	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// Unity's bool conversion treats a null or destroyed parent as none, leaving the object at
		// the root. The position is always local.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static T Add<T>(string name, GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Go(name, parent, x, y, z).AddComponent<T>();
	}

	public static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	public static GameObject Button(string name, GameObject parent, params EventDelegate[] on)
	{
		UIButton b = Add<UIButton>(name, parent);
		// Delegates are appended in argument order, which is the order they run on click.
		b.onClick.AddRange(on);
		return b.gameObject;
	}

	/// <summary>
	/// The target's method is named by a string here, while the overload below wraps a direct
	/// callback such as a lambda.
	/// </summary>
	public static EventDelegate D(MonoBehaviour target, string method) { return new EventDelegate(target, method); }

	public static EventDelegate D(EventDelegate.Callback call) { return new EventDelegate(call); }

	public static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	public static TweenAlpha Tween(GameObject g)
	{
		TweenAlpha t = g.AddComponent<TweenAlpha>();
		t.duration = 0.5f;
		// The tween is created disabled with a 0.5 duration, so it does nothing until something
		// enables it.
		t.enabled = false;
		return t;
	}

	public static T Msn<T>(GameObject g, string ev, string sub) where T : MsnBase
	{
		T m = g.AddComponent<T>();
		m.eventType = ev;
		m.subType = sub;
		return m;
	}

	public static void OnPause(GameObject g, MonoBehaviour target)
	{
		// Adds an MsnEventObjU for event "OnGamePause", subtype "0", whose persistent listener
		// calls the target's own OnGamePause method.
		Msn<MsnEventObjU>(g, "OnGamePause", "0").onCall.AddPersistentListener(target, "OnGamePause");
	}

	static void MainCamera(float z)
	{
		GameObject g = Go("Camera", null, 0, 2, z);
		// The "MainCamera" tag is what Unity's Camera.main looks up. The camera sits 2 up at the
		// given z.
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
	}
}
