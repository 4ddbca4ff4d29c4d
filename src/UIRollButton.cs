/*
 * Controls a lottery entry inside a scroll view. Each frame, the effect is shown only while the
 * button sits inside the visible band of the clipped panel. UpdateRedDot shows the red dot when a
 * free general draw is available. The scroll view and grid must both be assigned before the
 * visibility check runs.
 */
using UnityEngine;

public class UIRollButton : MonoBehaviour {
    
    [SerializeField]
    GameObject redDot = null;

    [SerializeField]
    GameObject effect = null;

    Transform m_parentScrollViewTran;
    UIScrollView m_parentScrollView;
    public UIScrollView parentScrollView
    {
        get
        {
            return m_parentScrollView;
        }
        // The setter caches the transform straight away, so assigning null throws.
        set
        {
            m_parentScrollView = value;
            m_parentScrollViewTran = m_parentScrollView.transform;
        }
    }
    
    Transform m_parentGridTran;
    UIGrid m_parentGrid;
    public UIGrid parentGrid
    {
        get
        {
            return m_parentGrid;
        }
        set
        {
            m_parentGrid = value;
            m_parentGridTran = m_parentGrid.transform;
        }
    }
    
    Transform m_transform;

	// Use this for initialization
	void Start () {
        m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (parentScrollView != null && parentGrid != null)
        {
            // The button's y position is its own local y plus the grid's local y.
            Vector3 rollPos = m_transform.localPosition + m_parentGridTran.localPosition;

            float panelYPos = parentScrollView.panel.baseClipRegion.y + parentScrollView.panel.clipOffset.y;
            Vector2 viewPortSize = parentScrollView.panel.GetViewSize();
            // The band is the panel's view, narrowed by half a cell and widened by 20 pixels at
            // each edge. For example, with a centre of 0, a view height of 600 and a cell height
            // of 100, the bounds are -270 and 270. Despite their names, viewPortUpper is the
            // smaller y.
            float viewPortUpper = panelYPos - viewPortSize.y * 0.5f + parentGrid.cellHeight * 0.5f - 20;
            float viewPortLower = panelYPos + viewPortSize.y * 0.5f - parentGrid.cellHeight * 0.5f + 20;

            bool isEffectActive = rollPos.y < viewPortLower && rollPos.y > viewPortUpper;

            if(effect != null)
            {
                SafeGameObject.SetActiveSafe(effect, isEffectActive);
            }
        }
	}

    public void UpdateRedDot()
    {
        if(redDot != null)
        {
            bool isShown = UserData.instance.CheckGeneralLotteryCanFree();
            SafeGameObject.SetActiveSafe(redDot, isShown);
        }
    }

    /// <summary>
    /// Returns true when the other general heroes cannot supply enough experience to bring the
    /// general hero up to the player's level. It returns false when there is no general hero or
    /// when that hero is already at or above the player's level.
    /// </summary>
    bool needMoreHero()
    {
        bool ret = true;
        HeroManager heroMng = HeroManager.instance;
        int playerLevel = (int)heroMng.getMainHero().level;
        HeroData hd = heroMng.getGeneralHero();
        if (hd == null)
            return false;
        if (playerLevel <= (int)hd.level)
            return false;

        int allExp = 0;
        // Adds the per-level requirement for each level from the hero's level up to the player's
        // level minus one, then subtracts the experience the hero already has. For example, level
        // 5 with 40 exp under a level 7 player needs the level 5 and level 6 amounts minus 40.
        for (int i = (int)hd.level; i < playerLevel; ++i)
        {
            allExp += hd.GetMaxEXPForLevel(i);
        }

        allExp -= (int)hd.exp;

        int comsumeExp = 0;
        int generalCount = heroMng.getGeneralCount();
        for (int j = 0; j < generalCount; ++j)
        {
            HeroData comsumeHero = heroMng.getHeroByIdx(j);
            // Skips the hero being levelled and any hero on an expedition.
            if (comsumeHero == hd || comsumeHero.isExpedition)
                continue;

            int levelsumExp = (int)comsumeHero.exp + comsumeHero.GetLevelSumExp((int)comsumeHero.level);
            // A hero whose total experience is 0 counts at its baseExp instead. The loop stops as
            // soon as the running sum covers the need.
            if (levelsumExp == 0)
            {
                levelsumExp = (int)comsumeHero.baseExp;
            }
            comsumeExp += levelsumExp;
            if (comsumeExp >= allExp)
            {
                break;
            }
        }

        if (comsumeExp >= allExp)
        {
            ret = false;
        }

        return ret;
    }
}
