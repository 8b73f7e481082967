// Host layout of the race: road, lanes, traffic spawner, HUD, controls, pause menu and score panel.
using UnityEngine;

public static partial class Game
{
	static void Race()
	{
		// Requires Prefabs.p to be built, since the lanes, the road prefab and roomSel all come
		// from it.
		float[] lanes = Prefabs.Lanes;
		GameObject race = Go("Race");
		MnRace mr = race.AddComponent<MnRace>();
		mr.racingCars = new RacingBody[2];
		// The two racers spawn at x 2 and x -2, between the lane centres.
		mr.spawnPoints = new[] { Go("SpawnPoint0", race, 2).transform, Go("SpawnPoint1", race, -2).transform };
		MnRoad road = Add<MnRoad>("Road", null);
		road.prefabs = new[] { Prefabs.p.road };
		road.effectsRatio = new[] { 100, 40, 40 };
		MnTrafficLanes tl = Add<MnTrafficLanes>("Lanes", null);
		tl.lanes = new TrafficLane[lanes.Length];
		for (int i = 0; i < lanes.Length; i++)
		{
			tl.lanes[i] = Add<TrafficLane>("Lane" + i, tl.gameObject, lanes[i]);
			// A pause event calls each lane's own OnGamePause.
			OnPause(tl.lanes[i].gameObject, tl.lanes[i]);
		}

		GameObject f = Go("FollowElement");
		f.AddComponent<FollowElement>().followOrder = 0;
		// Kinematic, so physics does not push it. Its child trigger boxes belong to this
		// rigidbody.
		f.AddComponent<Rigidbody>().isKinematic = true;
		f.AddComponent<PhotonView>().viewID = 2;
		TrafficSpawner ts = f.AddComponent<TrafficSpawner>();
		ts.spawnPoints = new TrafficSpawnPoint[lanes.Length];
		for (int i = 0; i < lanes.Length; i++)
		{
			// One spawn point per lane, 150 ahead of the follow element, each with a 2 × 2 × 4
			// trigger.
			ts.spawnPoints[i] = Add<TrafficSpawnPoint>("TrafficSpawnPoint" + i, f, lanes[i], 0, 150);
			Box(ts.spawnPoints[i].gameObject, 2, 2, 4, true);
		}
		// RoadMaker at z 50 with length 200 spans z -50 to 150. RoadDestroyer at -150 with length
		// 100 spans -200 to -100. Both sit at x 15, in line with the road's border trigger.
		Box(Go("RoadMaker", f, 15, 0, 50), 2, 2, 200, true).gameObject.AddComponent<RoadMaker>();
		Box(Go("RoadDestroyer", f, 15, 0, -150), 2, 2, 100, true).gameObject.AddComponent<RoadDestroyer>();
		// The car destroyers are 24 wide, covering x -12 to 12, past the walls' outer edges at
		// ±11. They sit 60 behind and 400 ahead.
		Box(Go("CarDestroyer", f, 0, 0.75f, -60), 24, 4, 4, true).gameObject.AddComponent<CarDestroyer>();
		Box(Go("CarDestroyerAhead", f, 0, 0.75f, 400), 24, 4, 4, true).gameObject.AddComponent<CarDestroyer>();

		GameObject hud = Go("HUD");
		UIGame ug = hud.AddComponent<UIGame>();
		ug.timerLabel = Label("TimerLabel", hud);
		// The timer label starts hidden.
		ug.timerLabel.gameObject.SetActive(false);
		ug.speed = Meter("SpeedMeter", hud, "SpeedLabel");
		ug.distance = Meter("DistanceMeter", hud, "DistanceLabel");
		// Passing null gives the meter a fill but no label.
		ug.slowMo = Meter("SlowMoMeter", hud, null);
		ug.distanceColor = new[] { Color.green, Color.red };
		ug.speed100 = Off(Label("Speed100", hud, "100+").gameObject);
		ug.missObj = Off(Go("Miss", hud));
		ug.missLabel = Label("MissLabel", ug.missObj);

		GameObject cg = Go("ControlUI");
		MnControlUI cu = cg.AddComponent<MnControlUI>();
		GameObject c = cu.controlUI = Go("Controls", cg);
		Button("PauseButton", c, D(cu, "PauseButton"));
		Button("CamButton", c, D(cu, "NextCam"));
		Button("HornButton", c, D(ug, "Horn"));
		Button("SlowMoButton", c, D(ug, "ToggleSlowMo"));
		ug.nosMeter = Meter("NosMeter", c, null);
		Button("NosButton", ug.nosMeter.gameObject, D(ug, "ActivateNOS"));
		// Two copies of the pedal and steer buttons exist, Default and Inverse, each shown by an
		// MsnToggle on Layout. Pedals toggle on Control "!Hardware" and steering on Control
		// "Button".
		foreach (string side in new[] { "Default", "Inverse" })
		{
			GameObject l = Go("Layout" + side, c);
			Msn<MsnToggle>(l, "Layout", side);
			GameObject pedals = Go("Pedals", l);
			Msn<MsnToggle>(pedals, "Control", "!Hardware");
			Button("GasButton", pedals, D(() => Press(true, 1)));
			Button("BrakeButton", pedals, D(() => Press(true, -1)));
			GameObject steer = Go("Steer", l);
			Msn<MsnToggle>(steer, "Control", "Button");
			Button("LeftButton", steer, D(() => Press(false, -1)));
			Button("RightButton", steer, D(() => Press(false, 1)));
		}
		SettingsMenu sm = cu.settingsMenu = Add<SettingsMenu>("PauseMenu", cg);
		sm.gameObject.SetActive(false);
		foreach (string k in new[] { "Hardware", "Gyro", "Buttons" })
			Button("Control" + k, sm.gameObject, D(() => sm.SetControlType(k == "Buttons" ? "button" : k.ToLower())));
		Button("LayoutLeft", sm.gameObject, D(() => sm.SetLayout("left")));
		Button("LayoutRight", sm.gameObject, D(() => sm.SetLayout("right")));
		Button("ResumeButton", sm.gameObject, D(cu, "PauseButton"));
		// Restart calls PauseButton first, then Reset.
		Button("RestartButton", sm.gameObject, D(cu, "PauseButton"), D(cu, "Reset"));

		ScorePanel();
	}

	/// <summary>
	/// A second press of the same button releases the axis. Gas sets vertical to 1, Gas again sets
	/// it to 0, and Brake while at 1 sets -1.
	/// </summary>
	static void Press(bool vertical, float value)
	{
		MnInput i = MnInput.ins;
		float cur = vertical ? i.vertical : i.horizontal;
		if (cur == value) value = 0;
		if (vertical) i.SetVertical(value); else i.SetHorizontal(value);
	}

	static FillMeter Meter(string name, GameObject parent, string label)
	{
		FillMeter m = Add<FillMeter>(name, parent);
		m.fill = Add<UISprite>("Fill", m.gameObject);
		if (label != null) m.label = Label(label, m.gameObject);
		return m;
	}

	static void ScorePanel()
	{
		GameObject root = Go("ScorePanel");
		MnScorePanel sp = root.AddComponent<MnScorePanel>();
		GameObject p = sp.panel = Off(Go("Panel", root));
		sp.winColor = Color.green; sp.winOut = Color.black; sp.loseColor = Color.red; sp.loseOut = Color.black;
		sp.playerObject = Go("Player", p);
		sp.playerSprite = Add<UI2DSprite>("PlayerAvatar", sp.playerObject);
		sp.playerName = Label("PlayerName", sp.playerObject);
		sp.playerStatus = Label("PlayerStatus", sp.playerObject);
		sp.playerStatusLocalize = sp.playerStatus.gameObject.AddComponent<UILocalize>();
		sp.windowPlayer = Add<UI2DSprite>("PlayerWindow", sp.playerObject);
		sp.playerAlpha = Tween(sp.playerObject);
		sp.opponentObject = Go("Opponent", p);
		sp.opponentSprite = Add<UI2DSprite>("OpponentAvatar", sp.opponentObject);
		sp.opponentName = Label("OpponentName", sp.opponentObject);
		sp.opponentStatus = Label("OpponentStatus", sp.opponentObject);
		sp.opponentStatusLocalize = sp.opponentStatus.gameObject.AddComponent<UILocalize>();
		sp.windowOpp = Add<UI2DSprite>("OpponentWindow", sp.opponentObject);
		sp.oppAlpha = Tween(sp.opponentObject);
		sp.vsObject = Go("VS", p);
		sp.roomSprite = Add<UI2DSprite>("RoomSprite", p);
		sp.loseWindow = new Sprite();
		sp.distance = Label("Distance", p);
		sp.topSpeed = Label("TopSpeed", p);
		sp.nearMiss = Label("NearMiss", p);
		sp.score = Label("Score", p);
		sp.totalReward = Label("TotalReward", p);
		sp.coinsAudio = root.AddComponent<AudioSource>();
		GameObject b = Go("Buttons", p);
		sp.buttonAlpha = Tween(b);
		Button("HomeButton", b, D(sp, "HomeButton"));
		Button("GarageButton", b, D(sp, "GarageButton"));
		Button("AgainButton", b, D(sp, "AgainButton"));
		// The score panel shares the single room panel built in Prefabs, not the fresh one the
		// garage creates.
		sp.roomSelectionRoot = Prefabs.p.roomSel;
	}
}
