/*
 * Base for shop item cells. Subclasses override UpdateUI and the other virtual hooks and set the
 * protected cost fields. ClickBuy then either asks for confirmation or buys at once through
 * ShopManager. UpdateMark shows a corner badge from two parallel tables.
 */
using UnityEngine;

public class UIBaseItem : MonoBehaviour {
    
    public enum MARK_INDEX
    {
        NONE,
        GREEN,
        RED,
        PURPLE,
        BLUE,
        ORANGE,
        YELLOW,
        COUNT,
    }

    public string cocospay;
    public int itemId;			//商品Id
	public int currentIndex;		//商品位置
	public UISprite Mark;		//角标图片
	public UILabel MarkTxt;		//角标文字

    /// <summary>
    /// Indexed by MARK_INDEX; both tables have 7 entries, matching NONE through YELLOW, and entry 0
    /// is never read because UpdateMark rejects it.
    /// </summary>
    private Color[] MARK_TEXT_EFFECT_COLORS = new Color[]
    {
        Color.black,
        new Color(56 / 255.0f, 109 / 255.0f, 5 / 255.0f),
        new Color(151/ 255.0f, 3 / 255.0f, 5 / 255.0f),
        new Color(157/ 255.0f, 11/ 255.0f, 100/ 255.0f),
        new Color(13 / 255.0f, 93 / 255.0f, 143 / 255.0f),
        new Color(177/ 255.0f, 61 / 255.0f, 8 / 255.0f),
        new Color(145/ 255.0f, 89 / 255.0f, 2 / 255.0f),
    };
    //图片id
    private string[] MARK_TEXT_EFFECT_IMG = new string[]
    {
        "",
        "shop_14",
        "shop_15",
        "shop_16",
        "shop_17",
        "shop_18",
        "shop_19",
    };

    //防止连续点击两次
    private bool bEnablePay = true;

    //购买哪个道具需要二次确认
    protected bool bPayByDiamond = false;
    /// <summary>
    /// Subclasses set these flags and costNum; costNum is formatted into the confirmation text.
    /// </summary>
    protected bool bPayByGold = false;
    protected int costNum = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    /// <summary>
    /// The base version does nothing and returns true.
    /// </summary>
    public virtual bool UpdateUI(int id,int index = -1)
    {
        return true;
    }

    /// <summary>
    /// 更新角标 
    /// </summary>
    /// <param name="markType">角标类型编号</param>
    /// <param name="markTxt">角标文字内容</param>
    public void UpdateMark(int markType, string markTxt)
    {
        // Accepts 1 to 6. Zero, and anything at COUNT (7) or above, hides the badge. MarkTxt has
        // no null check and is left unchanged on the hide path.
        if (markType > (int)MARK_INDEX.NONE && markType < (int)MARK_INDEX.COUNT)
        {
            if (Mark != null)
            {
                SafeGameObject.SetActiveSafe(Mark.gameObject, true);
                string imgId = MARK_TEXT_EFFECT_IMG[markType];
                Mark.spriteName = imgId;
            }

            MarkTxt.text = markTxt;
            MarkTxt.effectColor = MARK_TEXT_EFFECT_COLORS[markType];
        }
        else            //etc.
        {
            if (Mark != null)
            {
                SafeGameObject.SetActiveSafe(Mark.gameObject, false);
            } 
        }
    }

    public virtual void ClickBuy()
    {
        // The diamond check wins when both flags are set. Confirmation is asked only when
        // ShopManager requires it; otherwise the purchase goes straight through.
        if (bPayByDiamond && ShopManager.bNeedConfirmByPayDiamond)
        {
            string tip = string.Format(TextDataManager.GetText("Tip_PayByDiamond", null, TextDataManager.LANGUAGE.DEFAULT), costNum);
            UITipManager.instance.ShowAreYouSure(null, tip,OnPayByDiamondConfirm, null);
        }
        else if (bPayByGold && ShopManager.bNeedConfirmByPayGold)
        {
            string tip = string.Format(TextDataManager.GetText("Tip_PayByGold", null, TextDataManager.LANGUAGE.DEFAULT), costNum);
            UITipManager.instance.ShowAreYouSure(null, tip, OnPayByGoldConfirm, null);
        }
        else
        {
            CallShopMngPay();
        }
    }

    public void OnPayByDiamondConfirm()
    {
        // bEnablePay blocks a second confirm until CallShopMngPay runs; the zero-delay Invoke
        // defers the purchase to a later frame.
        if (bEnablePay)
        {
            bEnablePay = false;
            Invoke("CallShopMngPay", 0f);
        }
    }

    public void OnPayByGoldConfirm()
    {
        if (bEnablePay)
        {
            bEnablePay = false;
            Invoke("CallShopMngPay", 0f);
        }
    }

    private void CallShopMngPay()
    {
        // Re-enables confirmation before buying; the direct path from ClickBuy also arrives here
        // without having cleared the flag.
        bEnablePay = true;
        ShopManager.instance.Buy(itemId, CostType.None);
    }

    public virtual void OnSelectSelf()
    {
    }

    public virtual void UpdateDiamondGrowUI()
    {
    }

    public virtual void UpdateCornucopiaUI()
    {
    }

    public virtual void UpdateDaily6UI()
    {
    }
}
