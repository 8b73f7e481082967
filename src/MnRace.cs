/*
 * Runs one race. It spawns and builds the cars and counts down. It then tracks how far the player
 * leads the opponent until one side is ahead by targetDistance, reports the result to MnClient,
 * and works out the score and reward. In Single mode the opponent is the player and the target is
 * effectively unreachable. Bot mode hands control to MnRoom. SetList keeps racingCars ordered with
 * the leader first, and FollowElement and TrafficSpawner read that order.
 */
using UnityEngine;
using System.Collections;

public class MnRace : Singleton<MnRace>
{
	public float startTimer = 3f;
	/// <summary>
	/// The lead along z that ends a race. Single mode raises it to 100000.
	/// </summary>
	public float targetDistance = 500f;
	public Transform[]spawnPoints;
	public bool isStarted;
	public bool isEnded;
	public bool isPaused;
	
	/// <summary>
	/// Player z minus opponent z. A positive value means the player is ahead.
	/// </summary>
	public float distance;
	public RacingBody player;
	public RacingBody opponent;
	/// <summary>
	/// Filled by spawn index in SpawnCar and later reordered so that slot 0 holds the leader.
	/// </summary>
	public RacingBody[]racingCars;
	
	public float totalDistance;
	/// <summary>
	/// The highest player velocity.z seen, doubled.
	/// </summary>
	public float topSpeed;
	public int nearMiss;
	public int score;
	public int totalReward;

	public void RaceEnded(bool win)
	{
		isEnded = true;
		OnGamePause(true);
		
		// Example: a player z of 5000 gives a totalDistance of 5.
		totalDistance = player.transform.position.z * 0.001f;
		
		// With totalDistance 5, 3 near misses and topSpeed 100: (100 + 60 + 20) * 0.5 = 90.
		score = Mathf.RoundToInt((totalDistance * 20 + nearMiss * 20 + topSpeed * 0.2f) * 0.5f);
		
		totalReward = score;
		// A win adds twice the room price, and Single mode doubles the total. A score of 90 with a
		// price of 50, won in Single, gives (90 + 100) * 2 = 380.
		if(win) totalReward += Singleton<MnRoom>.ins.price * 2;
		if(Singleton<MnRoom>.ins.raceMode == Mode.Single) totalReward *= 2;
		
		Singleton<MnControlUI>.ins.controlUI.SetActive(false);
		Messenger<bool>.Broadcast("CarAudio", false);
	}
	public void OnGamePause(bool value)
	{
		isPaused = value;
		// Listeners receive the bool as an object, matching TrafficLane.OnGamePause, which
		// disables the lane when it is true.
		Messenger<string, object>.Broadcast("OnGamePause", "0", value);
	}
	
	void FixedUpdate()
	{
		if(topSpeed < player.velocity.z * 2)
			topSpeed = player.velocity.z * 2;
	}
	
	void Awake()
	{
		base.Awake();
		
		Instantiate(Singleton<MnAssets>.ins.floatingUI);
		
		// RoomSelection may be absent, so it is checked before fading.
		if(Singleton<RoomSelection>.ins) Singleton<RoomSelection>.ins.FadeOut();
	}
	void Start()
	{
		ClientLoaded();
		
		if(Singleton<MnRoom>.ins.raceMode == Mode.Single)
		{
			// Without a real opponent, opponent points at the player so code reading it still
			// finds a car.
			opponent = player;
			targetDistance = 100000;
		}
		else if(Singleton<MnRoom>.ins.raceMode == Mode.Bot)
			Singleton<MnRoom>.ins.BotRaceReady();
	}
	public void ClientLoaded()
	{
		ClientSpawn();
		// ClientReady is sent half a second after the avatar is spawned and built.
		Invoke("ClientReady", 0.5f);
		
		if(Singleton<MnRoom>.ins.raceMode == Mode.Single)
			SingletonP<MnClient>.ins.AllReady();
	}
	void ClientSpawn()
	{
		SingletonP<MnClient>.ins.SpawnAvatar();
		SingletonP<MnClient>.ins.AvatarBuilder();
	}
	void ClientReady()
	{
		SingletonP<MnClient>.ins.ClientReady();
	}
	
	public GameObject SpawnCar(int index)
	{
		GameObject baseMotor = (GameObject)Instantiate(Singleton<MnAssets>.ins.baseMotor,
				spawnPoints[index].position,spawnPoints[index].rotation);
		racingCars[index] = baseMotor.GetComponent<RacingBody>();
		
		// The car at this client's index becomes player, and any other car becomes opponent.
		if(index == SingletonP<MnClient>.ins.myIndex)
			player = racingCars[index];
		else opponent = racingCars[index];
		
		return baseMotor;
	}
	public void BuildCar(int index, BuilderData builderData)
	{
		BuilderAll builder = racingCars[index].GetComponentInChildren<BuilderAll>();
		builder.BuildData(builderData);
		builder.BuildAll();
		StartCoroutine(builder.BuildAvatar(index));
		
		GameObject baseMotor = racingCars[index].gameObject;
		// RacingBody is enabled only after the build. Only the local client's car gets driver,
		// effects, camera and near-miss colliders.
		baseMotor.GetComponent<RacingBody>().enabled = true;
		
		if(index == SingletonP<MnClient>.ins.myIndex)
		AddClientSide(index);
	}
	public void AddClientSide(int index)
	{
		Singleton<MnDebug>.ins.Log("AddClientSide");
		GameObject baseMotor = racingCars[index].gameObject;
		baseMotor.AddComponent<PlayerDriver>();
		baseMotor.AddComponent<PlayerEffectsMain>();
		
		Instantiate(Singleton<MnAssets>.ins.mainCam);
		Singleton<MnMainCam>.ins.SetTarget(baseMotor.transform);
		// The camera's second point is this car's inner camera.
		Singleton<MnMainCam>.ins.points[1] = baseMotor.GetComponentInChildren<EffectsBody>().innerCam;
		
		GameObject missColliders = Instantiate(Singleton<MnAssets>.ins.missColliders);
		missColliders.transform.parent = baseMotor.transform;
		missColliders.transform.Reset();
		
		// If the countdown has not started within 8 s, WaitOpponent ends the race as a win.
		StartCoroutine(WaitOpponent());
	}
	public void DestroyOpponent()
	{
		Singleton<MnDebug>.ins.Log("DestroyOpponent");
		if(opponent)Destroy(opponent.gameObject);
		// Both racingCars slots then hold the player.
		opponent = player;
		SetList();
	}
	
	public void StartCounter()
	{
		Singleton<UIGame>.ins.timerLabel.gameObject.SetActive(true);
		StartCoroutine(RaceStarter());
	}
	IEnumerator RaceStarter()
	{
		startTimer = 3f;
		// The timer decrements before it is displayed, so the label shows 2, then 1, then GO!, one
		// second each.
		while(startTimer > 1f)
		{
			Debug.Log(startTimer);
			startTimer --;
			Singleton<UIGame>.ins.timerLabel.text = startTimer.ToString("F0");
			yield return new WaitForSeconds(1f);
		}
		
		isStarted = true;
		Singleton<UIGame>.ins.timerLabel.text = "GO!";
		yield return new WaitForSeconds(1f);
		
		if(Singleton<MnRoom>.ins.raceMode == Mode.Single)
		{	
			// In Single mode racingCars is set only here, because DistanceMeterSingle never calls
			// SetList.
			racingCars[0] = player;
			racingCars[1] = opponent;
			StartCoroutine(DistanceMeterSingle());
		}
		else StartCoroutine(DistanceMeter());
		
		Singleton<UIGame>.ins.timerLabel.gameObject.SetActive(false);
		yield return null;
	}
	
	IEnumerator DistanceMeter()
	{
		// Example with targetDistance 500: a player z of 1200 against an opponent z of 690 gives
		// 510, which ends the loop as a win.
		while(Mathf.Abs(distance) < targetDistance)
		{
			distance = player.transform.position.z - opponent.transform.position.z;
			
			SetList();
			yield return new WaitForEndOfFrame();
		}
		
		if(distance > 0)SingletonP<MnClient>.ins.ClientWin();
		else SingletonP<MnClient>.ins.ClientLose();
		yield return null;
    }
	IEnumerator DistanceMeterSingle()
	{
		// Runs until the coroutine stops, tracking only the player's z.
		while(true)
		{
			distance = player.transform.position.z;
			yield return new WaitForEndOfFrame();
		}
    }
	
	void SetList()
	{
		// With a distance of exactly 0, the opponent goes in slot 0.
		if(distance > 0)
		{
			racingCars[0] = player;
			racingCars[1] = opponent;
		}
		else
		{
			racingCars[0] = opponent;
			racingCars[1] = player;
		}
	}
	
	IEnumerator WaitOpponent()
	{
		Singleton<MnDebug>.ins.Log("WaitOpponent");
		yield return new WaitForSeconds(8f);
		// No countdown after 8 s means this client wins, then calls WinCall with its own ID a
		// second later.
		if(!isStarted)
		{
			SingletonP<MnClient>.ins.ClientWin();
			yield return new WaitForSeconds(1f);
			SingletonP<MnClient>.ins.WinCall(SingletonP<MnClient>.ins.myID);
		}
		Singleton<MnDebug>.ins.Log("WaitingEnd");
		yield return null;
	}
}
