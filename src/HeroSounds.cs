using UnityEngine;

/// <summary>
/// The heroes' battle sounds, loaded once from Sound/Hero/&lt;name&gt; and played on the
/// fighter's own audio source. A missing fighter or source stays silent.
/// </summary>
public class HeroSounds
{
	/// <summary>
	/// Created on first access and kept for the rest of the run; every caller shares one clip
	/// cache.
	/// </summary>
	private static HeroSounds _instance;
	public static HeroSounds Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new HeroSounds();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Maps a clip name to its loaded clip. A name that failed to load maps to null, so it is never
	/// loaded again.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, AudioClip> m_clips = new System.Collections.Generic.Dictionary<string, AudioClip>();

	private void Play(Character cha, string name)
	{
		// The sound switch is checked before any load, so nothing is loaded from Resources while
		// sound is off.
		if (cha == null || cha.audio == null || !GlobalData.soundSwitch)
		{
			return;
		}
		AudioClip clip;
		if (!m_clips.TryGetValue(name, out clip))
		{
			clip = Resources.Load("Sound/Hero/" + name) as AudioClip;
			// A null result is stored too, so a clip that is not there costs only one
			// Resources.Load.
			m_clips[name] = clip;
		}
		if (clip != null)
		{
			cha.audio.PlayOneShot(clip);
		}
	}

	public void NormalAtkWhoopSound(Player player, int idx) { Play(player, "atk_whoop" + idx); }
	/// <summary>
	/// A negative idx picks the plain clip: -1 plays "hit", 2 plays "hit2".
	/// </summary>
	public void PlayHitSound(Player player, int idx) { Play(player, idx < 0 ? "hit" : "hit" + idx); }
	public void PlaySwingSound(Player player) { Play(player, "swing"); }
	public void PlayStepSound(Player player) { Play(player, "step"); }
	public void PlayDodgeSound(Player player) { Play(player, "dodge"); }
	public void PlayDieSound(Player player) { Play(player, "die"); }
	public void Block(Player player) { Play(player, "block"); }
	public void Blood(Character cha) { Play(cha, "blood"); }
	public void Hamer(Character cha) { Play(cha, "hamer"); }
	public void BornSound(General general) { Play(general, "born"); }
	public void SkillStart(Character cha) { Play(cha, "skill_start"); }
	public void SkillWhoopSound(Character cha) { Play(cha, "skill_whoop"); }
}
