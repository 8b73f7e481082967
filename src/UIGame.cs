/*
 * Updates the race HUD every frame: the speed meter, the distance gap meter and the slow-motion
 * reserve. It also runs the NOS boost. Slow motion and NOS each use a 0–1 reserve that changes by
 * 0.2 per unscaled second. That gives five real seconds of use from full, and the slow-motion
 * reserve refills at the same rate.
 */
using UnityEngine;
using System.Collections;

public class UIGame : Singleton<UIGame> {
	public UILabel timerLabel;
	public FillMeter speed, distance, slowMo, nosMeter;

	public Color[] distanceColor;
	public GameObject speed100, missObj;
	public UILabel missLabel;

	float spd, dist;
	bool isSlowMo, isNos;
	public float slowMoCash = 1, nosCash = 1;
	bool isGreen = true;
	/// <summary>
	/// Starts as true, so the 100+ badge appears only after speed has first dropped to 100 or below
	/// and then risen above it.
	/// </summary>
	bool spdShown = true;

	void Start () {
		if ( Singleton<MnPlayer>.ins.playerSave.nos <= 0 ) nosMeter.gameObject.SetActive(false);
		if ( Singleton<MnRoom>.ins.raceMode == Mode.Single ) distance.gameObject.SetActive(false);
	}
	
	void Update () {
		Speed ();
		Distance();
		SlowMo ();
	}

	void Speed () {
		spd = Singleton<MnRace>.ins.player.velocity.z;
		speed.Fill (spd / Singleton<MnRace>.ins.player.maxSpeed);
		// The value shown is twice velocity.z. For example, 55 m/s is displayed as 110 and
		// triggers the badge.
		spd *= 2;
		speed.label.text = spd.ToString ("F0");
		if ( spd > 100 ) {
			if ( !spdShown ) {
				spdShown = true;
				speed100.SetActive (true);
				StartCoroutine (SpeedLabel());
			}
		} else {
			if ( spdShown ) {
				spdShown = false;
				speed100.SetActive (false);
			}
		}
	}

	IEnumerator SpeedLabel () {
		// Scaled wait, so in slow motion the badge stays up longer in real time.
		yield return new WaitForSeconds (2f);
		speed100.SetActive (false);
		yield return null;
	}

	void Distance () {
		dist = Singleton<MnRace>.ins.distance;
		DistanceColor (dist);
		// The colour comes from the sign of the gap: green at index 0 when positive, index 1 when
		// negative. The meter uses the absolute value; for example, -2500 shows "2.5" and fills
		// 2500 / targetDistance.
		dist = Mathf.Abs (dist);
		distance.label.text = (dist /1000).ToString ("F1");
		distance.Fill (dist / Singleton<MnRace>.ins.targetDistance);
	}
	
	void DistanceColor (float value) {
		// Colours change only when the sign flips, and a value of exactly 0 keeps the current
		// colour.
		if ( !isGreen && value > 0 ) {
			distance.label.color = distanceColor[0];
			distance.fill.color = distanceColor[0];
			isGreen = true;
		} else if ( isGreen && value < 0 ) {
			distance.label.color = distanceColor[1];
			distance.fill.color = distanceColor[1];
			isGreen = false;
		}
	}

	public void Horn () {
		Singleton<PlayerDriver>.ins.Horn ();
	}

	public void ToggleSlowMo () {
		isSlowMo = !isSlowMo;
		if ( !isSlowMo ) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0.4f;
		}
	}

	void SlowMo () {
		if ( !isSlowMo ) {
			if ( slowMoCash < 1 ) {
				slowMoCash += Time.unscaledDeltaTime * 0.2f;
			} else if ( slowMoCash != 1 ) { slowMoCash = 1; }
		} else if ( slowMoCash > 0 ) {
			slowMoCash -= Time.unscaledDeltaTime * 0.2f;
		} else if ( slowMoCash != 0 ) { slowMoCash = 0; isSlowMo = true; ToggleSlowMo (); }
		slowMo.Fill (slowMoCash);
	}

	public void ActivateNOS () {
		// Spends one saved NOS unit for each activation. isNos blocks a second start while a boost
		// is running.
		if ( !isNos ) {
			Singleton<MnPlayer>.ins.playerSave.nos--;
			Singleton<MnPlayer>.ins.Save();
			StartCoroutine (NOS ());
		}
	}

	IEnumerator NOS () {
		isNos = true;
		Singleton<PlayerDriver>.ins.NOS (true);
		while ( nosCash > 0 ) {
			nosCash -= Time.unscaledDeltaTime * 0.2f;
			nosMeter.Fill (nosCash);
			yield return new WaitForEndOfFrame ();
		}
		// Afterwards the boost is switched off on PlayerDriver and the NOS meter is hidden.
		nosCash = 0;
		isNos = false;
		Singleton<PlayerDriver>.ins.NOS (false);
		nosMeter.gameObject.SetActive(false);
		yield return null;
	}
}
