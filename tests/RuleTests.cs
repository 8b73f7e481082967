/*
 * Checks single game classes without booting the game: messengers, message-driven components,
 * event triggers, the pack serializer, cloning, array helpers, catalogues and math. Every test
 * begins with a reset EngineHost and an empty messenger table, and must end without engine
 * exceptions. The assembly attribute turns off parallel test runs, because these tests and the job
 * tests share static state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, checked through the game's own classes.
public class RuleTests : IDisposable
{
	public RuleTests()
	{
		EngineHost.Reset();
		MessengerInternal.eventTable.Clear();
	}

	/// <summary>
	/// Fails the test if any exception was recorded by the engine during it.
	/// </summary>
	public void Dispose()
	{
		Assert.Equal(0, EngineHost.Exceptions);
	}

	/// <summary>
	/// Used to check that DeepClone throws ArgumentException for this type.
	/// </summary>
	class Plain { }

	// Made under an inactive root, so fields are set before Awake, as the inspector does.
	static T Make<T>(string name, GameObject parent) where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform);
		return obj.AddComponent<T>();
	}

	static GameObject Root()
	{
		GameObject root = new GameObject("Root");
		// Components added under an inactive root do not wake until SetActive(true), so their
		// fields can be set first.
		root.SetActive(false);
		return root;
	}

	[Fact]
	public void MessengerKeepsOneSignaturePerEvent()
	{
		List<string> calls = new List<string>();
		Callback<string> a = s => calls.Add("a" + s), b = s => calls.Add("b" + s);
		Messenger<string>.AddListener("E", a);
		Messenger<string>.AddListener("E", b);
		Messenger<string>.Broadcast("E", "1");
		Assert.Equal(new[] { "a1", "b1" }, calls);

		// "E" already holds string listeners, so adding, broadcasting or removing with an int
		// signature must throw.
		Assert.Throws<ListenerException>(() => Messenger<int>.AddListener("E", i => { }));
		Assert.Throws<BroadcastException>(() => Messenger<int>.Broadcast("E", 1));
		Assert.Throws<ListenerException>(() => Messenger<int>.RemoveListener("E", i => { }));

		Messenger<string>.RemoveListener("E", a);
		Messenger<string>.RemoveListener("E", b);
		// Removing the last listener deletes the event key, so a further removal throws.
		Assert.False(MessengerInternal.eventTable.ContainsKey("E"));
		Assert.Throws<ListenerException>(() => Messenger<string>.RemoveListener("E", a));
	}

	[Fact]
	public void MessengerRequireListenerMode()
	{
		// The default mode ignores an event without listeners, while REQUIRE_LISTENER throws.
		Messenger.Broadcast("Nobody");
		Assert.Throws<BroadcastException>(() => Messenger.Broadcast("Nobody", MessengerMode.REQUIRE_LISTENER));
		int count = 0;
		Messenger<string, bool, int>.AddListener("Three", (s, b, i) => count += i);
		Messenger<string, bool, int>.Broadcast("Three", "x", true, 2, MessengerMode.REQUIRE_LISTENER);
		Assert.Equal(2, count);
	}

	[Fact]
	public void MsnToggleShowsOnlyTheChosenMember()
	{
		GameObject root = Root();
		MsnToggle first = Make<MsnToggle>("First", root), second = Make<MsnToggle>("Second", root);
		first.eventType = second.eventType = "Layout";
		first.subType = second.subType = "Default";
		MsnLabel label = Make<MsnLabel>("Label", root);
		label.eventType = "Text";
		label.subType = "Score";
		label.label = label.gameObject.AddComponent<UILabel>();
		root.SetActive(true);

		// Toggling one member of the same event and subtype hides the other member.
		second.Toggle();
		Assert.False(first.gameObject.activeSelf);
		Assert.True(second.gameObject.activeSelf);

		// The label takes text only for its own subtype, Score.
		Messenger<string, string>.Broadcast("Text", "Other", "no");
		Messenger<string, string>.Broadcast("Text", "Score", "42");
		Assert.Equal("42", label.label.text);
	}

	[Fact]
	public void MsnBaseRegistration()
	{
		GameObject root = Root();
		MsnTickBox box = Make<MsnTickBox>("Box", root);
		box.eventType = "Tick";
		box.subType = "A";
		box.checkMark = new GameObject("Mark");
		// The box is inactive before MsnRegister is added, and it is still expected to react after
		// the root wakes.
		box.gameObject.SetActive(false);
		root.AddComponent<MsnRegister>();
		root.SetActive(true);
		box.SelectThis();
		Assert.True(box.checkMark.activeSelf);
		// A broadcast of the box's own subtype is expected to clear the mark set by SelectThis.
		Messenger<string>.Broadcast("Tick", "A");
		Assert.False(box.checkMark.activeSelf);

		GameObject other = Root();
		MsnEventNGUI ngui = Make<MsnEventNGUI>("Ngui", other);
		int calls = 0;
		ngui.eventType = "Control";
		ngui.subType = "Gyro";
		// With workDisabled false, the second broadcast, sent while the object is inactive, must
		// not call; one call in total.
		ngui.workDisabled = false;
		EventDelegate.Add(ngui.onCall, () => calls++);
		other.SetActive(true);
		Messenger<string, bool>.Broadcast("Control", "Gyro", true);
		ngui.gameObject.SetActive(false);
		Messenger<string, bool>.Broadcast("Control", "Gyro", true);
		Assert.Equal(1, calls);

		MsnBroadcast sender = Make<MsnBroadcast>("Sender", other);
		sender.type = ParameterType.Float;
		sender._float = 0.5f;
		sender.eventName = "Slide";
		float got = 0;
		Messenger<float>.AddListener("Slide", f => got = f);
		// Sends _float on eventName because type is Float.
		sender.Broadcast();
		Assert.Equal(0.5f, got);
	}

	[Fact]
	public void EventTriggersRunTheirLists()
	{
		List<string> calls = new List<string>();
		GameObject obj = new GameObject("Trigger");
		obj.SetActive(false);
		SingleEventTrigger single = obj.AddComponent<SingleEventTrigger>();
		EventDelegate.Add(single.awake, () => calls.Add("awake"));
		EventDelegate.Add(single.onEnable, () => calls.Add("enable"));
		EventDelegate.Add(single.start, () => calls.Add("start"));
		EventDelegate.Add(single.onDisable, () => calls.Add("disable"));
		BaseEventTrigger delayed = obj.AddComponent<BaseEventTrigger>();
		delayed.delayTime = 1f;
		EventDelegate.Add(delayed.onCall, () => calls.Add("delayed"));
		obj.SetActive(true);
		EngineHost.Frame();
		// One frame must run awake, enable and start in that order.
		Assert.Equal(new[] { "awake", "enable", "start" }, calls);

		delayed.Call();
		// With timeScale 0, two seconds do not finish the 1 s delay, so the delay counts scaled
		// time.
		Time.timeScale = 0;
		EngineHost.Run(2f);
		Assert.DoesNotContain("delayed", calls);
		Time.timeScale = 1;
		EngineHost.Run(1.1f);
		Assert.Contains("delayed", calls);

		obj.SetActive(false);
		Assert.Equal("disable", calls[calls.Count - 1]);
	}

	[Fact]
	public void PackSerializerRoundTrips()
	{
		BasePack[] packs = {
			new FunctionPack { packID = 1, subID = 2, senderOrder = 3 },
			new BytePack { packID = 4, data = new List<byte> { 0, 200 } },
			new SBytePack { data = new List<sbyte> { -5, 7 } },
			new BoolPack { data = new List<bool> { true, false, true } },
			new IntPack { data = new List<int> { -1, 70000 } },
			new FloatPack { data = new List<float> { 1.5f, -0.25f } },
			new StringPack { data = "Türkçe" },
		};
		foreach (BasePack pack in packs)
		{
			byte[] bytes = PackSerializer.Serialize(pack);
			BasePack back = (BasePack)PackSerializer.Deserialize(bytes);
			Assert.Equal(pack.GetType(), back.GetType());
			// Header fields and pack type must survive the round trip, and reserializing must give
			// the same bytes.
			Assert.Equal(new[] { pack.packID, pack.subID, pack.senderOrder }, new[] { back.packID, back.subID, back.senderOrder });
			Assert.Equal(bytes, PackSerializer.Serialize(back));
		}
		// Two ints take 12 bytes: 4 header bytes plus 4 for each value.
		Assert.Equal(4 + 8, PackSerializer.Serialize(packs[4]).Length);

		// Type byte 99 is unknown and gives a plain BasePack, with the next byte, 8, as packID.
		BasePack unknown = (BasePack)PackSerializer.Deserialize(new byte[] { 99, 8, 9, 10, 1, 2 });
		Assert.Equal(typeof(BasePack), unknown.GetType());
		Assert.Equal(8, unknown.packID);
		// Two bytes are too short for a header and must throw.
		Assert.ThrowsAny<Exception>(() => PackSerializer.Deserialize(new byte[] { 1, 2 }));
	}

	[Fact]
	public void DeepCloneCopiesSaves()
	{
		AssetSave save = new AssetSave { lastBody = 2, lastRider = 1, bodies = new[] { true, false, true } };
		AssetSave copy = save.DeepClone();
		Assert.NotSame(save, copy);
		Assert.Equal(2, copy.lastBody);
		Assert.Equal(save.bodies, copy.bodies);
		// Cloning null, or deserializing null, gives null.
		Assert.Null(((AssetSave)null).DeepClone());
		Assert.Null(StSerializer.DeserializeObj(null));
		Assert.Throws<ArgumentException>(() => new Plain().DeepClone());

		PlayerSave player = new PlayerSave { money = 50, cam = "1" };
		PlayerSave back = (PlayerSave)StSerializer.DeserializeObj(StSerializer.SerializeObj(player));
		Assert.Equal(50, back.money);
		Assert.Equal("1", back.cam);
		// An unset pName comes back as the default "Player".
		Assert.Equal("Player", back.pName);
	}

	[Fact]
	public void ArrayExGrowsAndFalls()
	{
		bool[] owned = null;
		// Reading past the end, even of a null array, gives false. Set grows the array to index +
		// 1, so index 2 gives length 3.
		Assert.False(owned.Get(3));
		ArrayEx.Set(ref owned, 2, true);
		Assert.Equal(new[] { false, false, true }, owned);
		ArrayEx.Set(ref owned, 0, true);
		Assert.Equal(3, owned.Length);

		AssetSave[] saves = new AssetSave[2];
		// Asking for index 3 gives length 4, and true fills every slot, including the two existing
		// nulls.
		ArrayEx.IncreseLenght(ref saves, 3, true);
		Assert.Equal(4, saves.Length);
		Assert.All(saves, s => Assert.NotNull(s));

		int[] target = { 1, 2, 3 };
		ArrayEx.MergeArray(ref target, new[] { 9 });
		// A shorter source overwrites only the front, while a longer one replaces the whole array.
		Assert.Equal(new[] { 9, 2, 3 }, target);
		ArrayEx.MergeArray(ref target, new[] { 5, 6, 7, 8 });
		Assert.Equal(new[] { 5, 6, 7, 8 }, target);

		// A null array or a null predicate gives -1.
		Assert.Equal(-1, ArrayEx.FindIndex<int>(null, i => true));
		Assert.Equal(-1, target.FindIndex(null));
		Assert.Equal(2, target.FindIndex(i => i == 7));
	}

	[Fact]
	public void CatalogueLookups()
	{
		DBM0 db = ScriptableObject.CreateInstance<DBM0>();
		db.assets = new AssetMainM[3];
		for (byte i = 0; i < 3; i++)
		{
			db.assets[i] = new GameObject("Asset" + i).AddComponent<AssetMainM>();
			db.assets[i].id = (byte)(10 + i);
		}
		Assert.Equal(11, db.GetByID(11).id);
		// An unknown id gives the first asset.
		Assert.Equal(10, db.GetByID(99).id);
		Assert.Contains(db.GetByID(255), db.assets);
		db.GetByID(12);
		// GetByOrder(1) gives the first asset and -1 gives the last.
		Assert.Equal(10, db.GetByOrder(1).id);
		Assert.Equal(12, db.GetByOrder(-1).id);
		Assert.Contains(db.GetRandom(), db.assets);

		DB0 plain = ScriptableObject.CreateInstance<DB0>();
		plain.assets = new[] { new AssetMain { id = 5 }, new AssetMain { id = 6 } };
		DB1 both = ScriptableObject.CreateInstance<DB1>();
		both.db0 = new[] { plain };
		// DB1 first picks a database by index, then looks up the id within it.
		Assert.Equal(6, both.GetByID(0, 6).id);
		Assert.Equal(5, both.GetByOrder(0, 1).id);
		// A DB0 with no assets is expected to give an entry with id 0 instead of throwing.
		Assert.Equal(0, new DB0().GetByIndex(0).id);
	}

	[Fact]
	public void MyMathfMaps()
	{
		// With the last argument 5, -5 and 0 the results are 1.5, 0.5 and 1.
		Assert.Equal(1.5f, MyMathf.Normalize(1, 0, 2, 0, -10, 10, 5), 4);
		Assert.Equal(0.5f, MyMathf.Normalize(1, 0, 2, 0, -10, 10, -5), 4);
		Assert.Equal(1f, MyMathf.Normalize(1, 0, 2, 0, -10, 10, 0), 4);
		// The five-argument form maps 50 in 0..200 to 0.25 and clamps 500 to 1.
		Assert.Equal(0.25f, MyMathf.Normalize(0, 1, 0, 200, 50), 4);
		Assert.Equal(1f, MyMathf.Normalize(0, 1, 0, 200, 500), 4);
		// -370 wraps by 360 to -10, which lies inside -45..45.
		Assert.Equal(-10f, MyMathf.ClampAngle(-370, -45, 45), 4);
		Assert.Equal(-90f, MyMathf.Angle180(Vector2.zero, new Vector2(0, -1)), 3);
		Assert.Equal(270f, MyMathf.Angle360(Vector2.zero, new Vector2(0, -1)), 3);
		// DeltaAngle is signed: going from 350 to 10 is +20, and the reverse is -20.
		Assert.Equal(20f, MyMathf.DeltaAngle(350, 10), 4);
		Assert.Equal(-20f, MyMathf.DeltaAngle(10, 350), 4);
	}
}
