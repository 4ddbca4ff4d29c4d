/*
 * Holds the VIP rules. A pooled MonoBehaviour singleton picks a VIP table by language and grants
 * each level's table rewards once, guarded by a PlayerPrefsX flag. It also shows one level-up tip
 * per level gained and offers static checks that turn the current VIP level into feature unlocks
 * and bonuses. When rewards are granted, addReward reads the level's three reward slots and hands
 * them to draw, which calls GlobalFunc.GetAward for each one. showBuyVipSuccess starts a chain of
 * tips in which each button press schedules the next tip, while UserData.vipLevelUpNumber counts
 * down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VipDataManager : MonoBehaviour
{
    /// <summary>
    /// Set only through setIsVip.
    /// </summary>
    public bool isVip;
    /// <summary>
    /// Set to true by addReward together with showReward; nothing in this class resets either flag.
    /// </summary>
    public bool isDrawed;
    public bool showReward;
    public static VipDataManager instance
    {
        get
        {
            return MonoInstancePool.getInstance<VipDataManager>(true, null);
        }
    }
    /// <summary>
    /// Method form of the instance property; both return the same pooled object.
    /// </summary>
    public static VipDataManager getInstance()
    {
        return VipDataManager.instance;
    }
    /// <summary>
    /// Evaluated on every access, so a language change takes effect on the next lookup. TW and EN
    /// each get their own table, EN picks a second variant when bNoFemale is set, and every other
    /// language falls back to StaticVip.
    /// </summary>
    public static csvDataParent staticData
    {
        get
        {
            if (TextDataManager.IsCurrentLanguageTW())
            {
                return StaticVip_TW.Instance();
            }
            else if (TextDataManager.IsCurrentLanguageEN())
            {
                if (GlobalData.bNoFemale)
                    return StaticVip_en_islam.Instance();
                else
                    return StaticVip_en.Instance();
            }
            return StaticVip.Instance();
        }
    }
    void Start()
    {
    }
        
    void OnDestroy()
    {
    }

    /// <summary>
    /// The key is per level, so level 3 uses "draw_vip_3". The value 2 marks that level as already
    /// drawn.
    /// </summary>
    public void addReward(int vipLevel)
    {
        // 这一级的奖励只发一次(DrawVipReward 也看这个标记)
        if (PlayerPrefsX.GetInt("draw_vip_" + vipLevel) == 2)
            return;
        // Both flags are raised before any reward is granted.
        isDrawed = true;
        showReward = true;
        // 表里这一级的三样奖励, 同 VipInfo 显示的
        List<VipReward> rewards = new List<VipReward>();
        // Reads the columns type1..type3, reward1..reward3 and num1..num3 of the row for this
        // level. Only three slots are read here, while GetVipLevelByItemType checks four.
        for (int i = 1; i <= 3; i++)
        {
            rewards.Add(new VipReward { type = staticData.getInt(vipLevel, "type" + i), item = staticData.getInt(vipLevel, "reward" + i), number = staticData.getInt(vipLevel, "num" + i) });
        }
        draw(rewards);
        // Written only after draw returns, so the level is not marked as drawn if granting throws.
        PlayerPrefsX.SetInt("draw_vip_" + vipLevel, 2);
    }
    /// <summary>
    /// 展示购买vip成功的界面
    /// </summary>
    public void showBuyVipSuccess()
    {
        // Does nothing unless at least one level-up is pending, and clears isVipUp before the
        // first tip.
        if (UserData.instance.vipLevelUpNumber > 0)
        {
            UserData.instance.isVipUp = false;
            showTip();
        }
    }
    void btnClick()
    {
        Debug.Log("OK");
        // Invoke finds the method by its name, so renaming showTip breaks the chain. The
        // half-second delay separates one tip from the next.
        Invoke("showTip", 0.5f);
    }
    /// <summary>
    /// With vipLevel 5 and vipLevelUpNumber 3, the first tip shows level 3 and the counter drops to
    /// 2. The next tip shows level 4 with the counter at 1, and the last shows level 5 with the
    /// counter at 0. Tips therefore climb from the lowest level gained up to the current one.
    /// </summary>
    void showTip()
    {
        int vl = UserData.instance.vipLevelUpNumber;
        Debug.Log("show vip level up number" + vl);
        int curVipLevel = (int)UserData.instance.vipLevel;
        // Only the last pending tip gets a null callback, which ends the chain. Earlier tips get
        // btnClick so that closing them schedules the next.
        if (vl - 1 > 0)
        {
            UserData.instance.vipLevelUpNumber = vl - 1;
            UITipManager.instance.showVipTip(curVipLevel - vl + 1, btnClick);
        }
        else
        {
            UserData.instance.vipLevelUpNumber = vl - 1;
            UITipManager.instance.showVipTip(curVipLevel - vl + 1, null);
        }
    }
    /// <summary>
    /// Each entry is granted on its own, with the VIP_LEVELUP reward type, in list order.
    /// </summary>
    public void draw(List<VipReward> vipReward)
    {
        for (int i = 0; i < vipReward.Count; i++)
        {
            GlobalFunc.GetAward(vipReward[i].type, vipReward[i].item, vipReward[i].number, true, null, GlobalDef.RewordType.VIP_LEVELUP);
        }
    }
    public void setIsVip(bool b)
    {
        isVip = b;
    }
    /// <summary>
    /// Types without a lookup, such as MONEY or VOUCHERS, return an empty string.
    /// </summary>
    private string getItemLabelName(int item, int type)
    {
        string label = string.Empty;
        switch (type)
        {
            case (int)DefNotFinished.GAME_DropType.MONEY:
                break;
            case (int)DefNotFinished.GAME_DropType.EQUIP:
                label = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), item, "name");
                break;
            case (int)DefNotFinished.GAME_DropType.NOT_USE:
                break;
            case (int)DefNotFinished.GAME_DropType.VOUCHERS:
                break;
            case (int)DefNotFinished.GAME_DropType.OTHERS:
                // Item 1 means gold here, and any other item id is treated as diamonds.
                if (item == 1)
                {
                    label = TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
                }
                else
                {
                    label = TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
                }
                break;
            case (int)DefNotFinished.GAME_DropType.HERO:
                label = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), item, "name");
                break;
            case (int)DefNotFinished.GAME_DropType.SuperEquip:
                break;
            case (int)DefNotFinished.GAME_DropType.Illustrated:
                break;
            case (int)DefNotFinished.GAME_DropType.Material:
                label = EquipMatItem.GetName(item);
                break;
            case (int)DefNotFinished.GAME_DropType.GodWeapon:
                break;
            case (int)DefNotFinished.GAME_DropType.Potion:
                label = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), item, "name");
                break;
            case (int)DefNotFinished.GAME_DropType.SuperHero:
                break;
            case (int)DefNotFinished.GAME_DropType.CharHead:
                break;
            case (int)DefNotFinished.GAME_DropType.Fashion:
                label = TextDataManager.GetStrFromStaticData(StaticFashion.Instance(), item, "name");
                break;
            case (int)DefNotFinished.GAME_DropType.TREASURE:
                label = TreasureManager.GetData(item).GetName();
                break;
        }
        return label;
    }
    /// <summary>
    /// Follows the same switch as getItemLabelName. Types without a lookup return an empty string.
    /// </summary>
    private string getItemSpriteName(int item, int type)
    {
        string spriteName = string.Empty;
        switch (type)
        {
            case (int)DefNotFinished.GAME_DropType.MONEY:
                break;
            case (int)DefNotFinished.GAME_DropType.EQUIP:
                spriteName = StaticEquipment.Instance().getStr(item, "icon");
                break;
            case (int)DefNotFinished.GAME_DropType.NOT_USE:
                break;
            case (int)DefNotFinished.GAME_DropType.VOUCHERS:
                break;
            case (int)DefNotFinished.GAME_DropType.OTHERS:
                // Follows the same gold/diamond split as the label lookup, with fixed sprite
                // names.
                if (item == 1)
                    spriteName = "shop_02";
                else
                    spriteName = "shop_08";
                break;
            case (int)DefNotFinished.GAME_DropType.HERO:
                spriteName = StaticHero.Instance().getStr(item, "icon");
                break;
            case (int)DefNotFinished.GAME_DropType.SuperEquip:
                break;
            case (int)DefNotFinished.GAME_DropType.Illustrated:
                break;
            case (int)DefNotFinished.GAME_DropType.Material:
                spriteName = StaticMaterial.Instance().getStr(item, "icon");
                break;
            case (int)DefNotFinished.GAME_DropType.GodWeapon:
                break;
            case (int)DefNotFinished.GAME_DropType.Potion:
                spriteName = StaticPotion.Instance().getStr(item, "icon");
                break;
            case (int)DefNotFinished.GAME_DropType.SuperHero:
                break;
            case (int)DefNotFinished.GAME_DropType.CharHead:
                break;
            case (int)DefNotFinished.GAME_DropType.Fashion:
                // Fashion icons come from the icon1 column, not icon.
                spriteName = StaticFashion.Instance().getStr(item, "icon1");
                break;
            case (int)DefNotFinished.GAME_DropType.TREASURE:
                spriteName = TreasureManager.GetData(item).GetIcon();
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// 获取当前vip等级宝物强化升级消耗物品减少的百分比
    /// </summary>
    public static int GetMaterialBonus()
    {
        // VIP 6 and above gives 50, VIP 4 and 5 give 20, VIP 3 gives 10, and anything lower gives
        // 0. VIP 5, for example, returns 20.
        int vipLv = (int)UserData.instance.vipLevel;
        int bonus = 0;
        if (vipLv >= 6)
        {
            bonus = 50;
        }
        else if (vipLv >= 4)
        {
            bonus = 20;
        }
        else if (vipLv >= 3)
        {
            bonus = 10;
        }
        return bonus;
    }

    /// <summary>
    /// 当前玩家能否领取挂机双倍金币奖励
    /// </summary>
    public static bool GetDropGoldBonus()
    {
        // True from VIP 4 upward.
        return (int)UserData.instance.vipLevel >= 4;
    }
    /// <summary>
    /// 当前玩家能否领取挂机双倍钻石奖励
    /// </summary>
    public static bool GetDropDiamondBonus()
    {
        // True from VIP 7 upward.
        return (int)UserData.instance.vipLevel >= 7;
    }

    public static bool GetClearLevelEnabled()
    {
        // Overseas builds enable this at any level; other builds need VIP 2.
        return GlobalData.bOverseas == true || (int)UserData.instance.vipLevel >= 2;
    }

    public static int GetDailyTaskAwardFac()
    {
        // The multiplier is 2 at VIP 3 and above and 1 below that.
        return (int)UserData.instance.vipLevel >= 3 ? 2 : 1;
    }
    /// <summary>
    /// Vip2开启自动战斗功能
    /// </summary>
    public static bool AutoFightEnabled()
    {
        return (int)UserData.instance.vipLevel >= 2;
    }

    /// <summary>
    /// vip1可以使用原特价招募按钮功能
    /// </summary>
    public static bool generalLotterySpecialEnabled()
    {
        // Overseas builds enable this at any level; other builds need VIP 1.
        return GlobalData.bOverseas == true || (int)UserData.instance.vipLevel >= 1;
    }

    /// <summary>
    /// vip2可以使用原装备招募按钮功能
    /// </summary>
    public static bool generalLotteryEquipmentEnabled()
    {
        // Overseas builds enable this at any level; other builds need VIP 2.
        return GlobalData.bOverseas == true || (int)UserData.instance.vipLevel >= 2;
    }

    /// <summary>
    /// 根据VIP等级获取头像ID
    /// </summary>
    public static int GetHeadIcon(int _vipLevel)
    {
        // Reads the icon column of the row for the given level.
        return staticData.getInt(_vipLevel, "icon");
    }
    /// <summary>
    /// 根据VIP等级获取头像框ID
    /// </summary>
    public static int GetHeadFrame(int _vipLevel)
    {
        // Reads the icon_site column of the row for the given level.
        return staticData.getInt(_vipLevel, "icon_site");
    }

    /// <summary>
    /// 根据道具的类型和具体id获取价位区间的vip
    /// </summary>
    public static int GetVipLevelByItemType(int _itemID, int _itemType)
    {
        // Stays -1 when no row offers the item.
        int _level = -1;

        int _iVipCount = staticData.num();
        string[,] datas = staticData.getDataArray();
        
        for (int _iVipLv = 0; _iVipLv < _iVipCount; _iVipLv++)
        {
            // The level comes from column 0 of each row, not from the loop index.
            int _curLv = int.Parse(datas[_iVipLv, 0]);
            // Checks reward slots 1 through 4. The first row in table order that holds a matching
            // type and id decides the result.
            for (int _iRewardIndex = 1; _iRewardIndex < 5; _iRewardIndex++)
            {
                int _type = staticData.getInt( _curLv, "type" + _iRewardIndex);
                int _reward = staticData.getInt( _curLv, "reward" + _iRewardIndex);
                if (_type == _itemType && _reward == _itemID)
                {
                    _level = _curLv;
                    break;
                }
            }

            // A match leaves the outer loop too, so later rows are never checked.
            if (_level >= 0)
                break;
        }
        return _level;
    }
}
