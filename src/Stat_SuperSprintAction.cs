/*
 * Runs a two-clip super sprint for the local player. The constructor spawns two effects once and
 * hides them. Enter marks the character as skilling, slows time to 0.1, plays "skill52_01" with
 * "skill52_02" queued, starts the super sprint along "dir", ends super mode and shows the sword
 * effect at the start point. UpdateDelegate drifts forward during the first clip and fires a
 * one-time burst when the second clip starts. When neither clip is playing, it calls Exit and
 * switches to move or idle. Until then, only death can interrupt the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_SuperSprintAction : Stat_BaseAction
{
    private Transform ef_linehit = null;
    private Transform ef_swordExteme = null;
    /// <summary>
    /// m_end is set only when the state finishes on its own. m_onlyOne makes the second-clip burst
    /// run once and marks that the burst has happened.
    /// </summary>
    private bool m_end = false;
    private bool m_onlyOne = false;

    public Stat_SuperSprintAction(Stat_StateManager statMgr) : base(statMgr) 
    { 
        ef_linehit = PrefabManager.Instance().Spawn("ef_linehit");
        ef_linehit.gameObject.SetActive(false);

        ef_swordExteme = PrefabManager.Instance().Spawn("sword_extreme");
        ef_swordExteme.gameObject.SetActive(false);
        ef_swordExteme.GetComponent<Ef_base>().m_skillId = 400106;
    }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        UIBattleCFZ.Play();
        RecordTaskData();
        ComboCtrl.instance.Reset();
        m_char.IsSkilling = true;
        m_char.SetAtkCollision(false);

        // Both flags are reset before base.Enter, so a repeated cast starts fresh.
        m_onlyOne = false;
        m_end = false;
        base.Enter(param, clearDelegates);

        m_char.m_animation.Stop();
        m_char.m_animation.Play("skill52_01");
        m_char.m_animation.PlayQueued("skill52_02");

        // Mass 6 and drag 15 set how far the later 6000 force carries the character.
        m_char.rigidbody.mass = 6f;
        m_char.rigidbody.drag = 15f;

        GameCtrl.SetTimeScale(0.1f);

        MyPlayer player = m_char as MyPlayer;
        Vector3 dir = (Vector3)param["dir"];
        player.SetSuperSprinting(dir);

        player.SuperMode = false;
        player.SuperModeEnd();

        ef_swordExteme.GetComponent<Sword_Extreme>().SetStartPos(m_char.GetCurPos() + Vector3.up * 0.1f);
        ef_swordExteme.gameObject.SetActive(true);

        HeroSounds.Instance.SkillWhoopSound(player);
        player.UpdateAttackSpeed();
        player.SetColliderEnabled(false);
        return true;
    }

    public override bool UpdateDelegate()
    {
        if (m_char.m_animation.IsPlaying("skill52_01"))
        {
            // Slow drift along the current direction while the first clip plays. The facing
            // follows the direction unless it is zero.
            m_char.AddCurPos(m_char.GetCurDir() * 0.03f * Time.deltaTime);
            if (m_char.GetCurDir() != Vector3.zero)
            {
                m_char.transform.forward = m_char.GetCurDir();
            }
        }
        else if (m_char.m_animation.IsPlaying("skill52_02"))
        {
            if (m_onlyOne)
            {
                return true;
            }
            ef_linehit.position = m_char.GetCurPos() + Vector3.up * 0.02f;
            ef_linehit.right = -m_char.transform.forward;
            ef_linehit.gameObject.SetActive(true);

            // Normal time returns here with the burst. Dying during the slow phase restores it in
            // CanTransition instead.
            GameCtrl.RecoverTimeScale();
            m_char.transform.GetComponent<Rigidbody>().AddForce(m_char.transform.forward * 6000f);
            m_onlyOne = true;
        }
        else
        {
            if (m_onlyOne)
            {
                m_end = true;
                // Exit runs first and clears IsSkilling. Together with m_end being set, this lets
                // CanTransition accept the next state.
                Exit();
                if (m_char.normalAtkEnableMove)
                {
                    SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
                }
                else
                {
                    SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
                }
            }
        }
        return true;
    }

    public override bool Exit()
    {
        if (m_char.IsPlayer())
            DailyTaskDataManager.instance.RecordKillOnce();
        m_char.SetColliderEnabled(true);
        m_char.IsSkilling = false;
        m_char.SetAtkCollision(true);

        (m_char as Player).ResetRigidBody();
        // In guide module 1, finishing the sprint advances the current guide event.
        if (MonoInstancePool.getInstance<GuideLocalData>(true).curGuideModule == 1)
        {
            GuiModuleBase guideEvent = GuideManager._instance.getCurEvent();
            if (guideEvent != null)
            {
                guideEvent.next();
            }
        }
        return base.Exit();
    }

    public override bool CanTransition(enStat stat)
    {
        if (stat == enStat.STAT_ACTION_DEAD)
        {
            // Death can arrive while time is still slowed to 0.1, so the time scale is restored
            // before accepting it.
            GameCtrl.RecoverTimeScale();
            return true;
        }
        if (m_char.IsSkilling)
        {
            return false;
        }
        if (!m_end)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts the cast like a rage skill: the player resets killOnceCount, advances daily task 6
    /// and records "rageSkill".
    /// </summary>
    private void RecordTaskData()
    {
        if (m_char.IsPlayer())
        {
            DailyTaskDataManager.instance.killOnceCount = 0;
            DailyTaskDataManager.instance.DoDailyTask(6, 1);
            DataStatistics.instance.AddRecord("rageSkill", 1);
        }
    }
}
