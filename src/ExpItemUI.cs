/*
 * Shows one experience potion slot and uses potions on tap or hold. getID turns idx into a potion
 * template id, and refresh shows that potion from the bag or a darkened zero-count placeholder.
 * onPress arms a timer, and Update uses one potion per interval once the hold passes
 * onceClickTime. onRelease turns a hold that never repeated into a single onClick. Each use goes
 * through addExp, which decrements the count and passes the potion's ExpNum to
 * HeroSysUIManager.addExp. Once the count hits zero, addExp removes and saves the item and redraws
 * the empty slot.
 */
using UnityEngine;

public class ExpItemUI : MonoBehaviour 
{
    private const string UNSELECT_BG = "common_06";
    private const string SELECT_BG = "common_06_1";
    private const string DISABLE_SELECT_BG = "common_06_3";

    public UISprite  Icon            = null;
    public UISprite  iconBg          = null;
    public UILabel   Name            = null;
    public UILabel   ExpNum          = null;
    public UISprite  back            = null;
    public UILabel   haveNum         = null;
    public int       idx             = 0;

    bool startTime = false;
    float tempStartTime = 0;
    float tempRepeatTime = 0;
    int   repeatCount = 0;
    float use_interval = 0.1f; 
    /// <summary>
    /// Hold timing in seconds: after 1 s of holding, one potion is used every 0.1 s, so a 1.35 s
    /// hold uses about three.
    /// </summary>
    float onceClickTime = 1f;
    

	void Start () 
	{
	}
	
	void Update()
    {
        if (startTime == false)
            return;

        tempStartTime += Time.deltaTime;

        if (tempStartTime >= onceClickTime)
        {
            tempRepeatTime+=Time.deltaTime;

            // Resetting to 0 instead of subtracting drops leftover time, so at most one potion is
            // used per frame.
            if (tempRepeatTime >= use_interval)
            {
                tempRepeatTime = 0;
                repeatCount++;
                addExp();
            }
        }
    }
    void OnEnable()
    {
        // refresh reads the potion by getID, not from its argument, so null is enough here.
        refresh(null);
    }
    public void refresh(PotionItem expItem)
    {
        int id = getID();
        BagStruct bag = MonoInstancePool.getInstance<BagManager>(true, null).getPotionBag();

        if(bag == null)
            return;

        PotionItem item = (PotionItem)bag.getItemByTempID(id);
        if (item != null)
        {
            back.spriteName = UNSELECT_BG;
            Icon.color = Color.white;
            iconBg.color = Color.white;
            Icon.spriteName = item.icon;
            Name.text = item.Name;
            ExpNum.text = " +" + item.ExpNum;
            haveNum.text = ""+item.haveNum;
        }
        else
        {
            back.spriteName = DISABLE_SELECT_BG;
            Icon.color = Color.black;
            iconBg.color = Color.black;
            // The placeholder is built with a count of 0 and filled by readData so the icon, name
            // and exp value still show.
            PotionItem zeroItem = new PotionItem(id, 0);

            zeroItem.readData();
            Icon.spriteName = zeroItem.icon;
            Name.text = zeroItem.Name;
            ExpNum.text = " +" + zeroItem.ExpNum;
            haveNum.text = ""+ zeroItem.haveNum;
            zeroItem = null; 
        }
    }
    public void setItemNum(int num)
    {
        haveNum.text = "" + num;
    }
    void onClick()
    {
        // Same level gate as onPress: at or above the value read under 850026 a tip is shown and
        // nothing is used.
        int level = StaticGlobal_parameter.Instance().getInt(850026, "parameter");
        if (MonoInstancePool.getInstance<UserData>(true, null).level >= level)
        {
            UITipManager.instance.ShowNormal("Tip_LevelMax2", null, null);
            return;
        }
        startTime = false;
        ScrollViewList list = GetComponentInParent<ScrollViewList>();
        if (list == null)
            return;
        // Moves the list's selector to this slot before using a single potion.
        list.setSelectorPos(transform.localPosition);
        addExp();
        startTime = false;
        tempStartTime = 0;
        tempRepeatTime = 0;
        repeatCount = 0;


    }

    void addExp()
    {
        PotionItem item = (PotionItem)MonoInstancePool.getInstance<BagManager>(true, null).getPotionBag().getItemByTempID(getID());

        if (item == null)
            return;

        HeroSysUIManager manager = (HeroSysUIManager)FindObjectOfType(typeof(HeroSysUIManager));

        // The count only drops when a HeroSysUIManager is found.
        if (manager != null)
        {
            item.haveNum--;
            setItemNum(item.haveNum);
            manager.addExp(item.ExpNum);
            AndroidScript.instance.onUse("经验药水", "1");
        }

        if (item.haveNum <= 0)
        {
            // Removing an emptied potion also stops any running hold, so Update uses no more.
            MonoInstancePool.getInstance<BagManager>(true, null).getPotionBag().removeItem(item.templateID);
            startTime = false;
            tempStartTime = 0;
            tempRepeatTime = 0;
            repeatCount = 0;
            SafeGameObject.SetActiveSafe(manager.ExpBagWindow.list.selector.gameObject, false);
			MonoInstancePool.getInstance<BagManager>(true, null).saveByType(3);
            refresh(null);
        }
    }
    public void onPress()
    {
        PotionItem item = (PotionItem)MonoInstancePool.getInstance<BagManager>(true, null).getPotionBag().getItemByTempID(getID());
        // Holding an empty or missing potion never starts the repeat timer.
        if (item == null || item.haveNum <= 0)
            return; 
        int maxLevel = StaticGlobal_parameter.Instance().getInt(850026, "parameter");
        if (MonoInstancePool.getInstance<UserData>(true, null).level >= maxLevel)
        {
            UITipManager.instance.ShowNormal("Tip_LevelMax2", null, null);
            return;
        }
        startTime = true;
        tempStartTime = 0;
        tempRepeatTime = 0;
        repeatCount = 0;
    }
    public void onRelease()
    {
        if(startTime == false)
            return;
        startTime = false;
 
        // repeatCount 0 means no repeat use happened: release at 0.4 s uses one potion via
        // onClick, while release at 1.5 s after repeats adds none.
        if (repeatCount <= 0)
        {
            onClick();
        }
    }

    public int getID()
    {
        int id = 0;

        // idx 0 to 4 map to five consecutive template ids; any other idx gives 0.
        switch (idx)
        {
            case 0:
                id = 550001;
                break;
            case 1:
                id = 550002;
                break;
            case 2:
                id = 550003;
                break;
            case 3:
                id = 550004;
                break;
            case 4:
                id = 550005;
                break;
        }

        return id;
    }

    public void SetSelect(bool bSel)
    {
        if (back != null)
        {
            // refresh overwrites this background with the unselected or disabled sprite.
            back.spriteName = bSel ? SELECT_BG : UNSELECT_BG;
        }
    }
}
