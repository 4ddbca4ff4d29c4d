using UnityEngine;

/// <summary>
/// Head of a hero in the general lists: icon, level, stars, and the selected / fighting /
/// upgrade-material / expedition marks. A click is passed on through eventOnClick.
/// </summary>
public class UIHeroHead : MonoBehaviour
{
    public delegate void OnClickDelegate(UIHeroHead sender);

    public OnClickDelegate eventOnClick;
    /// <summary>
    /// Stays -1 until SetHero(int). The other setters leave it unchanged.
    /// </summary>
    public int heroIdx = -1;
    public HeroData m_data;

    public UISprite sprIcon;
    public UISprite sprFrame;
    public UILabel labLevel;
    public GameObject[] stars;
    public GameObject selectObj;
    public GameObject fightObj;
    public GameObject upgradeSelectObj;
    public GameObject expeditionObj;
    public GameObject flagObj;
    public GameObject whiteEffect;

    // 出征中的武将不能当升级材料
    public bool IsExpedition
    {
        get { return m_data != null && m_data.isExpedition; }
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    // idx: HeroManager 里的武将序号
    public void SetHero(int idx)
    {
        heroIdx = idx;
        m_data = HeroManager.instance.getHero(idx);
        // Only the index overload clears the upgrade mark; SetHero(data, atlas) keeps it.
        SafeGameObject.SetActiveSafe(upgradeSelectObj, false);
        Refresh();
    }

    public void SetHero(HeroData data, UIAtlas atlas)
    {
        m_data = data;
        if (atlas != null)
        {
            sprIcon.atlas = atlas;
        }
        Refresh();
    }

    public void Refresh()
    {
        if (m_data == null)
        {
            return;
        }
        sprIcon.spriteName = m_data.icon;
        labLevel.text = ((int)m_data.level).ToString();
        // stars[i] shows when i < starLevel, so starLevel 3 with five objects lights the first
        // three.
        for (int i = 0; i < stars.Length; i++)
        {
            SafeGameObject.SetActiveSafe(stars[i], i < (int)m_data.starLevel);
        }
        SafeGameObject.SetActiveSafe(expeditionObj, m_data.isExpedition);
    }

    // 只显示头像和头像框（掠夺对手的主角）
    public void SetSimpleMain(int head, int headFrame)
    {
        // Clearing m_data makes IsExpedition false and turns Refresh into a no-op, so the simple
        // icon stays. The level, stars and marks keep their earlier state.
        m_data = null;
        sprIcon.spriteName = HeadSetting.GetSpriteName(head);
        sprFrame.spriteName = HeadSetting.GetSpriteName(headFrame);
    }

    public void SetSimpleGeneral(int templateID, int level)
    {
        m_data = null;
        sprIcon.spriteName = StaticHero.Instance().getStr(templateID, "icon");
        labLevel.text = level.ToString();
    }

    public void SetSelect(bool bSelect)
    {
        SafeGameObject.SetActiveSafe(selectObj, bSelect);
    }

    public void SetFight(bool bFight)
    {
        SafeGameObject.SetActiveSafe(fightObj, bFight);
    }

    public void SetUpgradeSelect(bool bSelect)
    {
        SafeGameObject.SetActiveSafe(upgradeSelectObj, bSelect);
    }

    public void ShowFlag(bool bShow)
    {
        SafeGameObject.SetActiveSafe(flagObj, bShow);
    }

    // 重播白光特效
    public void ShowWhiteEffect()
    {
        // Switching it off and then on restarts the effect even if it is still playing.
        SafeGameObject.SetActiveSafe(whiteEffect, false);
        SafeGameObject.SetActiveSafe(whiteEffect, true);
    }

    /// <summary>
    /// NGUI sends OnClick to the collider's object. With no listener, the click is ignored.
    /// </summary>
    void OnClick()
    {
        if (eventOnClick != null)
        {
            eventOnClick(this);
        }
    }
}
