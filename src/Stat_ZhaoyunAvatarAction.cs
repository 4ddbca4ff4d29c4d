using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// An action that plays idle, makes the character invincible and jitters it between three nearby
/// points for about 0.7 s. On the next update it spawns four avatars around the character in one
/// pass, lifts invincibility and returns to idle. Until the spawning finishes, CanTransition
/// refuses every state except death, so the sequence cannot be interrupted except by dying.
/// </summary>
public class Stat_ZhaoyunAvatarAction : Stat_BaseAction
{
    private bool right=true;
    private int count = 0;
    /// <summary>
    /// Holds the left, centre and right points, offset 0.015 along the character's right vector and
    /// fixed at entry.
    /// </summary>
    private Vector3[] pos = new Vector3[3];
    private float delay;
    private int stat;
    private int skillID;
    private bool end;
    public Stat_ZhaoyunAvatarAction(Stat_StateManager statMgr)
        :base(statMgr)
    { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);

        string idleAnimName = m_char.GetAnimName("idle");
        if (m_char.PlayAnimationByName(idleAnimName, false) == -1)
        {
            return false;
        }
        // param must hold an int under "skill_id"; the cast throws if it is missing or boxed as
        // another type.
        skillID = (int)param["skill_id"];
        m_char.invincible = true;
        end = false;
        count = 0;
        right = true;
        stat = 0;
        delay = 0;
        pos[0] = m_char.GetCurPos() - m_char.transform.right * 0.015f;
        pos[1] = m_char.GetCurPos();
        pos[2] = m_char.GetCurPos() + m_char.transform.right * 0.015f;
        BossSounds.Instance.PlayMenghuo3(m_char);
        DataStatistics.instance.AddRecord("specificSkill_" + skillID);
        return true;
    }

    public override bool UpdateDelegate()
    {
        
        delay += Time.deltaTime;
        // Walks the index back and forth one slot per frame. From count 0 with right true it goes
        // 1, 2, then right turns false and it goes 1, 0, then right turns true again.
        if (stat == 0)
        {
            if (count == 0)
                right = true;
            else if (count == 2)
                right = false;
            if (right)
                count++;
            else
                count--;
            m_char.SetCurPos(pos[count]);

            // Once 0.7 s have passed, the spawn branch runs on the next update.
            if (delay > 0.7f)
                stat = 1;
        }
        else
        {
            // This local array shadows the field and holds four points, 0.1 behind, ahead, left
            // and right of the current position.
            Vector3[] pos = new Vector3[4];
            Vector3 curpos = m_char.GetCurPos();
            Transform trans = m_char.myTransform;
            Vector3 front = trans.forward;
            Vector3 right = trans.right;
            pos[0] = curpos - front * 0.1f;
            pos[1] = curpos + front * 0.1f;
            pos[2] = curpos - right * 0.1f;
            pos[3] = curpos + right * 0.1f;
            // These casts require m_char to be a Player here and a General further down.
            HeroData hd = (((Player)m_char)).heroData;
            SkillData sd = SkillData.GetData(skillID);
            // parameter1 of the first effect is used below as the buff id given to each avatar.
            float hp = (float)sd.m_effects[0].parameter1;
            float time = (float)sd.m_effects[0].parameter2;
            SkillItem pi = hd.GetSkillManager().getSkillByTemplateID(skillID);
            int level = (int)pi.level;
            // The lifetime comes from skill level, not parameter2: at level 5 it is 10 + 5 × 0.3 =
            // 11.5 s.
            time = 10.0f + level * 0.3f;
            if (hd != null)
            {
                Object obj;
                // An enemy attendant loads the enemy avatar prefab and sets the enemy attendant
                // type; every other caster gets the friendly prefab and the attendant type.
                if (m_char.m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT)
                {
                    obj = Resources.Load("Prefab/Player/EnemyGeneralAvatar");
                }
                else
                {
                    obj = Resources.Load("Prefab/Player/MyGeneralAvatar");
                }
                
                if (obj)
                {
                    Player tmpDummy = ((GameObject)obj).GetComponent<Player>();
                    if (hd != null)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            GeneralAvatar avarter =  KMTools.AddChild<Player>(null, tmpDummy) as GeneralAvatar;
                            string aniname = "w_zhaoyuner_avatar";
                            avarter.m_isAvatar = true;
                            avarter.gameObject.layer = 0;
                            if (m_char.m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT)
                            {
                                avarter.Init(new object[] { aniname, pos[i], enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT });
                            }
                            else
                            {
                                avarter.Init(new object[] { aniname, pos[i], enCharacterType.CHAR_TYPE_ATTENDANT });
                            }
                            
                            avarter.SetLiveTime(time);
                            avarter.AddBuffByID((int)hp, null, null, 1, avarter);
                            ((General)m_char).Avatars.Add(avarter.transform);
                        }
                    }
                }
                

            }
            // end is set before the idle request, so this state's CanTransition lets the character
            // leave.
            end = true;
            m_char.invincible = false;
            SetCurActionState(enStat.STAT_ACTION_IDLE, null);
        }
        
        return true;
    }

    public override bool CanTransition(enStat stat)
    {
        if (stat == enStat.STAT_ACTION_DEAD)
        {
            return true;
        }
        if (end)
            return true;
        return false;
    }

}
