/*
 * Plays a looping preview of a skill on a character. Play looks up the skill's editor config,
 * starts its animation, queues its effects by time, and schedules a return to idle and a full
 * replay. Update spawns each queued effect once the elapsed time reaches its frame value. Stop
 * despawns the effects, clears the queues and cancels both callbacks. Init must run before Play,
 * because both rely on the cached Animation.
 */
using UnityEngine;

public class ShowSkill : MonoBehaviour
{
	public AnimationClip[] aniMgr;

	private SkillConfigs m_skillConfig;

	private Animation m_animation;

	private float m_delay;

	private int m_skillId;

	private int m_curConfigId;

	private Transform m_player;

	private System.Collections.Generic.List<string> m_fxs = new System.Collections.Generic.List<string>();

	private System.Collections.Generic.List<float> m_frames = new System.Collections.Generic.List<float>();

	private System.Collections.Generic.List<Transform> m_fxObj = new System.Collections.Generic.List<Transform>();

	/// <summary>
	/// Zero marks a scale not yet captured. Init records the first scale it sees here, so
	/// ResetScale can restore it after SetSkillScale or the special scale.
	/// </summary>
	private Vector3 mScale = Vector3.zero;

	private Vector3 baseScale = new Vector3(1.1f, 1.1f, 1.1f);

	private Vector3 specialScale = new Vector3(2f, 2f, 2f);

	public Hero m_hero;

	private void Start()
	{
		m_delay = 0f;
	}

	public void Init()
	{
		Transform player = base.transform.FindChild("player");
		Init(player);
	}

	public void Init(Transform _player)
	{
		m_player = _player;
		if (mScale == Vector3.zero)
		{
			mScale = base.transform.localScale;
		}
		m_animation = m_player.animation;
		m_skillConfig = ObjectManager.skillConfigs;
		for (int i = 0; i < aniMgr.Length; i++)
		{
			AnimationClip animationClip = aniMgr[i];
			m_animation.AddClip(animationClip, animationClip.name);
		}
		// Needs an animation state named idle_blade, which AnimationEd_CB also plays.
		m_animation["idle_blade"].speed = 0.1f;
	}

	public void Play(int skillId)
	{
		// Stop also resets m_delay, so effect timings count from this call.
		Stop();
		m_skillId = skillId;
		int configId = StaticSkill.Instance().getInt(skillId, "editor_config_id");
		if (configId == 400401)
		{
			m_animation["skill11"].speed = 0.67f;
		}
		else
		{
			m_animation["skill11"].speed = 1f;
		}
		m_curConfigId = configId;
		Config config = m_skillConfig.GetConfigByID(configId);
		string aniName = config.m_aniName;
		m_animation.Play(aniName);
		float animationTime = GetAnimationTime(aniName);
		// The replay waits 0.8 seconds past the clip's end: a 2-second clip at speed 1 replays
		// after 2.8 seconds, and skill 401301 waits 3 seconds more.
		float replayDelay = animationTime + 0.8f;
		if (skillId == 401301)
		{
			replayDelay += 3f;
		}
		for (int j = 0; j < config.m_fx.Count; j++)
		{
			float frame = config.m_fx[j].frame;
			string fxPath = config.m_fx[j].name;
			if (fxPath != string.Empty)
			{
				// Keeps only the bare name that PrefabManager spawns by: a path like
				// Fx/Skill/boom.prefab becomes boom.
				string noExtension = fxPath.Split('.')[0];
				string[] parts = noExtension.Split('/');
				int count = parts.Length;
				string fxName = parts[count - 1];
				m_fxs.Add(fxName);
				m_frames.Add(frame);
			}
		}
		Invoke("AnimationEd_CB", animationTime);
		Invoke("Replay_CB", replayDelay);
	}

	public void Stop()
	{
		for (int i = 0; i < m_fxObj.Count; i++)
		{
			PrefabManager.Instance().Despawn(m_fxObj[i]);
		}
		m_fxObj.Clear();
		m_animation.Stop();
		GameCtrl.RecoverTimeScale();
		m_fxs.Clear();
		m_frames.Clear();
		m_delay = 0f;
		CancelInvoke("AnimationEd_CB");
		CancelInvoke("Replay_CB");
		SetSkillScale();
	}

	private void AnimationEd_CB()
	{
		m_animation.Play("idle_blade");
		CancelInvoke("AnimationEd_CB");
	}

	private void Replay_CB()
	{
		// Play calls Stop first, so each replay clears the previous effects before it restarts;
		// the loop ends only through Stop.
		Play(m_skillId);
	}

	public float GetAnimationTime(string aniName)
	{
		float result = 0f;
		if (m_animation)
		{
			AnimationState animationState = m_animation[aniName];
			if ((bool)animationState && animationState.speed != 0f)
			{
				// Playback time is clip length divided by speed, so a 2-second clip at speed 0.67
				// lasts about 2.99 seconds. A missing state or a speed of zero gives 0.
				result = animationState.length / animationState.speed;
			}
		}
		return result;
	}

	public Transform PlaySkillFx(string fxName)
	{
		Transform fx = null;
		if (!string.IsNullOrEmpty(fxName))
		{
			fx = PrefabManager.Instance().Spawn(fxName);
			SafeGameObject.SetActiveSafe(fx.gameObject, false);
			int posType = fx.GetComponent<Ef_base>().m_posType;
			bool rotationWithTarget = fx.GetComponent<Ef_base>().m_rotationWithTarget;
			Quaternion rotation = Quaternion.identity;
			if (rotationWithTarget)
			{
				rotation = base.transform.rotation;
			}
			// Position type 8 parents the effect to the hero's Bip01 bone, which needs m_hero to
			// be set and the effect to have a wing1 child and an Ef_fixed component.
			if (posType == 8)
			{
				fx.parent = m_hero.transform.FindChild("Bip01");
				fx.localPosition = new Vector3(0f, 0f, 0f);
				fx.rotation = rotation;
				fx.FindChild("wing1").localPosition = new Vector3(0f, 0.068f, 0f);
				fx.GetComponent<Ef_fixed>().m_followMe = false;
			}
			else
			{
				Ef_base.GetPosByType(fx, base.transform, posType, true);
			}
			Ef_base efBase = fx.GetComponent<Ef_base>();
			efBase.m_user = base.transform;
			fx.GetComponent<Ef_base>().m_skillId = 1;
			efBase.m_param[0] = -1f;
			SafeGameObject.SetActiveSafe(fx.gameObject, true);
		}
		return fx;
	}

	private void Update()
	{
		m_delay += Time.deltaTime;
		for (int i = 0; i < m_frames.Count; i++)
		{
			// A value of -1 marks an effect already spawned, so each effect fires once per Play.
			if (m_frames[i] != -1f && m_frames[i] <= m_delay)
			{
				if (m_curConfigId == 400102)
				{
					base.transform.localScale = specialScale;
				}
				Transform fx = PlaySkillFx(m_fxs[i]);
				if (fx)
				{
					m_fxObj.Add(fx);
				}
				m_frames[i] = -1f;
			}
		}
	}

	public void SetSkillScale()
	{
		base.transform.localScale = baseScale;
	}

	public void ResetScale()
	{
		base.transform.localScale = mScale;
	}
}
