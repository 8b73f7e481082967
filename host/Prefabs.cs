// Host assets: the prefabs and catalogues, built once and kept out of every scene.
using UnityEngine;
using static Game;

public class Prefabs
{
	/// <summary>
	/// The single built instance. It is null until Build runs, and Clear resets it.
	/// </summary>
	public static Prefabs p;
	/// <summary>
	/// Four lane centres 4 apart, shared by the traffic guide's range casters and by the race lanes
	/// and spawn points.
	/// </summary>
	public static readonly float[] Lanes = { -6, -2, 2, 6 };
	/// <summary>
	/// Traffic car bodies go on this layer, and RangeCaster masks use 1 &lt;&lt; 8 = 256 to see
	/// only them.
	/// </summary>
	public const int TrafficLayer = 8;
	public GameObject baseMotor, mainCam, miss, bot, floating, audio, road, rider, roomSel;
	public DBM0 bodies, riders, lights, exhaust, sounds, traffic;

	public static void Clear() { p = null; }

	public static void Build()
	{
		// Skips rebuilding while p exists and its baseMotor is still alive, since Unity's bool
		// check is false for a destroyed object. After Clear or a destroyed baseMotor, everything
		// is built again.
		if (p != null && p.baseMotor) return;
		p = new Prefabs();
		p.Make();
	}

	static GameObject Pre(GameObject g)
	{
		EngineHost.MarkPrefab(g);
		return g;
	}

	static DBM0 Db(params AssetMainM[] assets)
	{
		// Each catalogue is a ScriptableObject holding the given assets. Every asset's object is
		// marked as a prefab too.
		DBM0 d = ScriptableObject.CreateInstance<DBM0>();
		d.assets = assets;
		foreach (AssetMainM a in assets) Pre(a.gameObject);
		return d;
	}

	static T Asset<T>(string name, byte id) where T : AssetMainM
	{
		// The object name doubles as assetName, so an asset made as "Rider1" is found under that
		// name.
		T a = Go(name).AddComponent<T>();
		a.id = id;
		a.assetName = name;
		return a;
	}

	void Make()
	{
		// Arguments are id, name, price, tier, speed, acceleration and steer. Racer, for example,
		// costs 2000 at tier 1 with speed 0.5.
		bodies = Db(Body(0, "Scooter", 0, 0, 0.2f, 0.3f, 0.5f), Body(1, "Racer", 2000, 1, 0.5f, 0.5f, 0.6f), Body(2, "Hyper", 5000, 2, 0.8f, 0.7f, 0.8f));
		riders = Db(Rider(0, 0), Rider(1, 1000), Rider(2, 3000));
		AssetMainM light = Asset<AssetMainM>("Light", 0);
		LensFlare lf = light.gameObject.AddComponent<LensFlare>();
		lf.brightness = 1;
		light.gameObject.AddComponent<FlareAngle>().flare = lf;
		lights = Db(light);
		exhaust = Db(Exhaust(0), Exhaust(1));
		AssetAudio engine = Asset<AssetAudio>("EngineSound", 0);
		engine.clip = new AudioClip();
		sounds = Db(engine);
		// Two traffic cars with spawnRate 100 and 60.
		traffic = Db(Traffic(0, 100), Traffic(1, 60));

		audio = Go("AudioSources");
		AudioSources au = audio.AddComponent<AudioSources>();
		// One custom engine source and six general sources, all child AudioSources of one object.
		au.customAudio = new[] { X("Engine", audio) };
		au.generalAudio = new[] { X("Gear", audio), X("Horn", audio), X("Hit", audio), X("Crash", audio), X("Skid", audio), X("Brake", audio) };
		Pre(audio);

		baseMotor = Go("baseMotor");
		baseMotor.AddComponent<Rigidbody>();
		// The box is 1 × 1.5 × 2 with its centre raised 0.75, so it spans y 0 to 1.5 and sits on
		// the ground.
		Box(baseMotor, 1, 1.5f, 2, false).center = new Vector3(0, 0.75f, 0);
		RacingBody rb = baseMotor.AddComponent<RacingBody>();
		rb.enabled = false;
		rb.skidMarks = Go("SkidMarks", baseMotor);
		baseMotor.AddComponent<PhotonView>();
		baseMotor.AddComponent<MultiDriver>();
		baseMotor.AddComponent<LerpTransform>();
		baseMotor.AddComponent<PlayerEffects>();
		BuilderAll ba = baseMotor.AddComponent<BuilderAll>();
		ba.builderBody = Add<BuilderBody>("Body", baseMotor);
		ba.floatingWorld = Add<FloatingWorld>("FloatingPoint", baseMotor, 0, 2.5f, 0);
		// A pause event calls this bike's RacingBody.OnGamePause.
		OnPause(baseMotor, rb);
		Pre(baseMotor);

		mainCam = Go("mainCam");
		MnMainCam mc = mainCam.AddComponent<MnMainCam>();
		// The second camera point is left null, and only the chase point exists, 3 up and 8
		// behind.
		mc.points = new Transform[] { Go("Chase", mainCam, 0, 3, -8).transform, null };
		mc.effects = new[] { Go("Effect0", mainCam), Go("Effect1", mainCam), Go("Effect2", mainCam) };
		GameObject cam = Go("Camera", mainCam);
		cam.tag = "MainCamera";
		mc.cam = cam.AddComponent<Camera>();
		Pre(mainCam);

		miss = Go("missColliders");
		NearColliders nc = miss.AddComponent<NearColliders>();
		nc.audiosource = X("MissSound", miss);
		for (int i = 0; i < 2; i++)
		{
			// The two trigger boxes are centred at x ±2.75 and are 3 wide, so each spans 1.25 to
			// 4.25. That leaves a 0.75 gap outside the bike's ±0.5 box on each side.
			GameObject s = Go(i == 0 ? "MissLeft" : "MissRight", miss, i == 0 ? -2.75f : 2.75f, 0.75f, 0);
			Box(s, 3, 2, 4, true);
			s.AddComponent<MissCollider>().nearColliders = nc;
		}
		Pre(miss);

		// The guide is not kept in a field. It is reached only through the bot's guide reference,
		// with one RangeCaster per lane at that lane's x.
		GameObject guide = Go("TrafficGuide");
		TrafficGuide tg = guide.AddComponent<TrafficGuide>();
		tg.rangeCasters = new RangeCaster[Lanes.Length];
		for (int i = 0; i < Lanes.Length; i++)
		{
			tg.rangeCasters[i] = Add<RangeCaster>("Range" + i, guide, Lanes[i]);
			tg.rangeCasters[i].mask = 1 << TrafficLayer;
		}
		Pre(guide);
		bot = Go("botDriver");
		BotDriver bd = bot.AddComponent<BotDriver>();
		// Counter takes x, z, width and length. Near spans z 5 to 15, Brake spans 1.5 to 4.5, and
		// Left and Right sit 2.5 to each side.
		bd.colN = Counter("Near", bot, 0, 10, 1.5f, 10);
		bd.colBr = Counter("Brake", bot, 0, 3, 1.5f, 3);
		bd.colL = Counter("Left", bot, -2.5f, 0, 1.5f, 4);
		bd.colR = Counter("Right", bot, 2.5f, 0, 1.5f, 4);
		bd.guide = tg;
		Pre(bot);

		GameObject tag = Go("FloatingUI");
		tag.AddComponent<LookAtCam>();
		FloatingUI fu = tag.AddComponent<FloatingUI>();
		fu.label = Label("TagName", tag);
		fu.sprite = Add<UI2DSprite>("TagAvatar", tag);
		Pre(tag);
		floating = Go("floatingUI");
		MnFloatingUI mf = floating.AddComponent<MnFloatingUI>();
		mf.floatingCam = Add<Camera>("FloatingCam", floating);
		mf.parent = Go("Tags", floating).transform;
		// The floating UI manager's prefab is the marked tag object built above.
		mf.prefab = tag;
		Pre(floating);

		road = Go("Road");
		road.AddComponent<Road>().lenght = 100;
		// Road length is 100. The border trigger at x 15 spans z 0 to 100, and the walls at ±9.5,
		// each 3 wide, have inner faces at ±8, beyond the outer lanes at ±6.
		Box(Go("RoadBorder", road, 15, 0, 50), 2, 2, 100, true);
		Box(Go("WallLeft", road, -9.5f, 0.75f, 50), 3, 2, 100, false);
		Box(Go("WallRight", road, 9.5f, 0.75f, 50), 3, 2, 100, false);
		Pre(road);

		rider = Go("Rider");
		RiderButton rbt = rider.AddComponent<RiderButton>();
		rbt.buttonTexture = rider.AddComponent<UI2DSprite>();
		rbt.priceObject = Go("RiderPrice", rider);
		rbt.priceLabel = Label("PriceLabel", rbt.priceObject);
		rider.AddComponent<UIButton>().onClick.Add(D(rbt, "OnClick"));
		Pre(rider);

		// RoomPanel returns an inactive panel. It is kept as roomSel and given to the score panel.
		roomSel = Pre(RoomPanel());
	}

	static AssetBody Body(byte id, string name, int price, byte tier, float speed, float acc, float steer)
	{
		AssetBody a = Asset<AssetBody>(name, id);
		GameObject g = a.gameObject;
		a.price = price; a.tier = tier; a.speed = speed; a.acceleration = acc; a.steerSpeed = steer;
		g.AddComponent<EffectsBody>().innerCam = Go("InnerCam", g, 0, 1.6f, 0.2f).transform;
		// Each body has three light objects and one engine audio index, 0.
		g.AddComponent<EffectsLight>().lights = new[] { Go("Spot", g), Go("Rear", g), Go("Brake", g) };
		g.AddComponent<EffectsAudio>().audios = new byte[] { 0 };
		GameObject chassis = Go("Chassis", g);
		g.AddComponent<EffectsTilt>().body = chassis.transform;
		// Exhausts are numbered 0 and 1 for both type and id, matching the two Exhaust assets.
		for (byte t = 0; t < 2; t++)
		{
			BuilderExhaust e = Add<BuilderExhaust>("Exhaust" + t, g, 0, 0.5f, -1);
			e.type = t; e.id = t;
			e.points = new[] { Go("Point", e.gameObject).transform };
		}
		BuilderLight bl = Add<BuilderLight>("Lights", g);
		bl.points = new[] { Go("Front", bl.gameObject, 0, 1, 1).transform };
		// The rider sits under the chassis, so the transform EffectsTilt drives carries it.
		GameObject r = Go("Rider", chassis, 0, 1, 0);
		r.AddComponent<SkinnedMeshRenderer>();
		r.AddComponent<Animator>();
		r.AddComponent<BuilderRider>();
		g.AddComponent<EffectsAnim>().animControl = r.AddComponent<AnimControl>();
		return a;
	}

	static AssetRider Rider(byte id, int price)
	{
		AssetRider a = Asset<AssetRider>("Rider" + id, id);
		a.price = price;
		a.mat = new Material();
		a.buttonSprite = new Sprite();
		return a;
	}

	static AssetExhaust Exhaust(byte id)
	{
		AssetExhaust a = Asset<AssetExhaust>("Exhaust" + id, id);
		a.gameObject.AddComponent<ParticleSystem>();
		return a;
	}

	static AssetTrafficCar Traffic(byte id, int rate)
	{
		AssetTrafficCar a = Asset<AssetTrafficCar>("Traffic" + id, id);
		GameObject g = a.gameObject;
		a.spawnRate = rate;
		TrafficCar tc = g.AddComponent<TrafficCar>();
		tc.rigid = g.AddComponent<Rigidbody>();
		GameObject body = Go("TrafficCar", g, 0, 0.75f, 0);
		// The body goes on layer 8 so the lane range casters detect it. It is 2 × 1.5 × 4 at y
		// 0.75.
		body.layer = TrafficLayer;
		Box(body, 2, 1.5f, 4, false);
		// The front counter spans z 4 to 8. The side counters at x ±4 are 2 wide, spanning 3 to 5.
		tc.colF = Counter("Front", g, 0, 6, 1.5f, 4);
		tc.sideCol = new[] { Counter("Left", g, -4, 0, 2, 4), Counter("Right", g, 4, 0, 2, 4) };
		tc.lightGroup = new[] { Go("HeadLights", g), Go("SignalLeft", g), Go("SignalRight", g) };
		g.AddComponent<MeshRenderer>();
		g.AddComponent<RandomMaterial>().materials = new[] { new Material(), new Material() };
		Add<WheelSpinTraffic>("Wheels", g).speed = new Vector3(20, 0, 0);
		// A pause event calls this car's TrafficCar.OnGamePause.
		OnPause(g, tc);
		return a;
	}

	static ColliderCounter Counter(string name, GameObject parent, float x, float z, float sx, float sz)
	{
		// Every counter is a 1.5-high trigger at y 0.75, spanning 0 to 1.5 like the other boxes.
		GameObject g = Go(name, parent, x, 0.75f, z);
		Box(g, sx, 1.5f, sz, true);
		return g.AddComponent<ColliderCounter>();
	}

	static AudioSourceX X(string name, GameObject parent)
	{
		// AudioSourceX is a plain serializable class, so it is created with new rather than added
		// as a component.
		AudioSourceX x = new AudioSourceX();
		x.source = Add<AudioSource>(name, parent);
		return x;
	}
}
