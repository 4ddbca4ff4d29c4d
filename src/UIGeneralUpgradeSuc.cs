/*
 * Fills the upgrade-result panel for a hero: its head icon, level, experience text and bar, six
 * stat labels, and arrows that appear when the hero just levelled up. MyInit must run before Show,
 * because Show activates the cached m_gameObj. A celebration effect is spawned the first time data
 * is refreshed and reused after that.
 */
using UnityEngine;

public class UIGeneralUpgradeSuc : MonoBehaviour
{
    public UIHeroHead hero;
    public UILabel level;
    public UILabel expNum;
    public UIProgressBar expBar;

    public UILabel baseHp;
    public UILabel baseHit;
    public UILabel baseAtk;
    public UILabel baseDodge;
    public UILabel baseDef;
    public UILabel baseCritical;

    public GameObject hpArrow;
    public GameObject hitArrow;
    public GameObject atkArrow;
    public GameObject dodgeArrow;
    public GameObject defArrow;
    public GameObject criticalArrow;

    protected Transform m_transform;
    protected GameObject m_gameObj;
    protected UIGeneralManager m_uiMng;

    protected Transform m_effect;

    public void MyInit(UIGeneralManager mng)
    {
        m_transform = transform;
        m_gameObj = gameObject;
        m_uiMng = mng;
    }

    public void Show(HeroData data, bool bAnim = false)
    {
        SafeGameObject.SetActiveSafe(m_gameObj, true);
        RefreshData(data);

        if (bAnim)
            ShowAnim();
    }

    void SetLevelUp(bool isLevelUp)
    {
        SafeGameObject.SetActiveSafe(hpArrow, isLevelUp);
        SafeGameObject.SetActiveSafe(hitArrow, isLevelUp);
        SafeGameObject.SetActiveSafe(atkArrow, isLevelUp);
        SafeGameObject.SetActiveSafe(dodgeArrow, isLevelUp);
        SafeGameObject.SetActiveSafe(defArrow, isLevelUp);
        SafeGameObject.SetActiveSafe(criticalArrow, isLevelUp);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    void RefreshData(HeroData data)
    {
        hero.SetHero(data, null);

        level.text = string.Format("Lv{0}", data.level);

        int max = (int)data.expByNextLv;
        int value = (int)data.exp;
        expNum.text = string.Format("{0} / {1}", value, max);
        // Float division, so 300 of 1200 gives 0.25. A max of 0 produces Infinity or NaN instead
        // of an exception.
        expBar.value = (float)value / (float)max;

        int hp = (int)data.getMaxPro(2);
        baseHp.text = hp.ToString();

        // Attack and defence are shown with 100 added to the stored value.
        int atk = (int)data.getMaxPro(0) + 100;
        baseAtk.text = atk.ToString();
        // Rate stats are multiplied by 100 and truncated, so 0.156 is shown as 15%.
        int hit = (int)(data.getMaxPro(16) * 100); ;
        baseHit.text = hit + "%";

        int def = (int)data.getMaxPro(1) + 100;
        baseDef.text = def.ToString();
        int dodge = (int)(data.getMaxPro(19) * 100);
        baseDodge.text = dodge + "%";
        int critical = (int)(data.getMaxPro(18) * 100);
        baseCritical.text = critical + "%";

        // The effect is created only once and kept in m_effect. Later refreshes leave its position
        // unchanged.
        if(m_effect == null)
        {
            m_effect = PrefabManager.Instance().Spawn("ef_UI_gongxihuode_2");

            m_effect.parent = transform;
            m_effect.position = hero.transform.position;
        }
       
        SetLevelUp(data.bCurLevelUp);
    }

    void ShowAnim()
    {

    }
}
