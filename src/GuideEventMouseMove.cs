/*
 * Detects a swipe during a guide step. A key or mouse press records the pointer position, and the
 * release measures how far it moved. A swipe of at least maxDis pixels runs m_action if one is
 * set, or playDrag if not. A true result sets stop, which blocks all further swipe handling until
 * onEnter clears it, and then advances the guide or hides the tip.
 */
using UnityEngine;

public class GuideEventMouseMove : GuideEventBase
{
    public GuideManager manager;
    public string funcName = "OnClick";
    public bool autoNext = true;
    /// <summary>
    /// Minimum swipe length in screen pixels.
    /// </summary>
    public float maxDis = 150f;
    public bool keydown = false;
    public Vector3 startPosition;
    public Vector3 endrPosition;
    public bool stop = false;

    public override void onEnter(){
        stop = false;
    }

    public override void onUpdate()
    {
        base.onUpdate();
        if (stop == true)
        {
            return;
        }
        // A new press records the start point. While any key stays held nothing happens, and the
        // measurement runs only on the first frame with no key held after a press.
        if (Input.anyKeyDown)
        {
            startPosition = Input.mousePosition;
            keydown = true;
        }
        else
        {
            if (Input.anyKey){
            }
            else{
                if (keydown)
                {
                    endrPosition = Input.mousePosition;
                    // z is zeroed so only the screen-plane distance counts. For example, a swipe
                    // from (100,200) to (220,290) measures sqrt(120²+90²) = 150, which meets the
                    // default maxDis.
                    startPosition.z = 0;
                    endrPosition.z = 0;
                    float dis = Vector3.Distance(startPosition, endrPosition);
                    if (dis >= maxDis)
                    {
                        bool playSkill = false;
                        if (m_action != null)
                        {
                            playSkill = m_action();
                        }
                        else
                        {
                            playSkill = playDrag();
                        }
                        if (playSkill == true)
                        {
                            stop = true;
                            if (finish != null && autoNext)
                            {
                                finish();
                            }
                            else
                            {
                                manager.hideTip();
                            }
                        }
                    }

                    // State is cleared after every release, whether or not the swipe counted, so a
                    // short or rejected swipe just waits for the next one.
                    keydown = false;
                    startPosition = Vector3.zero;
                    endrPosition = Vector3.zero;
                }
            }
        }
    }

    public override void onClick()
    {
        base.onClick();
        if (finish != null && autoNext)
        {
            finish();
        }
        else
        {
            manager.hideTip();
        }
    }

    /// <summary>
    /// Returns false when the current flow has no enemies. Otherwise it pushes the player toward
    /// the first enemy along the ground plane with a force of 130, starts the grab animation and
    /// flags, deducts SP by the amount read from the parameter table, and returns true.
    /// </summary>
    bool playDrag()
    {
        if (LevelFlowCtrl.instance.curFlowContinue.enemies.Count == 0)
            return false;
        Vector3 emenyPos = LevelFlowCtrl.instance.curFlowContinue.enemies[0].transform.position;
        Vector3 myPos = Game.myPlayer.transform.position;

        Vector3 dir = Vector3.Normalize(emenyPos - myPos);
        dir.y = 0;

        HeroSounds.Instance.SkillStart(Game.myPlayer);
        Game.myPlayer.m_animation.Play("grabstart");
        Game.myPlayer.AddRigidBodyForce(dir * 130f);
        Game.myPlayer.GrabStart = true;
        Game.myPlayer.OnSp(-StaticGlobal_parameter.Instance().getInt(850048, "parameter"));
        return true;
    }

    /// <summary>
    /// Does nothing while a skill is running or the game is paused. When OnSkill succeeds, it
    /// resets combo and super mode, shows the gesture icon, and advances the current guide event
    /// only in guide module 0, step 7.
    /// </summary>
    void playSkill(int templateID, GlobalDef.GesturesType type)
    {
        if (Game.myPlayer.IsSkilling) return;
        if (GameCtrl.isPause) return;
        bool result = Game.myPlayer.OnSkill(templateID);
        if (result)
        {
            ComboCtrl.instance.Reset();
            Game.myPlayer.SuperMode = false;
            Game.myPlayer.UpdateAttackSpeed();
            Game.myPlayer.SuperModeEnd();
            UIBattleManager.instance.gestureIcon.show((int)type);
            if (MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule == 0
                    && MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModuleStep == 7)
            {
                GuideManager gmm = (GuideManager)GameObject.FindObjectOfType(typeof(GuideManager));
                if (gmm != null)
                {
                    GuiModuleBase curEvent = gmm.getCurEvent();
                    if (curEvent != null)
                    {
                        curEvent.next();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Optional swipe handler that replaces playDrag. Returning true counts the swipe as done.
    /// </summary>
    public delegate bool action();
    public action m_action;
}
