/*
 * Runs two independent state machines for one character: an action state (idle, attack, move and
 * so on) and a control state (AI, user or cutscene). Each state object is created by CreateStat on
 * first use, cached per enum key and reused on later entries, so its fields and registered
 * delegates persist. Update ticks the current action, then the current control, then the timer
 * manager. Awake must run before anything else, because it builds the caches, and SetCharacter
 * must be called before the first successful action change, which notifies the character.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_StateManager : MonoBehaviour
{
    /// <summary>
    /// Action keys must lie in 1..98 and control keys in 101..198, the ranges that AddActionState
    /// and AddControlState accept.
    /// </summary>
    private Dictionary<enStat, Stat_Base> m_actionStateMgr;
    private Dictionary<enStat, Stat_Base> m_controlStateMgr;
    /// <summary>
    /// Updated only when the requested state differs from the current one, so re-entering the same
    /// state keeps the older value.
    /// </summary>
    private enStat  m_preActionState;
    private enStat  m_curActionState;
    /// <summary>
    /// Set at the start of every SetCurActionState call, even when the transition is then refused,
    /// so NextStat reports the last request rather than the current state.
    /// </summary>
    private enStat  m_nextStat;
    /// <summary>
    /// Update ticks no control state until a state is stored under the current key.
    /// </summary>
    private enStat  m_curControlState = enStat.STAT_CONTROL;
    public Character m_char { get; set; }
    TimerManager m_timerMgr = new TimerManager();
    void Awake()
    {
        m_actionStateMgr = new Dictionary<enStat, Stat_Base>();
        m_controlStateMgr = new Dictionary<enStat, Stat_Base>();
    }

    void Start()
    {
    }

    void Update()
    {
        // The guard matters before the first SetCurActionState, when the default enum value has no
        // cached entry.
        if (m_actionStateMgr.ContainsKey(m_curActionState))
        {
            m_actionStateMgr[m_curActionState].Update();
        }
        if (m_controlStateMgr.ContainsKey(m_curControlState))
        {
            m_controlStateMgr[m_curControlState].Update();
        }

        m_timerMgr.Update();
    }

    public void SetCharacter(Character character)
    {
        m_char = character;
    }

    public void ResetState()
    {
        // Forced, so the current state's CanTransition cannot veto the reset.
        SetCurActionState(enStat.STAT_ACTION_IDLE,null,true);
    }

    /// <summary>
    /// Maps each enum value to a new state instance. Values with no case log an error and return
    /// null, and the add methods store that null as is.
    /// </summary>
    public Stat_Base CreateStat(enStat stat)
    {
        switch (stat)
        {
            case enStat.STAT_ACTION_IDLE:
                return new Stat_IdleAction(this);
            case enStat.STAT_ACTION_ATK:
                return new Stat_AtkAction(this);
            case enStat.STAT_ACTION_SKILL:
                return new Stat_SkillAction(this);
            case enStat.STAT_ACTION_MOVE:
                return new Stat_MoveAction(this);
            case enStat.STAT_ACTION_ATK_MOVE:
                // Shares the move class with STAT_ACTION_MOVE, but because states are cached per
                // key, each of the two gets its own instance.
                return new Stat_MoveAction(this);
            case enStat.STAT_ACTION_DODGE:
                return new Stat_DodegeAction(this);
            case enStat.STAT_ACTION_BORN:
                return new Stat_BornAction(this);
            case enStat.STAT_ACTION_DEAD:
                return new Stat_DeadAction(this);
            case enStat.STAT_ACTION_HIT:
                return new Stat_HitAction(this);
            case enStat.STAT_ACTION_XULI_HIT:
                return new Stat_XuLiHitAction(this);
            case enStat.STAT_ACTION_SHIELD:
                return new Stat_ShieldAction(this);
            case enStat.STAT_ACTION_RUN_AWAY:
                return new Stat_RunAwayAction(this);
            case enStat.STAT_ACTION_FOLLOW:
                return new Stat_FollowAction(this);
            case enStat.STAT_ACTION_CHARM:
                return new Stat_CharmAction(this);
            case enStat.STAT_ACTION_CHACKLES:
                return new Stat_ShacklesAction(this);
            case enStat.STAT_ACTION_AVATAR:
                return new Stat_AvatarAction(this);
            case enStat.STAT_ACTION_REVIVE:
                return new Stat_ReviveAction(this);
            case enStat.STAT_ACTION_COMMONANI:
                return new Stat_CommonAniAction(this);
            case enStat.STAT_ACTION_GRABATK:
                return new Stat_GrabAtkAction(this);
            case enStat.STAT_ACTION_SPRINT:
                return new Stat_SprintAction(this);
            case enStat.STAT_ACTION_SUPERSPRINT:
                return new Stat_SuperSprintAction(this);
            case enStat.STAT_ACTION_ANGER:
                return new Stat_AngerAction(this);
            case enStat.STAT_ACTION_GRABED:
                return new Stat_GrabedAction(this);
            case enStat.STAT_ACTION_JUMP_SKILL:
                return new Stat_JumpSkillAction(this);
            case enStat.STAT_ACTION_WHEEL_SKILL:
                return new Stat_WheelSkillAction(this);
            case enStat.STAT_ACTION_ROLL_SKILL:
                return new Stat_RollSkillAction(this);
            case enStat.STAT_ACTION_SPURT_SKILL:
                return new Stat_SpurtSkillAction(this);
            case enStat.STAT_ACTION_ZHANGFEI2_SKILL:
                return new Stat_Zhangfei2SkillAction(this);
            case enStat.STAT_ACTION_LVBU3_SKILL:
                return new Stat_Lvbu3SkillAction(this);
            case enStat.STAT_ACTION_DIANWEI3_SKILL:
                return new Stat_Dianwei3SkillAction(this);
            case enStat.STAT_ACTION_XULI_SKILL:
                return new Stat_XuLiSkillAction(this);
            case enStat.STAT_ACTION_GENERAL_CAST:
                return new Stat_GeneralCastAction(this);
            case enStat.STAT_ACTION_WALK:
                return new Stat_WalkAction(this);
            case enStat.STAT_ACTION_SHOCK:
                return new Stat_ShockAction(this);
            case enStat.STAT_ACTION_FREEZE:
                return new Stat_FreezeAction(this);
            case enStat.STAT_ACTION_DARKEN:
                return new Stat_DarkenAction(this);
            case enStat.STAT_ACTION_DASHATTACK:
                return new Stat_DashAttackAction(this);
            //控制
            case enStat.STAT_CONTROL_AI:
                return new Stat_AIControl(this);
            case enStat.STAT_CONTROL_USER:
                return new Stat_UserControl(this);
            case enStat.STAT_CONTROL_CUTSCENES:
                return new Stat_CutscenesControl(this);
            case enStat.STAT_ACTION_ZHAOYUNER_AVATAR:
                return new Stat_ZhaoyunAvatarAction(this);

        }
        Debug.LogError("stat is not have stat=" + stat);
        return null;
    }

    public enStat GetCurActionState()
    {
        return m_curActionState;
    }

    public enStat GetCurControlState()
    {
        return m_curControlState;
    }

    /// <summary>
    /// The indexer throws if the current action state was never added; the null check only covers a
    /// stored null.
    /// </summary>
    public void ProcessCurDelegate()
    {
        var  temp = m_actionStateMgr[m_curActionState];
        if (temp != null)
            temp.ProcessDelegate();
    }

    public bool CanCurActionStateTransition(enStat stat)
    {
        if (m_actionStateMgr.ContainsKey(m_curActionState))
        {
            var b = m_actionStateMgr[m_curActionState].CanTransition(stat);
            return b;
        }
        // With no current state object there is nothing to veto, so any target counts as
        // reachable.
        return true;
    }

    public enStat NextStat
    {
        get { return m_nextStat; }
    }

    /// <summary>
    /// Asks the current state CanTransition unless bForce is set, exits it, creates the target if
    /// needed, clears all timers, enters the target and notifies the character. For example, if ATK
    /// refuses IDLE without force, the call returns false with ATK still current and still entered.
    /// Requesting the current state exits and re-enters the same instance.
    /// </summary>
    public bool SetCurActionState(enStat stat, Dictionary<string, object> param = null, bool bForce = false, bool clearDelegates = false)
    {
        bool b = true;
        m_nextStat = stat;
        if (m_actionStateMgr.ContainsKey(m_curActionState))
        {
            if (!bForce)
            {
                b = m_actionStateMgr[m_curActionState].CanTransition(stat);
                if (!b)
                {
                    return false;
                }
            }
            m_actionStateMgr[m_curActionState].Exit();
        }

        // The target must be in 1..98; otherwise nothing is added and the lookup before Enter
        // throws.
        if (!m_actionStateMgr.ContainsKey(stat))
        {
            AddActionState(stat);
        }
        
        // Runs before Enter, so timers from the old state die here while timers the new state
        // schedules in Enter survive.
        ClearTimer();
        if (m_curActionState != stat)
        {
            m_preActionState = m_curActionState;
        }

        m_curActionState = stat;
        b = m_actionStateMgr[stat].Enter(param,clearDelegates);

        // On failure the failed state stays current and has already been exited, the previous
        // state is gone too, and OnStateChange is not called.
        if (!b)
        {
            m_actionStateMgr[m_curActionState].Exit();
            return false;
        }
        m_char.OnStateChange(stat,param);
        return true;
    }

    /// <summary>
    /// Unlike the action version there is no force flag, and the result of Enter is ignored, so the
    /// call returns true once the current state allows it. The target must be in 101..198.
    /// </summary>
    public bool SetCurControlState(enStat stat, Dictionary<string, object> param = null)
    {
        if (m_controlStateMgr.ContainsKey(m_curControlState))
        {
            var b = m_controlStateMgr[m_curControlState].CanTransition(stat);
            if (!b)
            {
                return false;
            }
            m_controlStateMgr[m_curControlState].Exit();
        }

        if (!m_controlStateMgr.ContainsKey(stat))
        {
            AddControlState(stat);
        }

        m_curControlState = stat;
        m_controlStateMgr[stat].Enter(param);
        return true;
    }

    public Stat_BaseControl GetStatControl(enStat stat)
    {
        if (m_controlStateMgr.ContainsKey(stat))
        {
            // Returns null until that control state has been entered at least once.
            return (Stat_BaseControl)m_controlStateMgr[stat];
        }
        return null;
    }

    /// <summary>
    /// Add-or-replace on the state's delegate table. Unlike the action version it does not create
    /// the state, so it returns false for a control state that was never entered.
    /// </summary>
    public bool SetControlStatDelegates(enStat stat, string key, StatDelegate del)
    {
        if (!m_controlStateMgr.ContainsKey(stat))
        {
            return false;
        }

        var statDelMgr = m_controlStateMgr[stat].m_delegateMgr;
        if (!statDelMgr.ContainsKey(key))
        {
            statDelMgr.Add(key, del);
            return true;
        }
        statDelMgr[key] = del;
        return true;
    }

    /// <summary>
    /// Creates the state if absent, so delegates can be registered before the first entry. A null
    /// del is stored under the key as is.
    /// </summary>
    public bool SetActionStatDelegates(enStat stat, string key, StatDelegate del = null)
    {
        if (!m_actionStateMgr.ContainsKey(stat))
        {
            AddActionState(stat);
        }

        var statDelMgr = m_actionStateMgr[stat].m_delegateMgr;
        if (!statDelMgr.ContainsKey(key))
        {
            statDelMgr.Add(key, del);
            return true;
        }
        statDelMgr[key] = del;
        return true;
    }

    private bool AddActionState(enStat e)
    {
        // Both bounds are exclusive: 5 is accepted, while 0 and 99 return false without creating
        // anything.
        if ((int)e <= 0 || (int)e >= 99)
        {
            return false;
        }

        if (m_actionStateMgr.ContainsKey(e))
        {
            // An existing entry is kept, so the same instance and its delegates are reused.
            return true;
        }

        Stat_Base stat = CreateStat(e);
        m_actionStateMgr.Add(e, stat);
        return true;
    }

    private bool AddControlState(enStat e)
    {
        if ((int)e <= 100 || (int)e >= 199)
        {
            return false;
        }

        if (m_controlStateMgr.ContainsKey(e))
        {
            return true;
        }

        Stat_Base stat = CreateStat(e);
        m_controlStateMgr.Add(e, stat);
        return true;
    }

    /// <summary>
    /// The timer lives only until the next action change clears the list, so it is tied to the
    /// current action.
    /// </summary>
    public Timer AddTimer(float delay, Timer.TimerCallFunc func, object[] param = null, bool _loop = false)
    {
        Timer timer = new Timer(delay,func,_loop,param);
        m_timerMgr.Add(timer);
        return timer;
    }

    public bool RemoveTimer(Timer timer)
    {
        m_timerMgr.Remove(timer);
        return true;
    }

    //remove当前行为的所有timer调用，以免不同Action的TIMER无法处理
    public void ClearTimer()
    {
        // Empties the list directly instead of going through Remove.
        m_timerMgr.m_aryTimers.Clear();
    }
}
