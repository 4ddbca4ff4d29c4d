/*
 * Charge skill with a timed tap window. SetTimers schedules the animation end, a callback that
 * starts timing m_detectTouchTimeEnd seconds before the clip ends, warning end after 0.01 s, and
 * per-effect timers. Once timing starts, UpdateDelegate spawns a guide circle and counts elapsed
 * time. A press between 0.4 and 0.6 s counts as success. AnimationEnd_CB waits for the window to
 * close, then re-enters this state for the next index, or cancels the camera top view and moves.
 * Only death can interrupt.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_XuLiSkillAction : Stat_SkillAction {
    private float m_detectTouchTimeStart = 0.4f;			// 开始检测触摸的时间
    private float m_detectTouchTimeEnd = 0.6f;				// 结束检测触摸的时间

    private bool m_isTouched = false;
    private bool m_isStartTiming = false;
    private bool m_needTouch = true;

    private float m_curTime = 0f;					// 记录累积事件
    private int nextIndex = -1;
    private bool m_isSuccessUseNextSkill = false;

    private CamMove script_cam;

    public Stat_XuLiSkillAction( Stat_StateManager statMgr ): base( statMgr ) {
    }

    public override bool Enter( Dictionary<string, object> param , bool clearDelegates = false ) {
        
        return true;
    }

    /// <summary>
    /// 设置技能动画播放过程中需要触发的事件
    /// </summary>
    protected override void SetTimers() {
        //测时间定时器
        m_statMgr.AddTimer( m_curAniLength , AnimationEnd_CB );

        // Example: a 1.5 s clip starts timing at 0.9 s, so the window covers 1.3–1.5 s and closes
        // at the clip end. Clips shorter than 0.6 s clamp the start to 0.
        float startTime = m_curAniLength - m_detectTouchTimeEnd;
        startTime = startTime < 0f ? 0 : startTime;

        m_statMgr.AddTimer( startTime , StartYellowCircleAnimation_CB );
        m_statMgr.AddTimer( 0.01f , WarningEnd_CB );

        for (int i = 0; i < m_curSkillConfig.m_fx.Count; i++) {
            float frame = m_curSkillConfig.m_fx[i].frame;
            string fxName = m_curSkillConfig.m_fx[i].name;
            if (fxName == string.Empty) {
                continue;
            }
            string subStr = fxName.Split( '.' )[0];
            string[] sArray = subStr.Split( '/' );
            int sArrayCount = sArray.Length;
            string effName = sArray[sArrayCount - 1];

            object[] param = new object[] { i , effName };
            m_statMgr.AddTimer( frame , PlayEffect_CB , param );
        }
    }

    public override bool UpdateDelegate() {

        if (m_isSkillWarning) {
            WarningDelegate();
        }
        if (m_needTouch && m_isStartTiming) {
            if (m_curTime == 0f) {
                // Spawned only on the first timed frame, while m_curTime is still 0. Its third
                // argument is the window midpoint, 0.5 s.
                Ef_swtrail xuliCircle = PrefabManager.Instance().Spawn( "hero_xuli_guide_circle" ).GetComponent<Ef_swtrail>();
                xuliCircle.Init( 3f , 0.822f , ( m_detectTouchTimeStart + m_detectTouchTimeEnd ) * 0.5f );
                xuliCircle.transform.position = m_char.transform.position;
            }
            m_curTime += Time.deltaTime;
            // Only the first press inside the window counts. The check below marks any press as
            // touched, so pressing before the window opens uses up the chance.
            if (m_curTime >= m_detectTouchTimeStart && m_curTime <= m_detectTouchTimeEnd && Input.anyKeyDown && !m_isTouched) {     //在指定的时间内检测到触摸
                m_isTouched = true;
                m_isSuccessUseNextSkill = true;
            }
            if (Input.anyKeyDown) {
                m_isTouched = true;
            }
        }
        return true;
    }

    public override bool CanTransition( enStat stat ) {
        bool canTransition = false;
        if (stat == enStat.STAT_ACTION_DEAD) {
            return true;
        }
        return canTransition;
    }

    /// <summary>
    /// Overridden to return true without playing anything, so the effect timers spawn no effects.
    /// </summary>
    protected override bool PlayEffect_CB( params object[] param ) {

        return true;
        
    }

    public override bool WarningDelegate() {
        return base.WarningDelegate();
    }

    /// <summary>
    /// 当技能到头后的实际操作
    /// </summary>
    protected override bool AnimationEnd_CB( params object[] param ) {

        // If the clip ends before the window closes, the callback re-arms itself for the remaining
        // time. For example, at 0.45 s it waits 0.15 s more.
        if (m_needTouch && m_curTime < m_detectTouchTimeEnd) {
            m_statMgr.AddTimer( (m_detectTouchTimeEnd - m_curTime) , AnimationEnd_CB );
            return false;
        }

        //检测到触摸取得成功就继续下一个技能
        if (m_isSuccessUseNextSkill) {

            PlayNextSkill();
            return true;
        }else if (script_cam != null) {
            script_cam.CancelTopView();
        }

        m_char.IsSkilling = false;
        bool b = SetCurActionState( enStat.STAT_ACTION_MOVE, null , true );
        return b;


    }

    protected bool StartYellowCircleAnimation_CB( params object[] param ) {
        m_isStartTiming = true;
        
        return true;
    }

    private void PlayNextSkill() {

        Dictionary<string, object> param = new Dictionary<string, object>();

        // The next index is one past nextIndex. nextIndex stays at -1 in this class, so the
        // re-entered state receives 0.
        param.Add( "xuli_next_index" , nextIndex + 1 );

        SetCurActionState( enStat.STAT_ACTION_XULI_SKILL , param , true);

    }
}
