/*
 * Walks the character in a straight line toward the "target" parameter. Enter takes the horizontal
 * direction, reads move speed and resets the rigidbody. Each frame UpdateDelegate moves along that
 * direction and calls Exit once within 0.01 units of the target. Any transition is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_WalkAction : Stat_BaseAction
{
    private float m_speedFactor;
    private float m_moveSpeed;
    private float m_footStepTime;

    /// <summary>
    /// Keeps the previous target when a later Enter has no "target" key.
    /// </summary>
    private Vector3 target;

    public Stat_WalkAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);
        if (param.ContainsKey("target"))
        {
            target = (Vector3)param["target"];
        }
        // Example: from the origin to (3, 1, 4), the normalized vector is about (0.59, 0.20,
        // 0.78). Zeroing y leaves (0.59, 0, 0.78).
        Vector3 dir = target - m_char.transform.position;
        dir = dir.normalized;
        dir.y = 0;
        m_char.SetCurDir(dir);
        m_speedFactor = 6.5f;
        m_moveSpeed = m_char.GetMoveSpeed();
        m_char.ResetRigidBody();
        m_char.SetAtkCollision(false);
        m_char.SetAtkCollision(true);
        return true;
    }

    public override bool UpdateDelegate()
    {
        m_char.Move(m_char.GetCurDir(), m_moveSpeed);
        float distance = Vector3.Distance(m_char.transform.position, target);
        if (distance <= 0.01f)
        {
            Exit();
        }
        return true;
    }

    public override bool CanTransition(enStat stat)
    {
        bool canTransition = true;;
        return canTransition;
    }
}
