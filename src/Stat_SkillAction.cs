/*
 * Runs one skill cast for a character. Enter reads "skill_id", loads the skill item and config
 * through GetSkillInfo, and plays the cast animation. It then records task and statistic counters,
 * applies the skill's invincibility mode and schedules timers. While m_isSkillWarning is set,
 * UpdateDelegate lets the local player aim by pointer raycast or joystick. Timers later call
 * AnimationEnd_CB to leave for move or idle, WarningEnd_CB to stop aiming, and PlayEffect_CB for
 * each configured effect. Exit puts back the invincible and hurt flags saved in Enter.
 * GetSkillInfo must run before SetTimers, because the timers read m_curSkillConfig and
 * m_curAniLength.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_SkillAction : Stat_BaseAction {
    protected string m_aniName = string.Empty;
    protected string m_aniCastName = string.Empty;
    protected int m_skillId;
    protected int m_objType;
    protected bool m_isSkillWarning;
    protected AudioClip m_sound;
    protected float m_soundFrame;
    /// <summary>
    /// Invincibility mode taken from the skill data and applied by SetInvincible: 0 restores the
    /// saved flags, 1 turns colliders off and sets invincible, 2 turns hurt off. In PvP, mode 1
    /// becomes 0.
    /// </summary>
    protected int m_invincible;
    protected Config m_curSkillConfig;

    public SkillItem m_curSkillItem;

    /// <summary>
    /// Ground aim point for the skill. Enter sets it, WarningDelegate or HandShank moves it while
    /// aiming, and PlayEffect_CB places range-skill effects there.
    /// </summary>
    protected Vector3 m_touchPos;

    RaycastHit m_mouseCastHit;

    Ray m_ray;

    private Collider m_mapCollider;

    private Transform m_curTargetTransform;

    /// <summary>
    /// These hold the character's flags from before the cast, so SetInvincible(0) restores the
    /// earlier values instead of forcing them to false.
    /// </summary>
    private bool m_bRecordInvincible;
    private bool m_bRecordEnableHurt;

    public Stat_SkillAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);
        // Enter fails here without a skill id, after base.Enter has already run.
        if (param == null || param.Count <= 0 || !param.ContainsKey("skill_id"))
        {
            Debug.LogError("param is error");
            return false;
        }

        // Only buildings keep a target transform. The value must be a GameObject, and
        // PlayEffect_CB later turns the main effect toward it.
        if (m_char.m_unitType == enCharacterType.CHAR_TYPE_BUILD && param.ContainsKey("skill_target"))
        {
            m_curTargetTransform = (param["skill_target"] as GameObject).transform;
        }

        int skillId = (int)param["skill_id"];
        GetSkillInfo(skillId);

        // PlayAnimationByName returns -1 when the clip is missing. Buildings play no animation;
        // their 0.01 s length makes the AnimationEnd_CB timer fire almost at once.
        if (m_char.m_unitType != enCharacterType.CHAR_TYPE_BUILD)
        {
            m_curAniLength = m_char.PlayAnimationByName(m_aniName);
            if (m_curAniLength == -1)
            {
                Debug.LogError("Can not find AniName:" + m_aniName);
                return false;
            }
        }
        else
        {
            m_curAniLength = 0.01f;
        }

        RecordTaskData();
        StatisticRecord();

        // These flags are read before SetInvincible changes them, so they hold the pre-cast state
        // that mode 0 later restores.
        m_bRecordInvincible = m_char.invincible;
        m_bRecordEnableHurt = m_char.EnableHurt;
        SetInvincible(m_invincible);
        SetTimers();
        // The starting aim point depends on the mode. PvP uses the character's touchPos. Input
        // mode 0 uses the skill's default warning direction. Any other mode starts at the
        // character's position, which HandShank then shifts by joystick.
        if (LevelData.IsPVPMode)
            m_touchPos = m_char.touchPos;
        else if (LocalInt<LocalData29, ED_29>.instance.GetData(ED_29.InputMode) == 0)
            m_touchPos = m_char.SkillDefaultWarningDir(m_skillId);
        else
            m_touchPos = m_char.transform.position;
        m_char.IsSkilling = true;

        // Aiming stays on until WarningEnd_CB clears this flag, 0.26 s after SetTimers.
        m_isSkillWarning = true;
		m_char.CurSkillID = m_skillId;
        return true;
    }

    public override bool UpdateDelegate()
    {
        // Only the locally controlled player aims. Other units keep the aim point chosen in Enter.
        if (m_isSkillWarning && m_char.m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER)
        {
            WarningDelegate();
        }

        return true;
    }

    public override bool Exit()
    {
        if (m_curSkillItem != null)
        {
            m_curSkillItem.AddPriority();
        }

        // Pairs with RecordTaskData, which reset killOnceCount when the cast began.
        if (m_char.IsPlayer())
            DailyTaskDataManager.instance.RecordKillOnce();
        SetInvincible(0);
        m_char.IsSkilling = false;
        m_isSkillWarning = false;
        m_char.OnCancelSkill();
        m_char.ResetTargetAfterAtk();

        return base.Exit();
    }

    public override bool CanTransition(enStat stat)
    {
        // Death and STAT_ACTION_CHACKLES can always interrupt. Otherwise only
        // STAT_ACTION_GENERAL_CAST is accepted while IsSkilling is true. Once AnimationEnd_CB
        // clears IsSkilling, any state is allowed.
        if (stat == enStat.STAT_ACTION_DEAD || stat == enStat.STAT_ACTION_CHACKLES)
        {
            return true;
        }
        bool canTransition = true;
        if(stat != enStat.STAT_ACTION_GENERAL_CAST && m_char.IsSkilling)
            return false;
        return canTransition;
    }

    /// <summary>
    /// Fills the skill id, skill item, animation names, object type and invincibility mode from the
    /// item data and its editor config. It returns false if no config is found; Enter does not
    /// check this result.
    /// </summary>
    public bool GetSkillInfo(int skillId)
    {
        m_skillId = skillId;
        m_curSkillItem = m_char.GetSkillBySkillId(skillId);
        if (m_curSkillItem == null)
        {
            Debug.LogError("找不到技能了啊喂  id:" + skillId);
        }

        // OnSkill is called on the item only for characters that are neither player nor attendant.
        if (!m_char.IsPlayer() && !m_char.IsAttendant())
        {
            m_curSkillItem.OnSkill();
        }

        int skillConfigId = m_curSkillItem.data.editor_config_id ;
        m_curSkillConfig = Game.skillConfigs.GetConfigByID(skillConfigId);
        if (m_curSkillConfig == null)
        {
            Debug.LogError("Cur Skill Config Is Error SkillId = " + m_skillId);
            return false;
        }
        m_aniName = m_curSkillConfig.m_aniName;
        m_aniCastName = m_curSkillConfig.m_castAniName;
        m_objType = m_curSkillConfig.m_objType;
        m_invincible = m_curSkillItem.data.invincible;

        if (LevelData.IsPVPMode && m_invincible == 1) //地  pvp模式 把无敌技能全变为燃火
            m_invincible = 0;
        return true;
    }

    /// <summary>
    /// Mode 2 changes only EnableHurt and leaves colliders alone. Mode 0 always turns colliders
    /// back on. Example: a character with invincible false casts a mode 1 skill, so its collider
    /// goes off and invincible becomes true. Mode 0 then turns the collider on and sets invincible
    /// back to false.
    /// </summary>
    protected void SetInvincible(int b) {
        switch (b)
        {
            case 0:
                m_char.SetColliderEnabled(true);
                m_char.invincible = m_bRecordInvincible;
                m_char.EnableHurt = m_bRecordEnableHurt;
                break;
            case 1:
                m_char.SetColliderEnabled(false);
                m_char.invincible = true;
                break;
            case 2:
                m_char.EnableHurt = false;
                break;
            default:
                break;
        }
    }

    protected virtual void SetTimers()
    {
        // Three kinds of timer are set: animation end at the clip length, warning end at a fixed
        // 0.26 s, and one timer per effect at its frame time.
        m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
        m_statMgr.AddTimer(0.26f, WarningEnd_CB);

        for (int i = 0; i < m_curSkillConfig.m_fx.Count; i++)
        {
            float frame = m_curSkillConfig.m_fx[i].frame;
            string fxName = m_curSkillConfig.m_fx[i].name;
            if (fxName == string.Empty)
            {
                continue;
            }
            // Strips the extension and folders from the effect path. For example,
            // "fx/skill/boom.prefab" becomes "fx/skill/boom" and then "boom".
            string subStr = fxName.Split('.')[0];
            string[] sArray = subStr.Split('/');
            int sArrayCount = sArray.Length;
            string effName = sArray[sArrayCount - 1];

            // The index goes along with the name so PlayEffect_CB can tell the main effect (index
            // 0) from the others.
            object[] param = new object[] {i, effName};
            m_statMgr.AddTimer(frame, PlayEffect_CB, param);
        }
    }

    public virtual bool WarningDelegate()
    {
        // Input mode 1 hands aiming to HandShank and returns its result.
        if(LocalInt<LocalData29, ED_29>.instance.GetData(ED_29.InputMode) == 1)  //左手遥感
            return HandShank();

        if (m_mapCollider == null)
        {
            // The ground collider is looked up once and cached in the field.
            m_mapCollider = GameObject.Find("ground").collider;
        }

        // Aiming follows the pointer only while a key or touch is held. In PvP this branch returns
        // without moving the aim.
        if (Input.anyKey)
        {
            if (LevelData.IsPVPMode)
                return true;

            Vector3 Touchdir = Vector3.zero;
            
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // The ray is limited to 4 units and ignored while the pointer is over UI. If it
            // misses, Touchdir stays zero for the range code below.
            if (m_mapCollider.Raycast(m_ray, out m_mouseCastHit, 4f) && !UICamera.isOverUI)
            {
                m_touchPos = m_mouseCastHit.point;
                Touchdir = m_touchPos - m_char.GetCurPos();
                Touchdir.Normalize();
                // y is zeroed after normalizing, so a sloped direction yields a horizontal vector
                // shorter than one unit.
                Touchdir.y = 0;

                float m_faceSpeed = 200f;

                // In guide module 0, step 3, the turn speed rises tenfold to 2000.
                if (MonoInstancePool.getInstance<GuideLocalData>(true).curGuideModule == 0)
                {
                    int guideStep = MonoInstancePool.getInstance<GuideLocalData>(true).curGuideModuleStep;
                    switch (guideStep)
                    {
                        case 3:
                            m_faceSpeed *= 10f;
                            break;
                    }
                }

                // The Lerp factor is deltaTime × 200, about 3.3 at 60 fps. Quaternion.Lerp clamps
                // it to 1, so the facing snaps to the pointer.
                m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), Quaternion.LookRotation(Touchdir), Time.deltaTime*m_faceSpeed));


                m_char.SetCurDir(Touchdir);
            }

            if (m_objType == 1)     //Rect Skill
            {
                // range_R is in hundredths, so 350 gives a radius of 3.5. A point 5 units away is
                // pulled back to 3.5 units along Touchdir.
                float r = (float)m_curSkillItem.data.range_R / 100f;

                Vector3 charPos = m_char.GetCurPos();
                charPos.y = 0f;

                float distance = 0f;

                distance = Vector3.Distance(charPos, m_touchPos);

                if (distance > r)
                {
                    distance = r;
                    m_touchPos = m_char.GetCurPos() + Touchdir * r;
                }
    

                // y is fixed at 0.02 so the arrow is drawn just above the ground.
                m_touchPos.y = 0.02f;
                m_char.m_scriptSkill.UpdateArrowPos(m_curSkillItem.data.range_type, m_touchPos);
            }
        }
        else
        {
            if (m_objType == 1)     //Rect Skill
            {
                // With no input, the arrow is redrawn at the last aim point.
                m_char.m_scriptSkill.UpdateArrowPos(m_curSkillItem.data.range_type, m_touchPos);
            }
        }

        return true;
    }


    /// <summary>
    /// Last joystick aim direction. It is kept across frames so the character keeps its facing when
    /// the stick pushes the aim out of range.
    /// </summary>
    protected Vector3 preDir;

    /// <summary>
    /// Each frame the aim point moves by the joystick value divided by 30; for example,
    /// joyStickPosX 60 adds 2 units of x. The move is kept only if the new point lies within the
    /// skill radius. Both points use y 0.02, so only horizontal distance counts. This always
    /// returns false.
    /// </summary>
    protected bool HandShank()
    {
        if (m_objType == 1)     //Rect Skill
        {
            Vector3 touchpos = m_touchPos;
            touchpos.y = 0.02f;
            float joyStickPosX = UIJoyStick.joyStickPosX;
            float joyStickPosY = UIJoyStick.joyStickPosY;
            touchpos.x += joyStickPosX / 30;
            touchpos.z += joyStickPosY / 30;

            float r = (float)m_curSkillItem.data.range_R / 100f;

            Vector3 charPos = m_char.GetCurPos();
            charPos.y = 0.02f;

            if (Vector3.Distance(charPos, touchpos) <= r)
            {
                touchpos.y = 0.02f;
                m_touchPos = touchpos;

                preDir = m_touchPos - m_char.GetCurPos();
                preDir.Normalize();
                preDir.y = 0;

                m_char.m_scriptSkill.UpdateArrowPos(m_curSkillItem.data.range_type, m_touchPos);

                m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), Quaternion.LookRotation(preDir), Time.deltaTime * 200f));
                m_char.SetCurDir(preDir);
            }
            else
            {
                m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), Quaternion.LookRotation(preDir), Time.deltaTime * 200f));
                m_char.SetCurDir(preDir);
            }
        }
        return false;
    }

    /// <summary>
    /// Clears invincibility and IsSkilling before changing state, so CanTransition accepts the new
    /// state. Characters with normalAtkEnableMove go to move at speed 5.5; others go to idle.
    /// Buildings stay put and return true.
    /// </summary>
    protected virtual bool AnimationEnd_CB(params object[] param)
    {
        SetInvincible(0);
        m_char.IsSkilling = false;
        bool b = false;

        if (m_char.m_unitType != enCharacterType.CHAR_TYPE_BUILD)
        {
            if (m_char.normalAtkEnableMove)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("speed", 5.5f);
                b = SetCurActionState(enStat.STAT_ACTION_MOVE, dict, false);
            }
            else
            {
                b = SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
            }
        }
        else
        {
            b = true;
        }

        return b;
    }

    protected virtual bool Sound_CB(params object[] param)
    {
        m_char.audio.PlayOneShot(m_sound);
        return true;
    }

    /// <summary>
    /// Fired 0.26 s after the timers are set. For skill 400104 it also resets rotation and calls
    /// OnFog(2) before aiming stops.
    /// </summary>
    protected virtual bool WarningEnd_CB(params object[] param)
    {
        if (m_skillId == 400104)
        {
            m_char.SetCurRotation(Quaternion.identity);
            m_char.GetComponent<NormalAtkBase>().OnFog(2);
        }
        m_isSkillWarning = false;
        m_char.OnCancelSkill();
        return false;
    }

    protected virtual bool PlayEffect_CB(params object[] param)
    {
        Vector3 position = m_char.transform.position;
      
        // Object type 0 plays at the character. Type 1 plays at the aim point. Any other type
        // keeps the character position set above.
        switch (m_objType)
        {
            case 0:   //周砍技能
                position = m_char.transform.position;
                break;
            case 1: //范围技能
                position = m_touchPos;
                break;
        }

        int i = (int)param[0];
        string effName = (string)param[1];

        if(i == 0)
        {
            // Only the main effect returns a transform that can be moved. For skill 400105 it is
            // placed 0.2 units in front of the character, turned 180° about up, and the camera is
            // pointed at it.
            Transform fx = m_char.m_scriptSkill.PlaySkillMainFx(effName, m_skillId, position);
            if (m_skillId == 400105)
            {
                fx.position = m_char.GetCurPos() + m_char.transform.forward * .2f;
                fx.rotation = Quaternion.AngleAxis(180f, Vector3.up);
                CamMove.instance.LookTarget(fx, 28, 0.5f);
            }


            if (m_char.m_unitType == enCharacterType.CHAR_TYPE_BUILD)
            {
                if (m_curTargetTransform != null)
                {
                    fx.LookAt(m_curTargetTransform.position);
                }
            }
        }
        else
        {
            m_char.m_scriptSkill.PlaySkillFx(effName);
        }
           
        return false;
    }


    /// <summary>
    /// The player resets killOnceCount and, for rage skills, advances daily task 6. An attendant
    /// increments its per-game skill count and advances daily task 13.
    /// </summary>
    private void RecordTaskData()
    {
        if (m_char.IsPlayer())
        {
            DailyTaskDataManager.instance.killOnceCount = 0;
            if (m_curSkillItem.data.rageskill_type > 0)        //狂暴技能
            {
                DailyTaskDataManager.instance.DoDailyTask(6, 1);
            }
            else
            {
            }
        }
        if (m_char.IsAttendant())
        {
            DailyTaskDataManager.instance.useGeneralSkillInOneGameCount++;
            DailyTaskDataManager.instance.DoDailyTask(13, 1);
        }
    }

    /// <summary>
    /// Records statistics only outside PvP. Player rage skills count under "rageSkill" plus the
    /// per-skill key. Other player skills count under the per-skill key and "castSkill". Attendants
    /// record the per-skill key only, with skill 413102 counted under 411201.
    /// </summary>
    private void StatisticRecord()
    {
        if (m_char.IsPlayer() &&
            !LevelData.IsPVPMode)
        {
            if (m_curSkillItem.data.rageskill_type > 0)        //狂暴技能
            {
                DataStatistics.instance.AddRecord("rageSkill", 1);
                DataStatistics.instance.AddRecord("specificSkill_" + m_skillId, 1);
            }
            else
            {
                Debug.Log("~~~~~~~~~~casting skill " + m_skillId);
                DataStatistics.instance.AddRecord("specificSkill_" + m_skillId, 1);
                DataStatistics.instance.AddRecord("castSkill", 1);
            }
        }
        else if (m_char.IsAttendant() && !LevelData.IsPVPMode)
        {
            if(m_skillId == 413102)
                DataStatistics.instance.AddRecord("specificSkill_" + 411201, 1);
            else
                DataStatistics.instance.AddRecord("specificSkill_" + m_skillId, 1);
        }
    }
}
