/*
 * A skill action that makes the character charge its target. Entry records the target's unit type,
 * sets the timing and speed values, and enables the weapon's fixed effect with the skill id. Each
 * update adds the frame time. Before 0.1 s nothing happens. From 0.1 s to 3 s the character turns
 * and moves toward the target on the horizontal plane. At 3 s one forward force of 1500 is applied
 * and the effect is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_Zhangfei2SkillAction : Stat_SkillAction
{
    enCharacterType m_oldCharType;
    Vector3 m_directionVector;
    float m_speed;
    float m_moveSpeed;

    float m_startDelay;
    float m_endDelay;
    float m_delay;

    Ef_fixed ef_fix;

    /// <summary>
    /// Ensures the final push and the effect hide happen only once per entry, although updates past
    /// 3 s keep arriving.
    /// </summary>
    bool m_onlyOne = false;

    public Stat_Zhangfei2SkillAction(Stat_StateManager statMgr)
        :base(statMgr)
    { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        bool b = false;
        b = base.Enter(param, clearDelegates);

        // Reads m_char.target directly, so a target must be set on entry.
        m_oldCharType = m_char.target.m_unitType;
        m_speed = 0.2f;
        m_moveSpeed = 0.3f;
        m_startDelay = 0.1f;
        m_endDelay = 3;
        m_delay = 0;

        m_onlyOne = false;

        // The character needs a MonWeapon child whose fx carries an Ef_fixed.
        MonWeapon mw = m_char.GetComponentInChildren<MonWeapon>();
        ef_fix = mw.fx.GetComponent<Ef_fixed>();
        ef_fix.m_skillId = 440802;
        ef_fix.m_user = m_char.transform;
        ef_fix.gameObject.SetActive(true);

        return b;
    }

    public override bool UpdateDelegate()
    {
        base.UpdateDelegate();

        m_delay += Time.deltaTime;
        if (m_delay < m_startDelay)
        {
            return true;
        }
        else if (m_delay >= m_endDelay)
        {
            if (!m_onlyOne)
            {
                m_char.AddRigidBodyForce(m_char.myTransform.forward * 1500);
                m_onlyOne = true;
                ef_fix.gameObject.SetActive(false);
            }
            return true;
        }

        // If the target is lost and the original target was the player, steering stops for this
        // frame. If the original target was an attendant, the player becomes the new target. For
        // other types the charge continues toward the current target.
        if (m_char.target == null || m_char.target.IsDead() || !m_char.target.enabled)
        {
            if (m_oldCharType == enCharacterType.CHAR_TYPE_MYPLAYER)
            {
                return true;
            }
            else if (m_oldCharType == enCharacterType.CHAR_TYPE_ATTENDANT)
            {
                m_char.target = Game.myPlayer;
            }
        }
       
        m_directionVector = m_char.GetTargetPos() - m_char.GetCurPos();

        // Zeroing y keeps the direction horizontal before it is normalized.
        m_directionVector[1] = 0;
        m_directionVector.Normalize();

        Quaternion toRotation = Quaternion.LookRotation(m_directionVector);

        // The interpolation factor is deltaTime × 0.2, about 0.0033 per frame at 60 fps, so the
        // turn is slow.
        m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), toRotation, Time.deltaTime * m_speed));
        m_char.Move(m_directionVector, m_moveSpeed);
        return true;
    }
}
