/*
 * Drives a card collection screen. It builds 15 slot objects once, groups the cards of
 * LieutCardManager.showList by hero type and by camp, and shows the group for the current category
 * and index. BtnTitle switches between the hero-type and camp categories. BtnPlus and BtnMinus
 * step through hero types 2 to 6 or camps 1 to 4, wrapping at the ends. All three buttons share a
 * 0.12 second cooldown held in timeParam, which Update counts down. The grouping is cached and
 * dropped by Refresh after the screen has been disabled, so the next open rebuilds it from
 * showList.
 */
using System;

using UnityEngine;


using System.Collections.Generic;


public class UILieutCardCtrl : MonoBehaviour {
    /// <summary>
    /// Slots are made once in Awake; a group with more than 15 cards shows only its first 15.
    /// </summary>
    private const int maxCardCount = 15;//规划计划为每排5张卡，共3排
    /// <summary>
    /// Cooldown in seconds between button actions. Buttons accept input only while timeParam is
    /// negative.
    /// </summary>
    private const float clickTime = .12f;

    //使用LieutCardType，或(HeroType)indexOfHeroType
    public LieutCardType curLieutCardType = LieutCardType.HeroType;
    //头部阵容的chekbox
    [SerializeField]
    UILieutCardCheckBox[] checkBoxesInfo;

    List<UILieutSlot> allSlot = new List<UILieutSlot>();

    static StaticIllustrated_info datas
    {
        get { return StaticIllustrated_info.Instance(); }
    }

    [SerializeField]
    GameObject prbRollGeneral;
    GameObject m_goRollGeneral;
    /// <summary>
    /// Creates the marker lazily, as a child of the grid's parent, on first read and only when a
    /// prefab is assigned; otherwise it returns null.
    /// </summary>
    GameObject goRollGeneral
    {
        get
        {
            if (prbRollGeneral && m_goRollGeneral == null)
            {
                m_goRollGeneral = KMTools.AddGameObj(grdParent.transform.parent.gameObject, prbRollGeneral);
            }
            return m_goRollGeneral;
        }
    }

    #region 
    [SerializeField]
    UILieutSlot prbSlot;
    [SerializeField]
    UIHighGrid grdParent;
    [SerializeField]
    UILabel labDesc;
    int mIndexOfCamp = 1;
    /// <summary>
    /// The camp index wraps within 1..4: 4 + 1 gives 5, stored as 1, and 1 - 1 gives 0, stored as
    /// 4. Assigning the current value does nothing.
    /// </summary>
    int indexOfCamp{
        get { return mIndexOfCamp; }
        set { if (mIndexOfCamp != value) { mIndexOfCamp = value;

                if (mIndexOfCamp > 4)
                {
                    mIndexOfCamp = 1;
                }
                if (mIndexOfCamp < 1)
                {
                    mIndexOfCamp = 4;
                }

            
            } }
    }
    GlobalDef.CampType curCamp{
        get { return (GlobalDef.CampType)indexOfCamp; }
    }

    int mIndexOfHeroType = 2;
    /// <summary>
    /// The hero-type index wraps within 2..6 in the same way: 6 + 1 is stored as 2, and 2 - 1 is
    /// stored as 6.
    /// </summary>
    int indexOfHeroType
    {
        get {           
                return mIndexOfHeroType;
        }
        set
        {
            if (mIndexOfHeroType != value)
            {
                mIndexOfHeroType = value;

                if (mIndexOfHeroType > 6)
                {
                    mIndexOfHeroType = 2;
                }
                if (mIndexOfHeroType < 2)
                {
                    mIndexOfHeroType = 6;
                }
            }
        }
    }
    GlobalDef.HeroType curHeroType{
        get { return (GlobalDef.HeroType)indexOfHeroType; }
    }
    /// <summary>
    /// Starts true so the Refresh in Awake keeps the dictionary. OnDisable sets it false so the
    /// next Refresh drops the cache.
    /// </summary>
    bool isRefresh = true;
    Dictionary<Enum, List<HeroItem>> mDictHeroItems;
    /// <summary>
    /// Built on first read. It adds one empty list per HeroType except XiaoHD and one per CampType,
    /// then adds each showList card to both its hero_type list and its camp list. A card whose type
    /// or camp has no key is logged and left out of that group. Boxed enum keys compare equal only
    /// within the same enum type, so a HeroType and a CampType with the same number stay separate.
    /// </summary>
    Dictionary<Enum, List<HeroItem>> dictHeroItems
    {
        //命运不同的阵营的,
        get
        {
            if (mDictHeroItems == null)
            {
                mDictHeroItems = new Dictionary<Enum, List<HeroItem>>();
                foreach (Enum tmpEnum in KMTools.EnumConvertArray<GlobalDef.HeroType>())
                {
                    if ((GlobalDef.HeroType)tmpEnum == GlobalDef.HeroType.XiaoHD)
                    {
                        continue;
                    }                   
                    mDictHeroItems.Add(tmpEnum, new List<HeroItem>());
                }
                foreach (Enum tmpEnum in KMTools.EnumConvertArray<GlobalDef.CampType>())
                {
                    mDictHeroItems.Add(tmpEnum, new List<HeroItem>());
                }
                List<HeroItem> allList = LieutCardManager.instance.showList;
                foreach (HeroItem tmp in allList)
                {
                    if (!mDictHeroItems.ContainsKey(tmp.hero_type))
                    {
                        Debug.LogError(tmp.hero_type + "  don't find this type! " + tmp.templateID + " index is " + allList.IndexOf(tmp));
                    }
                    else
                    {
                        mDictHeroItems[tmp.hero_type].Add(tmp);
                    }

                    //阵营
                    if (!mDictHeroItems.ContainsKey(tmp.camp))
                    {
                        Debug.LogError(tmp.camp + "  don't find this type! " + tmp.templateID + " index is " + allList.IndexOf(tmp));
                    }
                    else
                    {
                        mDictHeroItems[tmp.camp].Add(tmp);
                    }
                }
            }
            return mDictHeroItems;
        }
    }


    #endregion

    static private UILieutCardCtrl mInstance;
    /// <summary>
    /// Found with FindObjectOfType on first use and cached; the checkboxes and slots reach the
    /// controller through this property.
    /// </summary>
    static public UILieutCardCtrl instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(UILieutCardCtrl)) as UILieutCardCtrl;
            }
            return mInstance;
        }
    }
    float timeParam = 0;
    void Update()
    {
        // Stops once negative, so while idle the value stays just below zero.
        if (timeParam >= 0)
        {
            timeParam -= Time.deltaTime;
        }
    }

    /// <summary>
    /// The 15 slots are created and laid out before the first BtnTitle call so ShowLieutCart has
    /// them to fill. timeParam is set to -1 so the cooldown does not block that call.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < maxCardCount; ++i)
        {
            UILieutSlot tmp = KMTools.AddChild<UILieutSlot>(grdParent.gameObject, prbSlot);
            tmp.name = "slot_" + i;
            allSlot.Add(tmp);
        }
        //设置初始容器的位置
        grdParent.Reposition();

        Refresh();
        timeParam = -1f;
        BtnTitle(LieutCardType.HeroType);
    }

    /// <summary>
    /// Each open drops a stale cache, resets the cooldown and shows the last category again. If the
    /// red point is set, the view jumps to the hero type of the first card marked new; the red
    /// point is then cleared.
    /// </summary>
    void OnEnable()
    {
        UICurrencyManager.ShowRightVisble(false);
        Refresh();
        timeParam = -1f;
        BtnTitle(curLieutCardType);
        if (LieutCardManager.instance.isRedPoint)
        {
            foreach (HeroItem tmpNewInfo in LieutCardManager.instance.showList)
            {
                if (tmpNewInfo.isNew)
                {
                    indexOfHeroType = (int)tmpNewInfo.hero_type;
                    // Resets the cooldown that the previous BtnTitle call just started; otherwise
                    // this second call would return early.
                    timeParam = -1f;
                    BtnTitle(LieutCardType.HeroType);
                    break;
                }
            }
        }
        LieutCardManager.instance.SetRedPoint(false);
    }

    void OnDisable()
    {
        // Marks the cache stale so the Refresh in OnEnable rebuilds the groups.
        isRefresh = false;
        UICurrencyManager.ShowRightVisble(true);
    }

    /// <summary>
    /// Fills slot i with card i of the group for tp and hides the slots past the group's size. For
    /// example, a group of 7 shows slots 0 to 6 and hides 7 to 14. It then places the marker and
    /// builds the header text.
    /// </summary>
    void ShowLieutCart(Enum tp)
    {
        if (dictHeroItems == null)
        {
            Debug.LogError("-------", gameObject);
        }
        List<HeroItem> items = dictHeroItems[tp];
        for (int i = 0; i < allSlot.Count; i++)
        {
            bool isShow = i < items.Count;
            UILieutSlot tmp = allSlot[i];
            if (isShow)
            {
                tmp.Refresh(items[i]);
            }
            SafeGameObject.SetActiveSafe(tmp.gameObject,isShow);
        }
        //slide 滑到指定角色的位置
        if(goRollGeneral){
            // Marker goes to the slot after the last card; with 15 or more cards it stays on the
            // last slot.
            goRollGeneral.transform.position = allSlot[Mathf.Min(items.Count, allSlot.Count - 1)].transform.position;
        }

        string icon = string.Empty;
        string heroType = string.Empty;
        string desc = string.Empty;
        string desc2 = string.Empty;
        // Header data follows the category: the camp icon and description, or the hero-type icon,
        // the localized hero-type name and its description. The second description goes to labDesc
        // only when openFunc is set for that camp or type; otherwise labDesc is set to an empty
        // string.
        if (curLieutCardType == LieutCardType.Camp)
        {
            icon = GlobalFunc.GetIconByCamp(curCamp);
            desc = GlobalFunc.GetDescByCamp(curCamp);
            if(LieutCardManager.openFunc[curCamp]){
                desc2 = GlobalFunc.GetDescByCamp2(curCamp);
            }
        }
        else
        {
            icon = GlobalFunc.GetIconByHeroType(curHeroType);
            heroType = TextDataManager.GetText("UI_TEXT_HERO_TYPE_" + (int)curHeroType);
            desc = GlobalFunc.GetDescByHeroType(curHeroType);
            if (LieutCardManager.openFunc[curHeroType])
            {
                desc2 = GlobalFunc.GetDescByHeroType2(curHeroType);
            }
        }

        if (labDesc)
        {
            labDesc.text = desc2;
        }

        // Every checkbox gets the same data; each one decides from its own lcType whether it is
        // shown as selected.
        foreach (UILieutCardCheckBox tmp in checkBoxesInfo)
        {
            tmp.Refresh(curLieutCardType, icon, desc,heroType);
        }

    }
    /// <summary>
    /// Clears the cache only after OnDisable has set isRefresh false. In Awake the flag is still
    /// true, so this block is skipped there.
    /// </summary>
    void Refresh()
    {
        if (!isRefresh)
        {
            isRefresh = true;
            mDictHeroItems.Clear();
            mDictHeroItems = null;
        }
    }

    /// <summary>
    /// Logs once for each card in showList whose templateID is 0.
    /// </summary>
    void KMDebug()
    {
        List<HeroItem> allHeroItems = LieutCardManager.instance.showList;
        for (int i = 0; i < allHeroItems.Count; i++)
        {
            if (allHeroItems[i].templateID == 0)
            {
                Debug.Log("id is 0");
            }
        }
    }

    #region


    /// <summary>
    /// Returns early while the cooldown runs. Otherwise it starts a new cooldown, stores the
    /// category and shows the group at the current camp or hero-type index.
    /// </summary>
    public void BtnTitle(LieutCardType tp)
    {
        if(timeParam >= 0)
        {
            return;
        }
        timeParam = clickTime;
        curLieutCardType = tp;

        if (tp == LieutCardType.Camp)
        {
            ShowLieutCart(curCamp);
        }
        else
        {
            ShowLieutCart(curHeroType);
        }
    }
    /// <summary>
    /// Steps the current index up by one with wraparound, e.g. hero type 6 goes to 2, then shows
    /// that group.
    /// </summary>
    public void BtnPlus()
    {
        if (timeParam >= 0)
        {
            return;
        }
        timeParam = clickTime;
        if (curLieutCardType == LieutCardType.HeroType)
        {
            ++indexOfHeroType;
            ShowLieutCart(curHeroType);
        }
        else
        {
            ++indexOfCamp;
            ShowLieutCart(curCamp); 
        }
    }
    /// <summary>
    /// Steps the current index down by one with wraparound, e.g. camp 1 goes to 4, then shows that
    /// group.
    /// </summary>
    public void BtnMinus()
    {
        if (timeParam >= 0)
        {
            return;
        }
        timeParam = clickTime;
        if (curLieutCardType == LieutCardType.HeroType)
        {
            --indexOfHeroType;
            ShowLieutCart(curHeroType);
        }
        else
        {
            --indexOfCamp;
            ShowLieutCart(curCamp);
        }
    }
    #endregion
}
