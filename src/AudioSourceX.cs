using System;
using UnityEngine;

/// <summary>
/// Wraps an AudioSource. Pitch is set relative to the pitch the source had on Awake, or to the
/// pitch of the last AssetAudio given.
/// </summary>
[Serializable]
public class AudioSourceX
{
	public AudioSource source;
	float pitch = 1f;
	bool awoken;

	public void Awake()
	{
		if(awoken) return;
		awoken = true;
		pitch = source.pitch;
	}

	public void Enable(bool value)
	{
		source.mute = !value;
	}

	public void SetAudio(AssetAudio asset)
	{
		source.clip = asset.clip;
		pitch = asset.pitch;
		source.pitch = pitch;
	}

	public void Pitch(float value)
	{
		source.pitch = pitch * value;
	}

	public void Play()
	{
		source.Play();
	}

	/// <summary>
	/// A looping sound is started once and keeps playing until it is deactivated.
	/// </summary>
	public void Activate(bool value)
	{
		if(value)
		{
			if(!source.isPlaying) source.Play();
		}
		else if(source.isPlaying)
		{
			source.Stop();
		}
	}

	public void ActivateWay(bool loop, bool value)
	{
		source.loop = loop;
		Activate(value);
	}
}
