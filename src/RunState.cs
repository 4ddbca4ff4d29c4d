/*
 * Drives a chase toward the character's target as a behaviour-tree node. OnStart registers update
 * and exit callbacks for the move action state and switches into it. The character's state machine
 * then calls UpdateDelegate, which turns toward the target, moves, and sets bExitCurState once
 * close enough, while OnUpdate reports Running until that flag is set. A hint block tracks whether
 * the unit is on screen and shows an off-screen marker after a delay. OnEnd clears both callbacks
 * and hides any shown marker.
 */
using UnityEngine;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("移动状态"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class RunState : BaseState
{
    /// <summary>
    /// Number of update calls between on-screen checks; because the counter must exceed this value,
    /// the camera test runs on every 31st call.
    /// </summary>
    private const int HINT_TICK_MAX = 30;

    private float walkDis;
    private float atkDis;

    /// <summary>
    /// Seconds accumulated while off screen with no marker shown; compared against needHintTime.
    /// </summary>
    private float tmpHintTime = 0;
    private int hintTick = 0;
    private float needHintTime = 0;
    private bool bNeedHint = false;
    private bool m_bShowHint = false;
    private bool m_bInCamera = false;
    private bool m_bHasInCamera = false;
    
    private Camera m_mainCamera = null;
    /// <summary>
    /// Delay in seconds before the marker appears while the unit has not yet been on screen; once
    /// it is seen, checkUnitInCamera switches the delay to needHintTime2.
    /// </summary>
    public float needHintTime1 = 2;
    public float needHintTime2 = 2;


    public RunState()
    {
    }

    public RunState(string name) : base(name)
    {
    }

    public override void OnAwake()
    {

    }

    public override void OnStart()
    {
        if (!initData())
            return;
        if (!CheckHasTarget())
        {
            bExitCurState = true;
            return;
        }

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE);
        if (bExitCurState)
            return;

        PlayAnimation("run");
        // Both ranges are read once at start and reused on every update callback.
        walkDis = m_char.GetWalkDis();
        atkDis = m_char.GetAtkDis();

        if (LevelData.IsPVPMode)
        {
            atkDis -= 0.1f;
        }
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
        EndHint();
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;

        UpdateHint();
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    /// <summary>
    /// Called through the move state's update callback rather than by the tree, and always returns
    /// true. With no target it drops the character to idle.
    /// </summary>
    public bool UpdateDelegate()
    {
        if (!CheckHasTarget())
        {
            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE);
            return true;
        }
        setDir(1);

        float tmpDis = GetDistance();

        if (LevelData.IsPVPMode)
        {
            float ws = m_char.GetMoveSpeed();
            m_char.Move(m_char.GetCurDir(), ws);

            // In PVP mode the step is taken before the check, so the character still moves once on
            // the frame it comes within 0.2 of the target.
            if (tmpDis < 0.2f)
            {
                m_char.SetTargetTouchPos();
                bExitCurState = true;
            }
        }
        else
        {
            // Outside PVP the checks come before moving. Inside attack range it records the target
            // touch point and ends; otherwise, below walkDis it ends without moving; beyond that
            // it steps toward the target. With atkDis 1 and walkDis 3, a distance of 0.8 ends with
            // the touch point, 2 ends plain, and 5 moves.
            if (tmpDis < atkDis)
            {
                m_char.SetTargetTouchPos();
                bExitCurState = true;
                return true;
            }
            else if (tmpDis < walkDis)
            {
                bExitCurState = true;
                return true;
            }
            else
            {
                float ws = m_char.GetMoveSpeed();
                m_char.Move(m_char.GetCurDir(), ws);
            }
        }

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    #region hint method
    private void InitHint()
    {
        bNeedHint = m_char.IsMonster();
        if (bNeedHint)
        {
            tmpHintTime = 0;
            hintTick = 0;
            needHintTime = needHintTime1;
            m_bShowHint = false;
            m_bHasInCamera = false;
            m_mainCamera = Game.mainCamera;
            m_bInCamera = checkUnitInCamera();
        }
    }

    /// <summary>
    /// Runs once per OnUpdate while the node is Running and does nothing unless bNeedHint is set.
    /// Visibility is retested only every HINT_TICK_MAX + 1 calls, and coming back on screen hides
    /// any shown marker. While off screen with no marker, deltaTime accumulates until it passes
    /// needHintTime, and then the marker is shown once.
    /// </summary>
    private void UpdateHint()
    {
        if (bNeedHint)
        {
            hintTick++;
            if (hintTick > HINT_TICK_MAX)
            {
                hintTick = 0;
                bool in_cam = checkUnitInCamera();
                if (m_bInCamera != in_cam)
                {
                    m_bInCamera = in_cam;
                    if (in_cam && m_bShowHint)
                    {
                        EndHint();
                    }
                }
            }

            if (!m_bInCamera && !m_bShowHint)
            {
                tmpHintTime += Time.deltaTime;
                if (tmpHintTime > needHintTime)
                {
                    m_bShowHint = true;
                    if (UISignCtrl.instance)
                        UISignCtrl.instance.ShowEnemySign(m_transform);
                }
            }
        }
    }

    /// <summary>
    /// Visible means the viewport point lies strictly inside 0..1 on both axes and, for a
    /// perspective camera, in front of it (z &gt; 0). A true result also switches the delay to
    /// needHintTime2 and records that the unit has been seen. With no camera the result is false.
    /// </summary>
    private bool checkUnitInCamera()
    {
        bool rt = false;

        if (m_mainCamera != null)
        {
            Vector3 screenPos = m_mainCamera.WorldToViewportPoint(m_transform.position);
            rt = ((m_mainCamera.isOrthoGraphic || screenPos.z > 0) &&
                   screenPos.x > 0 && screenPos.x < 1 &&
                   screenPos.y > 0 && screenPos.y < 1);
        }

        if (rt)
        {
            needHintTime = needHintTime2;
            m_bHasInCamera = rt;
        }

        return rt;
    }

    /// <summary>
    /// Acts only while a marker is showing, so OnEnd can call it when none was shown. It also
    /// resets the off-screen timer.
    /// </summary>
    private void EndHint()
    {
        if (m_bShowHint)
        {
            tmpHintTime = 0;
            m_bShowHint = false;

            if (UISignCtrl.instance)
                UISignCtrl.instance.HideEnemySign(m_transform);
        }
    }
    #endregion
}
