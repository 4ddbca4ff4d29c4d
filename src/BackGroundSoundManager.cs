using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The scene's background music: level music, boss music, volume from the settings.
/// </summary>
public class BackGroundSoundManager : MonoBehaviour
{
	private static BackGroundSoundManager current;
	public AudioClip bossMusic;

	void Awake()
	{
		current = this;
	}

	void Start()
	{
		setVolume(UserData.instance.backGroundVolome);
	}

	public void setVolume(float volume)
	{
		if (audio)
			audio.volume = volume;
	}

	public static void SetVolume(ObscuredFloat volume)
	{
		if (current)
			current.setVolume(volume);
	}

	public static void PlayBossMusic()
	{
		if (current && current.audio && current.bossMusic)
		{
			current.audio.clip = current.bossMusic;
			current.audio.Play();
		}
	}
}
