/*
 * Simulates the player bike's speed each physics step. Forward speed is eased toward maxSpeed,
 * toward minSpeed, or coasts, depending on the sign of gas. Lateral speed is eased toward dir. The
 * result is written to the Rigidbody. A gearbox shifts on fixed speed thresholds and pauses
 * throttle briefly after each upshift. The state it tracks drives engine pitch, skid marks and
 * sounds. Callers set gas and dir from outside, and NOS scales the speed limits.
 */
using UnityEngine;

public class RacingBody : MonoBehaviour {
	Rigidbody rigid;
	[HideInInspector] public EffectsAudio effectsAudio;
	[HideInInspector] public EffectsBody effectsBody;
	[HideInInspector] public float maxSpeed, minSpeed, acceleration, breakForce, steerSpeed, gearPassTime;
	/// <summary>
	/// Threshold speeds between gears. Gear n spans gearPassSpeeds[n-1] to gearPassSpeeds[n], so
	/// the highest gear is Length - 1.
	/// </summary>
	[HideInInspector] public float[] gearPassSpeeds;

	int curGear = 1;
	float gearTime;
	float pitchGas, pitchGear;
	public float gas, dir;
	public Vector3 velocity;
	
	public bool isNos, skidSteer, skidBrake;
	public GameObject skidMarks;

	void Start () {
		curGear = 1;
		rigid = GetComponent<Rigidbody> ();
		// Disables the component in scenes with no MnRace, such as menus.
		if ( !Singleton<MnRace>.ins ) { enabled = false; }
	}

	public void FixedUpdate () {
		pitchGas = Mathf.Clamp01(Mathf.Lerp (pitchGas, gas, 0.1f));
		// Position of the speed inside the current gear's band, mapped to 0.25–1. For example,
		// with bands 0 and 30 and speed 15, the fraction 0.5 becomes 0.625. The engine pitch mixes
		// 60% of this with 40% of the smoothed throttle.
		pitchGear = Mathf.Clamp01 ((velocity.z - gearPassSpeeds[curGear - 1]) / (gearPassSpeeds[curGear] - gearPassSpeeds[curGear - 1]));
		pitchGear = Mathf.Lerp (0.25f, 1, pitchGear);
		if ( Singleton<MnRace>.ins.isStarted ) {
			effectsAudio.EnginePitch (pitchGear * 0.6f + pitchGas * 0.4f);
			// Dividing by timeScale enlarges the steering target in slow motion; at 0.4 it becomes
			// 2.5 times larger.
			dir *= steerSpeed / Time.timeScale;
			Drive ();
			Steer ();
			rigid.velocity = velocity;
		} else {
			effectsAudio.EnginePitch(pitchGas);
		}
		skidMarks.SetActive (skidBrake || skidSteer);
	}

	void Steer () {
		if ( Time.timeScale > 0 ) { velocity.x = Mathf.Lerp (rigid.velocity.x, dir, Time.fixedDeltaTime * 4f); }
		skidSteer = velocity.z > 50f && Mathf.Abs(velocity.x) > 5f;
		effectsAudio.SkidSound (skidSteer);
	}

	void Drive () {
		if ( gas > 0 ) {
			// During the pause after an upshift, throttle is cut and forward speed is left
			// unchanged. Dividing acceleration by curGear makes higher gears pull more slowly.
			if ( gearTime > 0 ) {
				gearTime -= Time.deltaTime;
				gas = 0f;
			} else {
				velocity.z = Mathf.Lerp (rigid.velocity.z, maxSpeed, Time.fixedDeltaTime * acceleration / curGear);
			}
			skidBrake = false;
		} else if ( gas < 0 && (velocity.z - minSpeed) > 1 ) {
			velocity.z = Mathf.Lerp (rigid.velocity.z, minSpeed , Time.fixedDeltaTime * breakForce);
			if ( !skidBrake ) { skidBrake = velocity.z > 40f; }
		} else {
			velocity.z = Mathf.Lerp (rigid.velocity.z, minSpeed, Time.fixedDeltaTime * 0.1f);
			skidBrake = false;
		}
		effectsAudio.BrakeSound (skidBrake);
		GearBox ();
	}

	void GearBox () {
		if ( curGear < gearPassSpeeds.Length - 1 && velocity.z >= gearPassSpeeds[curGear] ) {
			curGear++;
			gearTime = gearPassTime;
			effectsAudio.GearSound ();
			effectsBody.builderExhaust[0].OneShot ();
		}
		// Upshift happens at the next threshold, but downshift only below 90% of the current one.
		// For example, at a threshold of 30 the bike shifts up at 30 and back down below 27, which
		// stops it from switching gear on every step.
		if ( curGear > 1 && velocity.z < gearPassSpeeds[curGear - 1] * 0.9f ) {
			curGear--;
		}
	}

	public void OnGamePause (object value) {
		bool set = (bool)value;
		enabled = !set;
		rigid.isKinematic = set;
		if ( set ) {
			effectsAudio.EnginePitch (0);
			effectsAudio.BrakeSound (false);
			effectsAudio.SkidSound (false);
		}
	}

	/// <summary>
	/// The factors 1.25 and 0.8 cancel out, as do 2 and 0.5, so an on and off pair leaves the
	/// values as they were.
	/// </summary>
	public void NOS (bool value) {
		Singleton<MnDebug>.ins.Log("NOS: " +value);
		isNos = value;
		if ( value ) {
			maxSpeed *= 1.25f;
			acceleration *= 2f;
			effectsBody.builderExhaust[1].Emission(true);
		} else {
			maxSpeed *= 0.8f;
			acceleration *= 0.5f;
			effectsBody.builderExhaust[1].Emission(false);
		}
	}
}
