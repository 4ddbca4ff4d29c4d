/*
 * Shows the main hero's level, experience, power score and rounded HP, attack and defence on the
 * level-up panel. A hero model is shown in its stand animation, holding the hero's first weapon
 * slot. OnEnable refreshes both parts, hides Background and starts a frame counter that Update
 * advances. Background reappears once the counter passes 60.
 */
using UnityEngine;

public class UILevelUp : MonoBehaviour
{
    public Hero HeroModel;

    public UILabel Level;
    public UILabel Exp;
    public UIProgressBar ExpProgress;
    public UILabel Hp;
    public UILabel Mp;
    public UILabel Attack;
    public UILabel Defence;
    public UILabel Hit;
    public UILabel Dodge;
    public UILabel Critical;
    public UILabel Patience;
    public UILabel PowerScore;
    public GameObject Background;

    /// <summary>
    /// True while the frame counter runs; OnEnable sets it and DelayClosePanel clears it.
    /// </summary>
    private bool delayClose = false;
    private int delayCount = 0;

	// Use this for initialization
	void Start ()
	{
	    
	}

    void OnEnable()
    {
        RefreshHero();

        UpdateUI();

        SafeGameObject.SetActiveSafe(Background, false);
        delayClose = true;
        delayCount = 0;
    }

	// Update is called once per frame
	void Update ()
	{
	    if (delayClose)
	    {
	        DelayClosePanel();
	    }
	}

    void DelayClosePanel()
    {
        if (delayClose)
	    {
	        delayCount++;
	    }

        // delayCount reaches 61 on the 61st Update after OnEnable, so Background stays hidden for
        // that many frames. The time this takes depends on the frame rate.
        if (delayCount > 60)
        {
            SafeGameObject.SetActiveSafe(Background, true);
            delayClose = false;
        }
    }

    public void UpdateUI()
    {
        HeroData main = HeroManager.instance.getMainHero();
        Level.text = string.Format("Lv{0}", main.GetLevel());

        // Shows current and next-level experience as e.g. "120/300"; the bar takes getPercentByEXP
        // as its value.
        Exp.text = main.exp + "/" + main.expByNextLv;
        ExpProgress.value = main.getPercentByEXP();
        PowerScore.text = string.Empty + main.calcFight();

        //设置hp
        float hp = main.getMaxPro((int)GlobalDef.EAttributeType.ATTR_HP);
        // Math.Round to 0 decimals uses banker's rounding, so 1234.5 shows as 1234.
        Hp.text = string.Empty + System.Math.Round(hp, 0);

        //设置Att
        float ad = main.getMaxPro((int)GlobalDef.EAttributeType.ATTR_AD);
        Attack.text = string.Empty + System.Math.Round(ad, 0);

        //设置Def
        float defence = main.getMaxPro((int)GlobalDef.EAttributeType.ATTR_DEF);
        Defence.text = string.Empty + System.Math.Round(defence, 0);
    }

    public void RefreshHero()
    {
        HeroData main = HeroManager.instance.getMainHero();
        // Without an assigned model nothing happens. Without a main hero the model is activated
        // but keeps its previous template.
        if (HeroModel)
        {
            SafeGameObject.SetActiveSafe(HeroModel.gameObject, true);

            if (main != null)
            {
                HeroModel.templateID = main.templateID;
                HeroModel.setStandAni();

                HeroModel.setWeapon(main, (int)EEquipPos.EEQUIP_WEAPON1, true);
            }
        }
    }

}
