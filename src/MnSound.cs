using UnityEngine;

public class MnSound : Singleton<MnSound>
{
	public AudioSource music;
	public AudioSource coinLoop;
	public bool carEffect = true;

	/// <summary>
	/// Applies the saved music and effects settings. Car sounds follow the "CarAudio" event.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		PlayerSave save = Singleton<MnPlayer>.ins.playerSave;
		music.mute = !save.music;
		if(!music.isPlaying) music.Play();
		coinLoop.mute = !save.effects;
		carEffect = save.effects;
		Messenger<bool>.Broadcast("CarAudio", carEffect);
	}
}
