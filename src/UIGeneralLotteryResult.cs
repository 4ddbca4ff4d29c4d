/*
 * Plays the reveal of lottery results: either one hero or equipment in the single slot, or a list
 * of results placed one by one into the ten slots. Each Show overload resets the slots, picks a
 * background effect and sets bShowHero. Update then calls PlayFlyEffect, which spawns a landing or
 * flying effect and invokes ShowHero after waitTime. For lists, ShowHero advances curIdx and sets
 * bShowHero again, so the slots fill in sequence. Update also counts up to maxTime, then fires
 * onAnimShowEndCB once and shows the hint; clicks reach onClick only after that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGeneralLotteryResult : MonoBehaviour
{
    public Transform titleTransform;
    public GameObject titleFlag;
    public UIHeroHead one;
    /// <summary>
    /// Extra award slots under a single result. OnOneShowFinished fills index 0 every time, and
    /// index 1 only when a medicine id is set.
    /// </summary>
    public List<UIHeroHead> ex_award = new List<UIHeroHead>();
    /// <summary>
    /// Slots for list results, filled in order using curIdx as the index into both this list and
    /// herosData.
    /// </summary>
    public List<UIHeroHead> ten = new List<UIHeroHead>();
    public UIGrid grid;
    public GameObject hint;
    public EventDelegate.Callback onClick;
    [SerializeField]
    private UIAtlas heroAtlas = null;
    [SerializeField]
    private UIAtlas iconAtlas = null;
    [SerializeField]
    private UIAtlas equipAtlas = null;
    public GameObject m_prfbFlyParticle;

    /// <summary>
    /// Fired once when the reveal time runs out, then cleared so it cannot fire again.
    /// </summary>
    public EventDelegate.Callback onAnimShowEndCB;
    /// <summary>
    /// Results currently being revealed. A Count of 1 selects the single-slot path in PlayFlyEffect
    /// and ShowHero.
    /// </summary>
    private List<HeroData> herosData = new List<HeroData>();
    /// <summary>
    /// Reveal duration, set by Show to 1 second plus waitTime per result. For example, ten results
    /// give 1 + 10 * 0.2 = 3 seconds.
    /// </summary>
    float maxTime = 1.0f;

    /// <summary>
    /// Requests one PlayFlyEffect on the next Update.
    /// </summary>
    bool bShowHero = false;
    int curIdx = 0;
    /// <summary>
    /// Becomes true once maxTime has passed. It gates OnClick and keeps the end callback and hint
    /// from repeating.
    /// </summary>
    private bool bShownEnd = false;
    private float tmpTime = 0.0f;

    // 光效
    [SerializeField]
    private Transform prfbEffectNormal;     // 普通光效
    private GameObject effectNormal;

    [SerializeField]
    private Transform prfbEffectTen;        // 十连抽背景光效
    private GameObject effectTen;

    [SerializeField]
    private Transform prfbSaoguang;

    [SerializeField]
    private Transform prfbEfVip;            // 十连抽卡片闪光

    [SerializeField]
    private Transform prfbEffectSpecialBack; // 特效, 优先于十连抽显示, 需要放到最前
    private GameObject effectSpecialBack;

    [SerializeField]
    private Transform prfbEffectSpecialFront; // 特效, 优先于十连抽显示, 需要放到最前
    private GameObject effectSpecialFront;

    private List<GameObject> effectSaoguang = new List<GameObject>();

    /// <summary>
    /// Passed to one.ShowFlag. PlaySpecialEffect and PlayNormalEffect set it, so it follows the
    /// most recent single Show.
    /// </summary>
    private bool bSpecialHero = true;

    float waitTime = 0.2f;

    Vector3 m_fromPos;
    Vector3 m_toPos;
    /// <summary>
    /// Reused holders for the extra award items, re-parsed on every OnOneShowFinished.
    /// </summary>
    HeroData m_tmpData = new HeroData();
    HeroData m_tmpData2 = new HeroData();

    /// <summary>
    /// Local offsets of the extra award slots. Two items are mirrored at -150 and +150 on x; a
    /// single item is centered at x = 0.
    /// </summary>
    int ex_award_x = 150;
    int ex_award_y = -196;

	Vector3 offY = new Vector3(0, -90, 0);
    void Start()
    {
        // Start point of the flying effect, taken once from the title's world position.
        m_fromPos = titleTransform.position;

    }

    void OnDisable()
    {
        StopAllEffect();
    }

    // Update is called once per frame
    void Update()
    {
        if (bShowHero)
        {
            // PlayFlyEffect clears bShowHero, so each request produces exactly one scheduled
            // reveal.
            PlayFlyEffect();
        }

        // The timer runs every frame. Show resets it to zero, and after the end it keeps looping
        // harmlessly because bShownEnd stays true.
        tmpTime += Time.deltaTime;
        if (tmpTime > maxTime)
        {
            tmpTime = 0;
            if (!bShownEnd)
            {
                if (onAnimShowEndCB != null)
                {
                    onAnimShowEndCB();
                    onAnimShowEndCB = null;
                }
            }
            if (!bShownEnd)
            {
                SafeGameObject.SetActiveSafe(hint, true);
            }
            bShownEnd = true;
        }
    }
    void OnClick()
    {
        // Clicks are ignored until the reveal time has elapsed.
        if(onClick!=null && bShownEnd)
        {
            onClick();
        }
    }

    /// <summary>
    /// bSpecial picks the special back and front effects instead of the normal one. The item itself
    /// appears later, through Update and ShowHero.
    /// </summary>
    public void Show(HeroData _hero,bool bSpecial)
    {
        // 清除光效
        ClearSaoguangEffect();

        if (bSpecial)
        {
            PlaySpecialEffect();
        }
        else
        {
            PlayNormalEffect();
        }
        
        if (titleFlag != null)
        {
            SafeGameObject.SetActiveSafe(titleFlag, false);
        }
        bShowHero = true;
        SafeGameObject.SetActiveSafe(hint, false);
        SafeGameObject.SetActiveSafe(gameObject, true);
        one.Hide();

		for (int i = 0; i < ex_award.Count; ++i)
		{
			ex_award[i].Hide();
		}

        SafeGameObject.SetActiveSafe(grid.gameObject, false);
        curIdx = 0;
        herosData.Clear();
        herosData.Add(_hero);

        bShownEnd = false;
        tmpTime = 0;
        // For one result, maxTime = 1 + 1 * 0.2 = 1.2 seconds.
        maxTime = 1.0f + herosData.Count * waitTime;
    }
    /// <summary>
    /// Reveals a list in the ten slots. The grid is shown, and each slot is hidden until ShowHero
    /// reaches its index.
    /// </summary>
    public void Show(List<HeroData> _heroLst)
    {
        // 清除光效
        ClearSaoguangEffect();
        // 显示光效
        PlayTenEffect();

        if (titleFlag != null)
        {
            SafeGameObject.SetActiveSafe(titleFlag, true);
        }
        bShowHero = true;
        SafeGameObject.SetActiveSafe(hint, false);
        SafeGameObject.SetActiveSafe(gameObject, true);
        one.Hide();

        for (int i = 0; i < ex_award.Count; ++i)
        {
            ex_award[i].Hide();
        }

        SafeGameObject.SetActiveSafe(grid.gameObject, true);
        for (int i = 0; i < ten.Count; ++i)
        {
            ten[i].Hide();
        }
        curIdx = 0;
        herosData.Clear();
        for(int i=0; i<_heroLst.Count; ++i)
        {
            herosData.Add(_heroLst[i]);    
        }
        // The caller's list is emptied after its items have been copied into herosData.
        _heroLst.Clear();

        bShownEnd = false;
        tmpTime = 0;
        maxTime = 1.0f + herosData.Count * waitTime;
    }

    /// <summary>
    /// Wraps an equipment id in a HeroData through parseData and reveals it with the special
    /// effects.
    /// </summary>
    public void ShowEquipment(int equipmentId)
    {
        HeroData herodata = new HeroData();
        herodata.parseData(equipmentId);
        Show(herodata, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
        StopAllEffect();
    }

    void PlayFlyEffect()
    {
        // Cleared first so Update schedules at most one ShowHero per request.
        bShowHero = false;

        Invoke("ShowHero", waitTime);
        // A single result gets a landing effect at its slot, with no flight.
        if (herosData.Count == 1)
        {
            m_toPos = one.transform.position;
            PrefabManager.Instance().Spawn("ef_UI_general_lottery", m_toPos, Quaternion.identity);
        }
        else
        {          
            // The flying effect tweens from the title to the next slot over waitTime, the same
            // delay as the ShowHero invoke, so the item appears as the effect arrives.
            m_toPos = ten[curIdx].transform.position;
            GameObject effect_Fly = PrefabManager.Instance().Spawn("ef_UI_choukamagiclizi", m_fromPos, Quaternion.identity).gameObject;

            TweenPosition.Begin(effect_Fly, waitTime, m_toPos);
        }
          
    }
    void ShowHero()
    {
        if (herosData.Count == 1)
        {
            one.ShowFlag(bSpecialHero);
            HeroData data = herosData[curIdx];
            // The atlas is chosen by which table contains templateID: the material table uses
            // iconAtlas, the equipment table uses equipAtlas, and otherwise null is passed.
            if (StaticMaterial.Instance().HasData(data.templateID))
            {
                one.SetHero(herosData[curIdx], iconAtlas);
            }
            else if (StaticEquipment.Instance().HasData(data.templateID))
            {
                one.SetHero(herosData[curIdx], equipAtlas);
            }
            else
            {
                one.SetHero(herosData[curIdx], null);
            }
            one.Show();
            UITweener uiT = one.gameObject.GetComponent<UITweener>();
            if (uiT != null)
            {
                uiT.ResetToBeginning();
                uiT.PlayForward();

                // When the slot's tween finishes, OnOneShowFinished shows the extra awards.
                uiT.SetOnFinished(OnOneShowFinished);
            }

			for (int i = 0; i < ex_award.Count; ++i)
			{
				ex_award[i].Hide();
			}
        }
        else
        {
            ten[curIdx].Show();
            ten[curIdx].SetHero(herosData[curIdx],null);
            ten[curIdx].ShowWhiteEffect();

            // Results with starLevel 3 or more get the card flash effect on their slot.
            if (herosData[curIdx].starLevel >= 3)
            {
                PlaySaoguang(curIdx);
            }

            // Advances and requests the next reveal until the last index. For 10 results, curIdx
            // runs from 0 to 9, and the last call leaves bShowHero false.
            if (curIdx < herosData.Count - 1)
            {
                ++curIdx;
                bShowHero = true;
            }
        }
    }

    /// <summary>
    /// 动画播放完毕回调
    /// </summary>
    public void OnOneShowFinished()
    {

		for (int i = 0; i < ex_award.Count; ++i)
		{
			ex_award[i].Hide();
		}
        // Slot 0 always shows the lottery cost award, parsed from UserData.
        m_tmpData.parseData(UserData.instance.LotteryCostAwardID); ;
		ex_award[0].SetHero(m_tmpData, iconAtlas);
		ex_award[0].Show();

        // A positive LotteryMedicineID adds a second item in slot 1, and the two items are spread
        // left and right.
        if(UserData.instance.LotteryMedicineID>0)
        {
            //翅膀药水
            ex_award[0].transform.localPosition = new Vector3(-ex_award_x, ex_award_y);
            ex_award[1].transform.localPosition = new Vector3(ex_award_x, ex_award_y);


            m_tmpData2.parseData(UserData.instance.LotteryMedicineID); ;
            ex_award[1].SetHero(m_tmpData2, iconAtlas);
            ex_award[1].Show();
        }else

        {
            ex_award[0].transform.localPosition = new Vector3(0, ex_award_y);
        }
       
		// Replays the entry tween on every extra slot, including any left hidden.
		for (int i = 0; i < ex_award.Count; ++i)
		{
			UITweener uiT = ex_award[i].gameObject.GetComponent<UITweener>();
			if (uiT != null)
			{
				uiT.ResetToBeginning();
				uiT.PlayForward();
			}
		}
    }

    /// <summary>
    /// 停止特效
    /// </summary>
    void StopAllEffect()
    {
        // 单抽特效
        if (null != effectNormal) { SafeGameObject.SetActiveSafe(effectNormal, false); }
        // 十连抽特效
        if (null != effectTen) { SafeGameObject.SetActiveSafe(effectTen, false); }
        // 特效背景光
        if (null != effectSpecialBack) { SafeGameObject.SetActiveSafe(effectSpecialBack, false); }
        // 特效正面光
        if (null != effectSpecialFront) { SafeGameObject.SetActiveSafe(effectSpecialFront, false); }
        // 清除光效
        ClearSaoguangEffect();
    }

    /// <summary>
    /// 播放普通单抽特效
    /// </summary>
    void PlayNormalEffect()
    {
        // Records a normal single show for the later ShowFlag call in ShowHero.
        bSpecialHero = false;

        // 普通单抽光效
        if (null == effectNormal)
        {
            // Created once as a child of this object and reused on later shows.
            Transform trans = KMTools.AddChild<Transform>(gameObject, prfbEffectTen, true, true);
            trans.position = transform.position;
            effectNormal = trans.gameObject;
        }
        SafeGameObject.SetActiveSafe(effectNormal, true);
    }

    /// <summary>
    /// 播放普通十连抽特效
    /// </summary>
    void PlayTenEffect()
    {
        // 十连抽光效
        if (null == effectTen)
        {
            // Created once as a child of this object and reused on later shows.
            Transform trans = KMTools.AddChild<Transform>(gameObject, prfbEffectTen, true, true);
            trans.position = transform.position;
            effectTen = trans.gameObject;
        }
        // The special effects are then hidden, so only the ten-draw effect shows during a list
        // reveal.
        SafeGameObject.SetActiveSafe(effectTen, true);

        // 隐藏特效背景光
        if (null != effectSpecialBack) { SafeGameObject.SetActiveSafe(effectSpecialBack, false); }
        // 隐藏特效正面光
        if (null != effectSpecialFront) { SafeGameObject.SetActiveSafe(effectSpecialFront, false); }
    }

    /// <summary>
    /// 播放特效光效
    /// </summary>
    void PlaySpecialEffect()
    {
        // Records a special single show for the later ShowFlag call in ShowHero.
        bSpecialHero = true;

        if (null == effectSpecialBack)
        {
            Transform trans = KMTools.AddChild<Transform>(gameObject, prfbEffectSpecialBack, true, true);
            trans.position = transform.position;
            effectSpecialBack = trans.gameObject;
        }

        SafeGameObject.SetActiveSafe(effectSpecialBack, true);
        if (null == effectSpecialFront)
        {
            Transform trans = KMTools.AddChild<Transform>(gameObject, prfbEffectSpecialFront, true, true);
            trans.position = transform.position;
            effectSpecialFront = trans.gameObject;
        }
        SafeGameObject.SetActiveSafe(effectSpecialFront, true);
    }

    /// <summary>
    /// 清除光效
    /// </summary>
    void ClearSaoguangEffect()
    {
        // Pads effectSaoguang with nulls up to ten.Count so PlaySaoguang can index it by slot,
        // then destroys any flash effects left from the previous reveal.
        for(int i = 0; i < ten.Count; ++i)
        {
            if (effectSaoguang.Count <= i)
            {
                effectSaoguang.Add(null);
            }
            if (null != effectSaoguang[i])
            {
                Destroy(effectSaoguang[i]);
                effectSaoguang[i] = null;
            }
        }
    }

    /// <summary>
    /// 播放卡牌的真爽光效
    /// </summary>
    void PlaySaoguang(int idx)
    {
        // 播放真爽光效
        Transform trans = KMTools.AddChild<Transform>(ten[idx].gameObject, prfbEfVip, true, true);
        // A new flash is created under the slot on every call, not reused.
        SafeGameObject.SetActiveSafe(trans.gameObject, true);
        // Stored by slot so the next ClearSaoguangEffect can destroy it. Each Show calls
        // ClearSaoguangEffect first, which sizes the list before this indexing runs.
        effectSaoguang[idx] = trans.gameObject;
    }
}
