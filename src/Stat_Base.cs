/*
 * Runs one state of a character's state machine: Enter copies any "update", "exit" or "warning"
 * delegates from its parameter dictionary into m_delegateMgr, then ProcessDelegate decides which
 * callable each of Update, Exit and Warning will invoke. Requests to change state are passed on to
 * the shared Stat_StateManager. Until Enter has run once, the three resolved delegate fields are
 * null, so Update, Warning and Exit simply return true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Base for action and control states: per-state delegates passed in params or set later override
/// the virtual Update, Exit and Warning handlers.
/// </summary>
public class Stat_Base
{
    /// <summary>
    /// Taken from the manager at construction and replaceable later through SetCharacter.
    /// </summary>
    protected Character m_char;
    protected Stat_StateManager m_statMgr;
    /// <summary>
    /// AddTransition appends enStat values here without checking for duplicates.
    /// </summary>
    protected ArrayList m_transitionList = new ArrayList();
    public Dictionary<string, StatDelegate> m_delegateMgr;
    protected StatDelegate m_updateDelegate;
    protected StatDelegate m_exitDelegate;
    protected StatDelegate m_warningDelegate;

    /// <summary>
    /// Reads statMgr.m_char at once, so statMgr must not be null.
    /// </summary>
    public Stat_Base(Stat_StateManager statMgr)
    {
        m_delegateMgr = new Dictionary<string, StatDelegate>();
        m_statMgr = statMgr;
        m_char = m_statMgr.m_char;
    }
    
    public void SetCharacter(Character character)
    {
        m_char = character;
    }
   
    /// <summary>
    /// Forwards the request to the manager; this state keeps no record of the change.
    /// </summary>
    public bool SetCurActionState(enStat stat, Dictionary<string, object> param = null, bool bForce = false, bool clearDelegates = false)
    {
        return m_statMgr.SetCurActionState(stat, param, bForce, clearDelegates);
    }

    public bool SetCurControlState(enStat stat)
    {
        return m_statMgr.SetCurControlState(stat);
    }

    public void AddTransition(enStat stat)
    {
        m_transitionList.Add(stat);
    }

    public void ProcessDelegate()
    {
        // The virtual handlers are the defaults; any registered delegate under the same key
        // replaces them.
        m_updateDelegate = new StatDelegate(this.UpdateDelegate);
        m_exitDelegate = new StatDelegate(this.ExitDelegate);
        m_warningDelegate = new StatDelegate(this.WarningDelegate);
        // Keys are unique, so each of the three slots is assigned at most once per pass.
        for (int i = 0; i < m_delegateMgr.Count; i++)
        {
            KeyValuePair<string, StatDelegate> de = m_delegateMgr.ElementAt(i);
            switch (de.Key)
            {
                case "update":
                    m_updateDelegate = de.Value;
                    break;
                case "exit":
                    m_exitDelegate = de.Value;
                    break;
                case "warning":
                    m_warningDelegate = de.Value;
                    break;
                // Only "update", "exit" and "warning" are recognised; other keys are logged and
                // ignored.
                default:
                    Debug.LogError("not have key = " + (de.Key));
                    break;
            }
        }
    }
    
    public virtual bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        // Without clearing, delegates stay registered across entries, and ParseParam replaces a
        // delegate under an existing key.
        if (clearDelegates)
        {
            ClearDelegates();
        }
        ParseParam(param);
        ProcessDelegate();
        return true;
    }

    /// <summary>
    /// Returns the resolved delegate's result; before the first Enter the field is null and true is
    /// returned.
    /// </summary>
    public bool Update()
    {
        if (m_updateDelegate != null)
        {
            return m_updateDelegate();
        }
        return true;
    }

    public bool Warning()
    {
        if (m_warningDelegate != null)
        {
            return m_warningDelegate();
        }
        return true;
    }

    /// <summary>
    /// A subclass that overrides Exit skips the exit delegate unless it calls base.Exit.
    /// </summary>
    public virtual bool Exit()
    {
        if (m_exitDelegate != null)
        {
            return m_exitDelegate();
        }
        return true;
    }

    public virtual bool UpdateDelegate()
    {
        return true;
    }

    public virtual bool ExitDelegate()
    {
        return true;
    }

    public virtual bool WarningDelegate()
    {
        return true;
    }

    /// <summary>
    /// By default every transition is allowed, and Transition below does nothing.
    /// </summary>
    public virtual bool CanTransition(enStat stat)
    {
        return true;
    }

    public virtual void Transition(enStat stat)
    {

    }

    private void ParseParam(Dictionary<string, object> param)
    {
        if (param != null)
        {
            if (param.ContainsKey("update"))
            {
                // The cast throws InvalidCastException if the value under this key is not a
                // StatDelegate.
                var del = (StatDelegate)param["update"];
                // A delegate already registered under the same key is replaced.
                m_delegateMgr["update"] = del;
            }
            if (param.ContainsKey("exit"))
            {
                var del = (StatDelegate)param["exit"];
                m_delegateMgr["exit"] = del;
            }
            if (param.ContainsKey("warning"))
            {
                var del = (StatDelegate)param["warning"];
                m_delegateMgr["warning"] = del;
            }
        }
    }

    public void ClearDelegates()
    {
        // Only the dictionary is emptied; the resolved fields keep their old delegates until
        // ProcessDelegate runs again.
        m_delegateMgr.Clear();
    }
}
