/*
 * Spinning skill that moves the character. Enter runs the base skill setup, then stores move speed
 * and resets the rigidbody. While the warning flag is set, the update only aims. After that, each
 * frame moves along the current direction unless the level has finished. Exit removes the
 * "hero_skill3" effect before the base exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_WheelSkillAction : Stat_SkillAction
{
    private float m_moveSpeed;

    private Collider m_mapCollider;

    private Vector3 m_currentTouchPos;
    private Vector3 m_movedir = Vector3.zero;

    RaycastHit m_mouseCastHit;
    Ray m_ray;

    public Stat_WheelSkillAction(Stat_StateManager statMgr) : base(statMgr)
    {
        // The ground collider is looked up once, when the state is constructed.
        m_mapCollider = GameObject.Find("ground").collider;
    }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        bool bretval = false;
        // The move speed is read after the base Enter, so it reflects the character at the start
        // of the cast.
        bretval = base.Enter(param, clearDelegates);
        m_moveSpeed = m_char.GetMoveSpeed();
        m_char.ResetRigidBody();
        return bretval;
    }

    public override bool UpdateDelegate()
    {
        base.UpdateDelegate();
        if (m_isSkillWarning)   //警示期间只是朝向改变
        {
            return false;
        }
        bool IsFinish = LevelFlowCtrl.instance.isFinish;
        if (IsFinish)       //关卡结束并正获得过关积分时：技能可以结束不用等到技能结束动画结束
        {
            return true;
        }

        m_char.Move(m_char.GetCurDir(), m_moveSpeed);
        return true;
    }

    public override bool Exit()
    {
        if (m_char != null && m_char.m_scriptSkill != null)
            m_char.m_scriptSkill.Remove("hero_skill3");
        return base.Exit();
    }
}
