/*
 * Battle HUD for one Player. Init binds the player once, fills in the level, icon and skill
 * buttons, and subscribes to HP, SP, body-damage and death events so the bars and labels track the
 * fight. Each property handler gets a current value, a change and a maximum, and turns them into a
 * fill ratio that is 0 when the maximum is 0. SetToMain switches the widget to main-hero mode, and
 * after that EfCanClick no longer shows its effect. Subclasses extend the widget through the
 * virtual hooks SetOther and SetSkillInfo and the event handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBattleCharacter : MonoBehaviour
{
    /// <summary>
    /// Scale applied to the experience ratio in SetEXP; at 1 the fill is just curExp / upExp.
    /// </summary>
    private const float maxEXPValue = 1f;

    [SerializeField] private UISprite icon;
    [SerializeField] private UISlider sldHP;
    [SerializeField] private UISprite sprHP;
    
    [SerializeField] private GameObject goMainHero;
    [SerializeField] private UIFollowTarget uiFollow;
    [SerializeField] private UISlider sldHpFollowChar;

    [SerializeField] private UIPlayTween twnHpChange;
    [SerializeField] private UILabel labHpChange;
    [SerializeField] private UILabel level;
    [SerializeField] private UISprite sprDead;
    [SerializeField] private UISprite sprCDMask;

    [SerializeField] private UISprite sprExp;
    [SerializeField] private UILabel labHP;
    [SerializeField] private UISlider sldSP;
    [SerializeField] private UISprite sprSP;
    [SerializeField] private int widthSP = 20;
    [SerializeField] private UISlider sldHS;

    [SerializeField] private GameObject efCanClick;
    [SerializeField] private GameObject efUnderAttack;
    [SerializeField] private GameObject goSkillParent;
    [SerializeField] private UIGrid grdSkill;
    [SerializeField] private UIBattleSkill prbSkill;

    /// <summary>
    /// Set only by SetToMain; it gates the follow-bar update in EventOnHP and blocks EfCanClick.
    /// </summary>
    private bool isFighting = false;
    /// <summary>
    /// Set by EventDead; Init leaves sprDead visible when this is already true.
    /// </summary>
    protected bool isDead = false;
    private bool hasGlobalCD = true;

    private Player player = null;

    [SerializeField] private GameObject[] skillParents;

    /// <summary>
    /// Makes Init run its setup, including the event subscriptions, only once per component.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Buttons created under grdSkill; this list is what GetSkills returns.
    /// </summary>
    private List<UIBattleSkill> uiSkills = new List<UIBattleSkill>();
    /// <summary>
    /// Second copies created under skillParents; GetSkills does not return these.
    /// </summary>
    private List<UIBattleSkill> uiSkills2 = new List<UIBattleSkill>();

    /// <summary>
    /// Reads through player, so it throws if used before Init has bound a player.
    /// </summary>
    private HeroData heroData { get { return player.heroData; } }

    void Start()
    {

    }

    /// <summary>
    /// Points the follow widget at the given transform and shows the main-hero group; when
    /// goMainHero is null, uiFollow is left untouched.
    /// </summary>
    void SetToMain(Transform follow)
    {
        hasGlobalCD = false;
        isFighting = true;

        if (goMainHero != null)
        {
            if (uiFollow != null)
            {
                uiFollow.target = follow;
                uiFollow.gameObject.SetActiveSafe(true);
            }

            goMainHero.SetActiveSafe(true);
        }
    }

    /// <summary>
    /// A repeated call only logs. With a null player or heroData the object is deactivated and
    /// nothing is subscribed. player is assigned first because heroData and CreateSkills read that
    /// field.
    /// </summary>
    public virtual void Init(Player player)
    {
        if (!isInit)
        {
            isInit = true;

            if (player != null && player.heroData != null)
            {
                this.player = player;

                if (sprDead != null && !isDead)
                    sprDead.enabled = false;

                SetLevel((int)heroData.level);

                SetOther(heroData);

                CreateSkills();

                if (sprSP != null && sldSP != null)
                {
                    // One SP segment per 10 points: a max SP of 50 gives 5 segments, width 20*5 =
                    // 100 and 6 slider steps (0 to 5); a remainder below 10 is dropped.
                    int tempMaxSP = (int)player.heroData.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_SP);

                    tempMaxSP /= 10;

                    sprSP.width = widthSP * tempMaxSP;
                    sldSP.numberOfSteps = (tempMaxSP + 1);

                }

                if (icon != null)
                {
                    icon.spriteName = player.iconNameByBattle;

                    icon.enabled = true;
                }

                player.LoginEventOnPropChange(EventOnHP, GlobalDef.NewHeroProperty.PRO_HP);
                player.LoginEventOnPropChange(EventOnSP, GlobalDef.NewHeroProperty.PRO_SP);
                player.LoginEventOnPropChange(EventOnHardStraight, GlobalDef.NewHeroProperty.PRO_DAM_BODY);
                player.eventDead += EventDead;
            }
            else
            {
                Debug.Log("player or data is null", player);

                this.gameObject.SetActiveSafe(false);
            }
        }
        else
        {
            Debug.Log(" this mono is more init ", this.gameObject);
        }
    }

    /// <summary>
    /// Builds up to four skill buttons from the hero's normal skills; with no skills it hides
    /// goSkillParent and creates nothing.
    /// </summary>
    protected virtual void CreateSkills()
    {
        var onePrb = this.prbSkill;

        if (onePrb == null || grdSkill == null)
            return;

        var data = heroData.GetSkillManager();
        var count = data.normalSkills.Count;

        if (count > 0)
        {
            if (goSkillParent)
                goSkillParent.SetActiveSafe(true);

            var itemCount = Mathf.Min(4, count);

            for (int i = 0; i < itemCount; i++)
            {
                UIBattleSkill newItem = KMTools.AddChild<UIBattleSkill>(grdSkill.gameObject, onePrb);

                newItem.Init(player, data.normalSkills[i]);

                uiSkills.Add(newItem);

                // Skill i is mirrored under skillParents[i]; a short array or a null entry only
                // skips that copy.
                if (skillParents.Length > i &&  skillParents[i] != null)
                {
                    newItem = KMTools.AddChild<UIBattleSkill>(skillParents[i], onePrb);

                    newItem.Init(player, data.normalSkills[i]);

                    uiSkills2.Add(newItem);
                }
            }

            grdSkill.repositionNow = true;

            // Gets the full skill count, not the capped one: with 6 skills, four buttons are built
            // and 6 is passed.
            SetSkillInfo(count);
        }
        else
        {
            if (goSkillParent)
                goSkillParent.SetActiveSafe(false);
        }
    }

    protected virtual void SetSkillInfo(int count)
    {

    }

    protected virtual void EventOnHP(float curHp, float changeValue, float dufaultHp)
    {
        if (labHP)
            labHP.text = curHp  + "/" +dufaultHp;

        // Example: curHp 30 of 120 gives 0.25 for both the bar and the sprite fill.
        float curP = dufaultHp == 0 ? 0 : curHp / dufaultHp;

        if (sldHP != null)
        {
            sldHP.value = curP;
        }

        if (sprHP != null)
        {
            sprHP.fillAmount = curP;
        }

        // A zero change plays no popup; a loss also turns on the under-attack effect.
        if (twnHpChange != null && labHpChange != null && changeValue != 0)
        {
            if (changeValue > 0)
            {
                labHpChange.color = Color.green;
            }
            else
            {
                labHpChange.color = Color.red;
                
                if (efUnderAttack)
                    efUnderAttack.SetActiveSafe(true);
            }

            // Shows only the magnitude and lets the colour carry the sign, so -15 appears as a red
            // 15.
            labHpChange.text = Mathf.Abs(changeValue) + string.Empty;

            twnHpChange.Play(true);
        }

        if (isFighting && (sldHpFollowChar != null))
        {
            sldHpFollowChar.value = curP;
        }
    }

    /// <summary>
    /// Recomputes the segment layout from max on every event, so a changed maximum resizes the bar
    /// before the value is set.
    /// </summary>
    protected virtual void EventOnSP(float cur, float change, float max)
    {
        if (sldSP != null && sprSP != null)
        {
            int tempMaxSP = (int)max;

            tempMaxSP /= 10;

            sprSP.width = widthSP * tempMaxSP;
            sldSP.numberOfSteps = (tempMaxSP + 1);

            sldSP.value = max == 0 ? 0 : cur / max;
        }
    }

    protected virtual void EventOnSkillPoint(float cur, float change, float max)
    {
    }

    protected virtual void EventOnHardStraight(float curValue, float changeValue, float dafaultValue)
    {
        if (sldHS != null)
        {
            // Example: 40 of 160 sets the bar to 0.25; a maximum of 0 sets it to 0.
            sldHS.value = dafaultValue == 0 ? 0 : curValue / dafaultValue;
        }
    }

    protected virtual void EventDead(Character target)
    {
        if (sprDead)
            sprDead.enabled = true;

        isDead = true;
    }

    protected virtual void SetLevel(int lv)
    {
        if (level)
            level.text = lv.ToString();
    }
    
    protected virtual void SetOther(HeroData data)
    {
    }

    /// <summary>
    /// Example: 40 of 200 fills 0.2 of the sprite, times maxEXPValue.
    /// </summary>
    protected void SetEXP(float curExp, float upExp)
    {
        if (sprExp == null)
            return;

        float curPValue = curExp / upExp;

        curPValue *= maxEXPValue;

        sprExp.fillAmount = curPValue;
    }

    void OnClick()
    {
    }

    /// <summary>
    /// Shows the clickable effect only before SetToMain has marked this widget as fighting.
    /// </summary>
    public void EfCanClick()
    {
        if (!isFighting && efCanClick)
        {
            efCanClick.SetActiveSafe(true);
        }
    }

    public List<UIBattleSkill> GetSkills()
    {
        return this.uiSkills;
    }

    void KMDebug()
    {
    }
}
