/*
 * A scene singleton holding boss audio clips. Clips are picked by matching their names against the
 * boss's resource name plus a suffix, then played on the character's audio source. Instance stays
 * null until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSounds : MonoBehaviour
{
    private static BossSounds _instance;

    public static BossSounds Instance
    {
        get { return _instance; }
    }

    public AudioClip m_menghuo;

    public List<AudioClip> m_dieSound = new List<AudioClip>();
    public List<AudioClip> m_skillWhoopSound = new List<AudioClip>();
    public List<AudioClip> m_bornSound = new List<AudioClip>();

	void Start ()
    {
        _instance = this;
	}

    public void PlayMenghuo3(Character cha)
    {
        if (m_menghuo)
        {
            cha.audio.PlayOneShot(m_menghuo);
        }
    }

    public void PlayDieSound(Character cha)
    {
        AudioClip ac = GetSoundName(cha,"die");
        if (ac != null)
        {
            cha.audio.PlayOneShot(ac);
        }
    }

    /// <summary>
    /// Same lookup as PlayDieSound, but plays on the given audio source instead of the character's
    /// own.
    /// </summary>
    public void PlayerDieSound(Character cha,AudioSource audio)
    {
        AudioClip ac = GetSoundName(cha, "die");
        if (ac != null)
        {
            audio.PlayOneShot(ac);
        }
    }


    public void PlaySkillWhoopSound(Character cha)
    {
        AudioClip ac = GetSoundName(cha, "skill");
        if (ac != null)
        {
            cha.audio.PlayOneShot(ac);
        }
    }

    public void PlayBornSound(Character cha)
    {
        AudioClip ac = GetSoundName(cha, "apr");

        if (ac != null)
        {
            cha.audio.PlayOneShot(ac);
        }
    }

    public AudioClip GetSoundName(Character cha, string soundName)
    {
        string resName = cha.m_data.GetResName();

        // This resource name reuses the sound clips of another resource.
        if (resName == "Boss_dongzhuo")
            resName = "Boss_sunquan";

        // For example, a res name of "X" with "die" looks for a clip named "X_die".
        resName = resName + "_" + soundName;

        switch (soundName)
        {
            case "apr":
                for (int i = 0; i < m_bornSound.Count;i++ )
                {
                    if (m_bornSound[i].name == resName)
                    {
                        return m_bornSound[i];
                    }
                }
                break;
            case "die":
                for (int i = 0; i < m_dieSound.Count; i++)
                {
                    if (m_dieSound[i].name == resName)
                    {
                        return m_dieSound[i];
                    }
                }
                break;
            case "skill":
                // Unity's integer Random.Range excludes the upper bound, so the suffix is 1 or 2.
                // For example, "X_skill" becomes "X_skill1" or "X_skill2".
                int sID = Random.Range(1,3);
                resName = resName + sID;
                for (int i = 0; i < m_skillWhoopSound.Count; i++)
                {
                    if (m_skillWhoopSound[i].name == resName)
                    {
                        return m_skillWhoopSound[i];
                    }
                }
                break;
        }
        // Returns null for an unknown sound kind or when no clip name matches.
        return null;
    }
}
