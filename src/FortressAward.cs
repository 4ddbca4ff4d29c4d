/*
 * Grants one expedition reward of a given type, count and item id, and supplies its icon and
 * display name. Run routes gold and diamonds through UserData.addMoney with a reward report, and
 * stones and potions into the material or potion bag, followed by a save of that bag. Hero and
 * Equip rewards have no branch in Run, so nothing is granted for them. A failed run pays a fifth
 * of the count and skips the activity multiplier.
 */
using UnityEngine;
using ProtoBuf;
using CodeStage.AntiCheat.ObscuredTypes;

public class FortressAward
{
    /// <summary>
    /// Values start at 1 and rise by one in order, matching the integers stored in awardType.
    /// </summary>
    public enum AwardType
    {
        Gold = 1,
        Hero,
        Stone,
        Drug,
        Equip,
        Diamond
    }
    public ObscuredInt awardType = 0;
    public ObscuredInt awardCount = 0;
    public ObscuredInt awardId = 0;

    public FortressAward(int type, int count, int id)
    {
        this.awardType = type;
        this.awardCount = count;
        this.awardId = id;
    }

    public void Run(bool isFail = false)
    {
        if (isFail)
        {
            // Integer division rounds down, e.g. 23 becomes 4, and any count below 5 becomes 0.
            int finalCount = awardCount / 5;
            switch (awardType)
            {
                case (int)AwardType.Gold:
                    // The currency code passed to addMoney, 1 here and 2 for diamonds, matches the
                    // string sent with onReward.
                    UserData.instance.addMoney(1, finalCount, UDStatistics.DataKey.GoldByExpedition, false);
                    AndroidScript.instance.onReward(finalCount.ToString(), GlobalDef.RewordType.FORTRESS_REWORD, "1");
                    break;
                case (int)AwardType.Stone:
                    EquipMatItem mat = new EquipMatItem((int)awardId, finalCount);
                    BagManager.instance.getMaterialBag().addItem(mat, UDStatistics.DataKey.ItemByExpedition);
                    BagManager.instance.saveByType(2);
                    break;
                case (int)AwardType.Drug:
                    PotionItem potion = new PotionItem((int)awardId, finalCount);
                    BagManager.instance.getPotionBag().addItem(potion, UDStatistics.DataKey.ItemByExpedition);
                    BagManager.instance.saveByType(3);
                    break;
                case (int)AwardType.Diamond:
                    UserData.instance.addMoney(2, finalCount, UDStatistics.DataKey.GemByOther, false);
                    AndroidScript.instance.onReward(finalCount.ToString(), GlobalDef.RewordType.FORTRESS_REWORD, "2");
                    break;
            }
            return;
        }
        // The multiplier is written back into awardCount, so calling Run again on the same object
        // multiplies it again.
        if (ActivityDataManager.getInstance() != null)
            awardCount = awardCount * ActivityDataManager.getInstance().checkExprienceActivity();
        switch (awardType)
        {
            case (int)AwardType.Gold:
                UserData.instance.addMoney(1, awardCount, UDStatistics.DataKey.GoldByExpedition, false);
                AndroidScript.instance.onReward(awardCount.ToString(), GlobalDef.RewordType.FORTRESS_REWORD, "1");
                break;
            case (int)AwardType.Stone:
                EquipMatItem mat = new EquipMatItem((int)awardId, awardCount);
                BagManager.instance.getMaterialBag().addItem(mat, UDStatistics.DataKey.ItemByExpedition);
                BagManager.instance.saveByType(2);
                break;
            case (int)AwardType.Drug:
                PotionItem potion = new PotionItem((int)awardId, awardCount);
                BagManager.instance.getPotionBag().addItem(potion, UDStatistics.DataKey.ItemByExpedition);
                BagManager.instance.saveByType(3);
                break;
            case (int)AwardType.Diamond:
                UserData.instance.addMoney(2, awardCount, UDStatistics.DataKey.GemByOther, false);
                AndroidScript.instance.onReward(awardCount.ToString(), GlobalDef.RewordType.FORTRESS_REWORD, "2");
                break;
        }
    }

    /// <summary>
    /// isSpecific changes the result only for stones and potions, returning that item's own icon
    /// instead of a generic one.
    /// </summary>
    public string GetAwardIcon(bool isSpecific = false)
    {
        switch (awardType)
        {
            case (int)AwardType.Gold:
                if (isSpecific)
                {
                    return "ui_mon_yinliang1";
                }
                return "ui_mon_yinliang1";
            case (int)AwardType.Hero:
                if (isSpecific)
                {
                    return string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            case (int)AwardType.Stone:
                if (isSpecific)
                {
                    // A temporary item with count 1 is built only to read its icon.
                    EquipMatItem mat = new EquipMatItem((int)awardId, 1);
                    mat.templateID = (int)awardId;
                    return mat.icon;
                }
                return "duanzaoshi_05";
            case (int)AwardType.Drug:
                if (isSpecific)
                {
                    PotionItem item = new PotionItem((int)awardId, 1);
                    Debug.Log("potion icon name is " + item.icon);
                    return item.icon;
                }
                return "item_exp_c6";
            case (int)AwardType.Equip:
                return string.Empty;
            case (int)AwardType.Diamond:
                return "ui_mon_yuanbao1";
            default:
                break;
        }
        return string.Empty;
    }

    public string GetAwardName()
    {
        // Names come from the localized text table for currencies and from temporary item objects
        // for stones and potions; Hero, Equip and unknown types give an empty string.
        switch (awardType)
        {
            case (int)AwardType.Gold:
                return TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
            case (int)AwardType.Hero:
                return string.Empty;
            case (int)AwardType.Stone:
                EquipMatItem mat = new EquipMatItem((int)awardId, 1);
                return mat.name;
            case (int)AwardType.Drug:
                PotionItem item = new PotionItem((int)awardId, 1);
                return item.Name;
            case (int)AwardType.Equip:
                return string.Empty;
            case (int)AwardType.Diamond:
                return TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
            default:
                break;
        }
        return string.Empty;
    }
}
