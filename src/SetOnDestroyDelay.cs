/*
 * Finishes a character by scheduling its destruction three seconds later. It clears invincibility
 * and the bomber warning, stops the AI, hides the shadow and destroys the health bar. It then
 * drops the character 1000 units below its position, plays the death effect and succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 延迟销毁
/// </summary>
[TaskCategory("AI")]
[TaskDescription("延迟销毁")]
public class SetOnDestroyDelay : BaseState
{
    public SetOnDestroyDelay()
    {

    }

    public SetOnDestroyDelay(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        m_char.invincible = false;
        Enemy enemyOwner = m_char as Enemy;
        if (enemyOwner != null)
        {
            enemyOwner.HideBomberWarning();
        }
        m_char.EndAI(false);
        m_char.HideShadow();
        m_char.DestroyHpBar();
        m_char.SetDestroyDelay(3f);
        // The position is taken before the drop, so the death effect plays where the character
        // stood rather than 1000 units below.
        Vector3 curPos = m_char.GetCurPos();
        Vector3 newPos = curPos;
        newPos.y -= 1000f;
        m_char.SetCurPos(newPos);
        int deadMode = m_char.GetDeadModeType();
        SplitBloodManager.instance.EnemyDeadEffect(m_char, deadMode, curPos, m_char.GetMainTexture(), m_char.GetScale(), UnityEngine.Vector3.zero);
        retTaskStatus = TaskStatus.Success;
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return retTaskStatus;
    }
}
