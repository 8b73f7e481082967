/*
 * Plays the game end to end, from a fresh start in a new temporary data folder, the way a player
 * would. It drives the game with text commands such as click, wait, axis, pick and quit through
 * Commands.Run. Each check reads either the visible UI text from Commands.Show or the saves
 * written back through StPlayerPrefs and StSerializer. Start prepares the environment and any seed
 * saves, then calls Restart to boot the game. A test may call Restart again after "quit" to see
 * what persisted. Engine exception counts are summed over every boot and must total zero when the
 * test is disposed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs, each played from a fresh start as a player does.
public class JobTests : IDisposable
{
	/// <summary>
	/// Holds the exception count from earlier boots. Restart adds EngineHost.Exceptions to it
	/// before booting again, and Dispose requires this sum plus the last boot's count to be zero.
	/// </summary>
	int errors;
	/// <summary>
	/// False until the first Restart, so the first boot adds nothing to errors.
	/// </summary>
	bool started;

	public void Dispose() { Assert.Equal(0, errors + EngineHost.Exceptions); }

	void Start(PlayerSave save = null, bool menu = true, AssetSave assets = null)
	{
		// GAME_DATA points at a uniquely named temp folder, so no test sees another's saves.
		// GAME_SEED gets the same value on every run.
		Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N")));
		Environment.SetEnvironmentVariable("GAME_SEED", "1");
		// Saves are written before the boot so the game finds them when it starts.
		if (save != null) Write(save);
		if (assets != null) assets.Save();
		Restart(menu);
	}

	void Restart(bool menu = true)
	{
		if (started) errors += EngineHost.Exceptions;
		started = true;
		// Drops messenger listeners registered by an earlier boot before the next boot registers
		// its own.
		MessengerInternal.eventTable.Clear();
		Game.Start();
		// With menu false the caller watches the splash and loading scenes itself, as
		// SplashToMainMenu does.
		if (menu) Until("MainMenu/MoneyLabel");
	}

	static void Write(PlayerSave save) { StPlayerPrefs.Set("PlayerSave", StSerializer.SerializeObj(save)); }
	static void Play(params string[] lines) { foreach (string l in lines) Commands.Run(l); }
	static bool Shown(string text) { return Commands.Show().Contains(text); }
	/// <summary>
	/// Takes one snapshot of the screen and asserts that every text is in it.
	/// </summary>
	static void See(params string[] texts) { string s = Commands.Show(); foreach (string t in texts) Assert.Contains(t, s); }
	/// <summary>
	/// Save is the live in-memory object. Saved is deserialized from PlayerPrefs, so asserting on
	/// Saved checks what was actually written.
	/// </summary>
	static PlayerSave Save { get { return Singleton<MnPlayer>.ins.playerSave; } }
	static PlayerSave Saved { get { return (PlayerSave)StSerializer.DeserializeObj(StPlayerPrefs.Get("PlayerSave")); } }
	static AssetSave Assets { get { return (AssetSave)StSerializer.DeserializeObj(StPlayerPrefs.Get("AssetSave")); } }
	static MnRace Race { get { return Singleton<MnRace>.ins; } }
	/// <summary>
	/// Timestamps are stored as DateTime.ToBinary values. Hours(-72) is three days ago, and HoursTo
	/// gives hours from now, negative for the past.
	/// </summary>
	static long Hours(double h) { return DateTime.Now.AddHours(h).ToBinary(); }
	static double HoursTo(long t) { return (DateTime.FromBinary(t) - DateTime.Now).TotalHours; }

	static void Until(string text, float max = 20, Action each = null)
	{
		// Polls in 0.05 s steps of game time, so the default max of 20 is at most 400 steps. The
		// optional each runs after every step.
		for (float t = 0; t < max && !Shown(text); t += 0.05f) { Play("wait 0.05"); if (each != null) each(); }
		// Asserts again after the loop so that a timeout fails with the missing text.
		Assert.Contains(text, Commands.Show());
	}

	/// <summary>
	/// Captures the console output of one command. Console.Out is restored in finally even if the
	/// command throws.
	/// </summary>
	static string Out(string line)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { Play(line); } finally { Console.SetOut(o); }
		return w.ToString();
	}

	/// <summary>
	/// Goes from the main menu through the garage and selects the current bike, leaving the room
	/// list on screen.
	/// </summary>
	static void ToRooms() { Play("click GarageButton"); Until("GarageUI/MoneyLabel"); Play("click SelectButton", "wait 0.5"); }

	/// <summary>
	/// Holds full throttle from GO until the score panel appears, allowing up to 120 s, then waits
	/// 6 s for the results to settle.
	/// </summary>
	static void Crash() { Until("TimerLabel: GO!"); Play("axis Vertical 1"); Until("ScorePanel/Panel/Distance", 120); Play("wait 6"); }

	[Fact] // Splash, init, loading screen, main menu with money, name and membership.
	public void SplashToMainMenu()
	{
		// menu is false so the splash and init scenes can be checked before the main menu appears.
		Start(menu: false);
		Assert.Equal("0_Splash", Application.loadedLevelName);
		Until("LoadingScreen/LoadingLabel: %");
		Assert.Equal("1_Init", Application.loadedLevelName);
		Until("MainMenu/MoneyLabel: $0");
		Assert.Equal("2_MainMenu", Application.loadedLevelName);
		Assert.False(Shown("LoadingLabel"));
		See("MainMenu/PlayerName: Player");
		// A player without premium is expected to show the first member icon.
		Assert.Same(Singleton<MnAssets>.ins.memberIcons[0], Singleton<MnMainMenu>.ins.memberSprite.sprite2D);
	}

	[Fact] // Premium expiry, daily free races, the offer timer.
	public void MainMenuRules()
	{
		// Premium 1 whose pTime lies 72 hours in the past is expected to lapse to 0, with an
		// ending popup and an offer timer.
		Start(new PlayerSave { premium = 1, pTime = Hours(-72) });
		Assert.Equal(0, Save.premium);
		See("PopupText: Your premium membership has ended.", "MainMenu/Offer/OfferTimer: 4:59:");
		// The stored offer end is expected about 40 hours ahead, while the label reads 4:59:.
		Assert.InRange(HoursTo(Saved.offerT), 39.9, 40.1);
		Assert.Equal(0, Saved.fRace);
		Play("quit");
		// Second boot uses premium 2 for another 240 h, a daily reset one hour overdue and an
		// offer still 10 h away. It expects 20 free races, the next reset about 22 h on, and
		// neither popup nor timer.
		Write(new PlayerSave { premium = 2, pTime = Hours(240), dailyT = Hours(-1), offerT = Hours(10) });
		Restart();
		Assert.Equal(20, Saved.fRace);
		Assert.Equal(2, Saved.premium);
		Assert.InRange(HoursTo(Saved.dailyT), 21.9, 22.1);
		Assert.False(Shown("PopupText") || Shown("OfferTimer"));
	}

	[Fact] // Facebook login (name, picture), auto-login on the next start, logout.
	public void FacebookLogin()
	{
		Start();
		Play("click FacebookButton", "wait 1");
		See("MainMenu/PlayerName: Facebook Player");
		Assert.DoesNotContain(Commands.Active(), g => g.name == "FacebookButton");
		Assert.NotSame(Singleton<MnAssets>.ins.defaultSprite, Singleton<MnMainMenu>.ins.avatarIcon.sprite2D);
		Assert.Equal(1, PlayerPrefs.GetInt("FacebookLogin"));
		Play("quit");
		// After the restart the button stays visible until the automatic login finishes within the
		// next 2 s.
		Restart();
		Assert.Contains(Commands.Active(), g => g.name == "FacebookButton");
		Play("wait 2");
		Assert.True(SPFacebook.instance.IsLoggedIn);
		Assert.DoesNotContain(Commands.Active(), g => g.name == "FacebookButton");
		// The settings toggle logs out, clears the FacebookLogin pref and brings the button back.
		Play("click SettingsButton", "click FacebookToggle", "wait 1.5");
		Assert.False(SPFacebook.instance.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("FacebookLogin"));
		Assert.Contains(Commands.Active(), g => g.name == "FacebookButton");
	}

	[Fact] // Game services login, score submitted and shown, leaderboard.
	public void GameServicesLogin()
	{
		Start(new PlayerSave { tScore = 120 });
		// No rank is shown before signing in. The leaderboard click signs in and submits tScore
		// 120, which becomes rank 1.
		Assert.False(Shown("RankLabel"));
		Play("click LeaderboardButton", "wait 1.5");
		See("Rankboard/RankLabel: 1", "Rankboard/ScoreLabel: 120", "MainMenu/PlayerName: Games Player");
		Assert.Equal(120, SA_Singleton<UM_GameServiceManager>.instance.GetCurrentPlayerScore("leaderboardWorldScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("SocialLogin"));
		Assert.DoesNotContain(Commands.Active(), g => g.name == "GoogleButton");
		// A second click prints the leaderboard to the console, which Out captures.
		Assert.Contains("1. Games Player 120", Out("click LeaderboardButton"));
	}

	[Fact] // Premium bought with money, refused without enough.
	public void PremiumBought()
	{
		Start(new PlayerSave { money = 5000 });
		Play("click PremiumButton");
		// With 5000, Premium1 at 2000 leaves 3000, and Premium2 at 5000 is then refused.
		See("Premium1/Price: $2000", "Premium2/Price: $5000");
		Play("click Premium1", "wait 0.5");
		See("MainMenu/MoneyLabel: $3000");
		Assert.DoesNotContain(Commands.Active(), g => g.name == "PremiumPanel");
		Assert.Equal(1, Saved.premium);
		Assert.Equal(20, Save.fRace);
		// 720 hours is 30 days of premium, checked with one hour either way.
		Assert.InRange(HoursTo(Saved.pTime), 719, 721);
		Assert.Same(Singleton<MnAssets>.ins.memberIcons[1], Singleton<MnMainMenu>.ins.memberSprite.sprite2D);
		Play("click PremiumButton");
		See("Premium1/Current: CURRENT");
		Play("click Premium2", "wait 0.5");
		See("PopupText: Not enough money!", "MainMenu/MoneyLabel: $3000");
		Assert.Equal(1, Saved.premium);
		Assert.Equal(3000, Saved.money);
	}

	[Fact] // Shop purchase and restore, billing unpaid.
	public void ShopUnpaid()
	{
		Start();
		Play("click ShopButton", "click BuyCoins");
		// With billing unpaid every purchase is expected to report CANCELED and restore to fail.
		// Money stays 0, cars stay locked and the offer timer remains.
		See("PopupText: CANCELED");
		Play("click PopupOk", "click UnlockAllCars", "wait 0.2");
		See("PopupText: CANCELED");
		Play("click PopupOk", "click RestoreButton", "wait 0.2");
		See("PopupText: RESTORE FAILED", "MainMenu/MoneyLabel: $0");
		Assert.Equal(0, Saved.money);
		Assert.False(Saved.uCars);
		Assert.Contains(Commands.Active(), g => g.name == "OfferTimer");
	}

	[Fact] // Rewarded video adds money in the main menu and the garage.
	public void RewardedVideo()
	{
		Start();
		Play("click WatchVideoButton");
		// Each rewarded video adds 1000, whether watched from the main menu or the garage, and the
		// amount is saved.
		See("MainMenu/MoneyLabel: $1000");
		Assert.Equal(1000, Saved.money);
		Play("click GarageButton");
		Until("GarageUI/MoneyLabel: $1000");
		Play("click WatchVideoButton");
		See("GarageUI/MoneyLabel: $2000");
		Assert.Equal(2000, Saved.money);
	}

	[Fact] // Garage: bikes and powers, buy refused and bought, select; rider; NOS.
	public void GarageBuysAndSelects()
	{
		Start(new PlayerSave { money = 1500 });
		Play("click GarageButton");
		Until("Powers/BikeName: Scooter");
		See("Powers/SpeedValue: 120 Km/h", "GarageUI/NosCount: NOS: 0");
		Play("click NextBike");
		See("Powers/BikeName: Racer", "Powers/BikeTier: T:1", "Powers/SpeedValue: 150 Km/h", "GarageUI/Price/PriceLabel: 2000");
		Assert.DoesNotContain(Commands.Active(), g => g.name == "SelectButton");
		Play("click BuyButton");
		// Racer costs 2000, so 1500 is refused.
		See("PopupText: Not enough money!", "GarageUI/MoneyLabel: $1500");
		Play("click PopupOk", "click WatchVideoButton", "click BuyButton");
		// A video brings 1500 to 2500, and buying Racer leaves 500.
		See("GarageUI/MoneyLabel: $500");
		Assert.DoesNotContain(Commands.Active(), g => g.name == "BuyButton");
		Assert.True(Assets.bodies[1]);
		Assert.Equal(1, Assets.lastBody);
		Play("click WatchVideoButton", "click Rider(Clone) 1");
		// A video gives 1500 and rider 1 brings it back to 500, so the rider costs 1000.
		See("GarageUI/MoneyLabel: $500");
		Assert.Equal(500, Saved.money);
		Assert.DoesNotContain(Commands.Active(), g => g.name == "RiderPrice" && g.transform.parent == Singleton<RidersPanel>.ins.riderButtons[1].transform);
		Assert.True(Assets.riders[1]);
		Assert.Equal(1, Singleton<MnAssets>.ins.assetSave.lastRider);
		Play("click WatchVideoButton", "click WatchVideoButton", "click NosButton");
		// Two videos give 2500, and NOS spends all of it for 10 units.
		See("GarageUI/NosCount: NOS: 10", "GarageUI/MoneyLabel: $0");
		Assert.Equal(10, Saved.nos);
		Play("click PrevBike");
		See("Powers/BikeName: Scooter");
		Play("click NextBike", "click SelectButton", "wait 0.5");
		// Selecting Racer again keeps it as the last body and opens the room list with Room1's 500
		// fee.
		See("Room1/Fee: Entrance Fee: $500");
		Assert.Equal(1, Assets.lastBody);
	}

	[Fact] // Room fee and reward, free entry for premium, cancel waiting.
	public void RoomFeesAndWaiting()
	{
		Start(new PlayerSave { money = 1000, premium = 1, pTime = Hours(240), dailyT = Hours(10), fRace = 5 });
		ToRooms();
		// Active premium with fRace 5 shows Room1 as FREE. Room2's 2000 fee is more than the 1000
		// held.
		See("Room1/Reward: $1000", "Room1/Fee: FREE", "Room2/Reward: $4000", "Room2/Fee: Entrance Fee: $2000");
		Play("click Room2", "wait 1");
		See("PopupText: Not enough money!", "Room1/Fee: FREE");
		Assert.False(Shown("Waiting/"));
		Play("click PopupOk");
		Play("click Room1", "wait 1");
		See("Waiting/RoomPrice: $500", "Waiting/OpponentName: ?");
		// Cancelling while waiting stays in scene 3 and keeps Room1 free, so no free race is used.
		Play("click CancelButton", "wait 12");
		Assert.Equal(3, Application.loadedLevel);
		See("Room1/Fee: FREE");
		Play("click Room1", "wait 11");
		// Joining again uses one free race, 5 to 4, and keeps money at 1000 before the race scene
		// (4) loads.
		Assert.Equal(4, Saved.fRace);
		Assert.Equal(1000, Saved.money);
		Until("HUD/TimerLabel");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact] // Single race: countdown, driving, traffic, near misses, effects, crash, score, buttons.
	public void SingleRace()
	{
		Start(new PlayerSave { nos = 1 });
		ToRooms();
		Play("click Room0");
		Until("HUD/TimerLabel: 2");
		Until("HUD/TimerLabel: 1");
		Until("HUD/TimerLabel: GO!");
		Play("axis Vertical 1", "wait 6");
		// Six seconds of throttle must bring forward speed above 20.
		Assert.True(Race.player.velocity.z > 20);
		Play("click PauseButton");
		float z = Race.player.transform.position.z;
		string speed = Commands.Show().Split('\n').First(l => l.Contains("SpeedLabel"));
		Play("wait 2");
		// While paused, neither the position nor the speed label may change over 2 s.
		Assert.Equal(z, Race.player.transform.position.z);
		See(speed);
		Play("click ResumeButton", "click HornButton");
		Assert.True(Race.player.GetComponentsInChildren<AudioSource>().First(a => a.name == "Horn").isPlaying);
		MnMainCam cam = Singleton<MnMainCam>.ins;
		Play("click CamButton", "wait 0.1");
		// The camera button must move the camera onto the second camera point, equal to 2 decimal
		// places.
		Assert.Equal(0, ((cam.cam.transform.position - cam.points[1].position).magnitude), 2);
		Play("click SlowMoButton");
		// Slow motion sets the time scale to 0.4, and a second click restores 1.
		Assert.Equal(0.4f, Time.timeScale);
		Play("wait 1", "click SlowMoButton", "click NosButton", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Race.player.isNos);
		// The single saved NOS is used up, and the boost is off again after 6 s.
		Assert.Equal(0, Saved.nos);
		Play("wait 6");
		Assert.False(Race.player.isNos);
		Assert.Contains(Commands.Active(), g => g.GetComponent<TrafficCar>() != null);
		Until("ScorePanel/Panel/Distance", 120);
		Play("wait 6");
		Assert.True(Race.nearMiss > 0 && Race.score > 0);
		See("Panel/NearMiss: " + Race.nearMiss, "Panel/Score: " + Race.score, "Panel/TotalReward: $ " + Race.totalReward,
			"Panel/Distance: " + Race.totalDistance.ToString("F2") + " KM", "Panel/TopSpeed: " + Race.topSpeed.ToString("F1") + " KM/H");
		// The reward is twice the score. Starting from 0 money, the saved money equals the reward
		// and the top score equals the score.
		Assert.Equal(Race.score * 2, Race.totalReward);
		Assert.Equal(Race.totalReward, Saved.money);
		Assert.Equal(Race.score, Saved.tScore);
		int money = Saved.money;
		Play("click AgainButton");
		Crash();
		// A second race adds its own reward to the money already saved.
		Assert.Equal(money + Race.totalReward, Saved.money);
		Play("click GarageButton");
		Until("GarageUI/MoneyLabel: $" + Saved.money);
		// Both the garage route and the home route from the score panel must reach their screens
		// with the saved money shown.
		Play("click SelectButton", "wait 0.5", "click Room0");
		Crash();
		Play("click HomeButton");
		Until("MainMenu/MoneyLabel: $" + Saved.money);
	}

	[Fact] // Online room with nobody: a bot race after waitTime, the gap decides.
	public void BotRace()
	{
		Start(new PlayerSave { money = 1000 });
		ToRooms();
		Play("click Room1", "wait 9");
		See("Waiting/OpponentName: ?");
		Play("wait 1.5");
		// Nobody joins, so after about 10 s a bot named Can fills the room. The 500 fee has
		// already been taken from 1000.
		See("Waiting/OpponentName: Can");
		Assert.Equal(500, Saved.money);
		Until("HUD/TimerLabel: GO!");
		Assert.NotNull(Race.opponent.GetComponentInChildren<BotDriver>());
		Play("wait 2"); // the bot's first pick, from its spawn point
		var lanes = new System.Collections.Generic.HashSet<float>();
		// After every 0.05 s step, records the lane nearest the bot's x. The bot must use more
		// than one lane before the player is declared LOSER.
		Until("Player/PlayerStatus: LOSER", 120, () => lanes.Add(Prefabs.Lanes.OrderBy(l => Math.Abs(l - Race.opponent.transform.position.x)).First()));
		Assert.True(lanes.Count > 1, "the bot kept one lane");
		Play("wait 6");
		See("Opponent/OpponentName: Can", "Opponent/OpponentStatus: WINNER");
		// The opponent's lead must reach targetDistance, and the reward is added to the 500 left
		// after the fee.
		Assert.True(Race.opponent.transform.position.z - Race.player.transform.position.z >= Race.targetDistance);
		Assert.Equal(500 + Race.totalReward, Saved.money);
	}

	[Fact] // Settings: music, effects, Facebook, camera, control, layout, language, quality, reset.
	public void SettingsApplyAndReset()
	{
		// Starts with body 1 owned and selected so the reset can be seen to take it back.
		Start(new PlayerSave { money = 5000 }, true, new AssetSave { lastBody = 1, bodies = new[] { false, true } });
		Play("click SettingsButton", "click MusicToggle", "click EffectsToggle", "click FacebookToggle", "wait 0.5");
		Assert.True(Singleton<MnSound>.ins.music.mute && Singleton<MnSound>.ins.coinLoop.mute);
		Assert.False(Saved.music || Saved.effects);
		// Here the Facebook toggle logs in, since the player started logged out.
		Assert.True(SPFacebook.instance.IsLoggedIn);
		See("MainMenu/PlayerName: Facebook Player");
		Play("pick CamList 1", "pick ControlList button", "pick LayoutList right", "pick QualityList high");
		Assert.Equal(new[] { "1", "button", "right", "high" }, new[] { Saved.cam, Saved.control, Saved.layout, Saved.quality });
		// Choosing "high" quality is expected to set quality level 3.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Play("pick LanguageList Türkçe");
		Assert.Equal("Türkçe", PlayerPrefs.GetString("Language"));
		Play("click ResetButton");
		// After choosing Türkçe, the reset confirmation appears in that language.
		See("PopupText: Tüm ilerlemeniz silinecek. Emin misiniz?");
		Play("click PopupOk");
		Until("MainMenu/MoneyLabel: $0");
		Assert.Equal(0, Saved.money);
		Assert.Equal("0", Saved.cam);
		// The reset returns money, camera and last body to their defaults and makes Racer buyable
		// again.
		Assert.Equal(0, Singleton<MnAssets>.ins.assetSave.lastBody);
		Play("click GarageButton");
		Until("Powers/BikeName: Scooter");
		Play("click NextBike");
		Assert.Contains(Commands.Active(), g => g.name == "BuyButton");
	}

	[Fact] // PlayerSave, AssetSave and PlayerPrefs survive a restart.
	public void SavesSurvive()
	{
		Start(new PlayerSave { money = 5000 });
		Play("click SettingsButton", "pick CamList 1", "pick LanguageList Türkçe", "click CloseSettings", "click GarageButton");
		Until("Powers/BikeName: Scooter");
		Play("click NextBike", "click BuyButton", "click Rider(Clone) 1", "click HomeButton");
		// 5000 minus 2000 for Racer and 1000 for rider 1 leaves 2000.
		Until("MainMenu/MoneyLabel: $2000");
		Play("quit");
		Restart();
		See("MainMenu/MoneyLabel: $2000");
		Assert.Equal("1", Save.cam);
		Assert.Equal("Türkçe", Localization.language);
		Assert.Equal(4, PlayerPrefs.GetInt("300k"));
		AssetSave a = Singleton<MnAssets>.ins.assetSave;
		Assert.Equal("True True 1 1", a.bodies[1] + " " + a.riders[1] + " " + a.lastBody + " " + a.lastRider);
		Play("click GarageButton");
		Until("Powers/BikeName: Racer");
		Assert.Contains(Commands.Active(), g => g.name == "SelectButton");
		Assert.DoesNotContain(Commands.Active(), g => g.name == "BuyButton");
		Play("click SelectButton", "wait 0.5");
		// After the restart the room fee label is in Turkish and Racer is still selected, with no
		// Buy button.
		See("Room1/Fee: Giriş Ücreti: $500");
	}
}
