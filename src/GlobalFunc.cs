/*
 * Shared static helpers for the game: they turn numeric codes for quality, money, camp, hero type
 * and dungeon type into sprite names, colors and text keys, format numbers, prices, player names
 * and time stamps, and grant rewards. GetAward sends a reward by item type to a private GetAward*
 * handler. With bAddData that handler applies the reward to bags, currencies or managers, and with
 * a _successList it also appends a SuccessItem for display; the equipment, material and medicine
 * handlers build their items through createItemByType. The only field, randomNumPool, is reused by
 * GetRandomNum. Remote logging is switched through SetRemoteLog, which keeps its on/off state in
 * GlobalData.bUseRemoteLog.
 */
using static GlobalDef.ItemDefine;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

public static class GlobalFunc
{
	/// <summary>
	/// GetRandomNum clears, refills and returns this same list on every call, so a list returned
	/// earlier changes when GetRandomNum runs again.
	/// </summary>
	private static List<int> randomNumPool = new List<int>();

    /// <summary>
    /// Logs all elements on one line, each preceded by a space, between begin and end markers; e.g.
    /// {1,2} logs " 1 2".
    /// </summary>
    public static void printArray(Array ar)
    {
        Debug.Log("printArray === begin");
        string retstr = string.Empty;
        foreach(var value in ar)
        {
            retstr = retstr + " " +value.ToString();
        }

        Debug.Log(retstr);

        Debug.Log("printArray === end");
    }

    /// <summary>
    /// Uses the legacy Animation component and returns the name of the first state, in enumeration
    /// order, that is playing. It returns an empty string when the object or its Animation is
    /// missing, or when no state is playing.
    /// </summary>
    public static string GetCurrentPlayingAnimationClip(GameObject go)
    {
        if(go == null || go.animation == null)
        {
            return string.Empty;
        }

        foreach (AnimationState state in go.animation)
        {
            if (go.animation.IsPlaying(state.name))
            {
                return state.name;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Only HIGH quality changes the name, by appending "_hd" (e.g. "hit" becomes "hit_hd"). LOW
    /// and MIDDLE return the name unchanged; any other quality value logs an error and also returns
    /// it unchanged.
    /// </summary>
    public static string GetEffectNameByScreenQuality(string effect)
    {
        string effect_res = effect;
        switch (GlobalData.screenQuality)
        {
            case GlobalDef.SCREEN_QUALITY.LOW:
                {
                }
                break;
            case GlobalDef.SCREEN_QUALITY.MIDDLE:
                {
                }
                break;
            case GlobalDef.SCREEN_QUALITY.HIGH:
                {
                    effect_res = effect_res + "_hd";
                }
                break;
            default:
                Debug.LogError(" ScreenQuality ERROR!!!!!!");
                break;

        }

        return effect_res;
    }

    /// <summary>
    /// Sets the layer on the object and its direct children only; grandchildren and deeper
    /// descendants keep their current layer.
    /// </summary>
    public static void changeGameObjectLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        for (int idx = 0; idx < obj.transform.childCount; ++idx)
        {
            obj.transform.GetChild(idx).gameObject.layer = layer;
        }
    }

	//根据品质显示框
	public static string getQualityBorderName(int star)
	{
        // Star levels 1 to 5 each map to one border sprite; any other value, including 0, gives an
        // empty string.
        switch(star)
        {
            case 1:
                return "common_21";
            case 2:
                return "common_22";
            case 3:
                return "common_23";
            case 4:
                return "common_24";
            case 5:
                return "common_25";
            default:
                return string.Empty;
        }
	}

	/// <summary>
	/// Unlike the border lookup, an unknown star level here falls back to the star-1 sprite instead
	/// of an empty string.
	/// </summary>
	public static string getBigQualityImgName(int star)
	{
		switch (star) {
		case 1:
			return "common_28";
		case 2:
			return "common_29";
		case 3:
			return "common_30";
		case 4:
			return "common_31";
		case 5:
			return "common_32";
		default:
			return "common_28";
		}

	}
	/// <summary>
	/// Same 1 to 5 mapping as getBigQualityImgName with a "_1" suffix on each name; an unknown
	/// level gives an empty string.
	/// </summary>
	public static string getBigQualityGridImgName(int starLevel){
		switch (starLevel) {
		case 1:
			return "common_28_1";
		case 2:
			return "common_29_1";
		case 3:
			return "common_30_1";
		case 4:
			return "common_31_1";
		case 5:
			return "common_32_1";
		default:
			return string.Empty;
		}
	}
    
	/// <summary>
	/// Same 1 to 5 mapping with a "_3" suffix on each name; an unknown level gives an empty string.
	/// </summary>
	public static string getAtkTypeBack(int starLevel){
		switch (starLevel) {
		case 1:
			return "common_28_3";
		case 2:
			return "common_29_3";
		case 3:
			return "common_30_3";
		case 4:
			return "common_31_3";
		case 5:
			return "common_32_3";
		default:
			return string.Empty;
		}
	}
	
	//返回武器类型
	public static string GetWeaponType(int wpType)
	{
		//weapon type(1.Blade,2.Dager,3 Sword,4.Spear,5.Bow,6.Paper fan)
		string typestr = "ui_voc_daoke";
		// typestr starts as the code-1 name, so a code outside 1 to 6 returns the same name as
		// code 1.
		switch(wpType)
		{
		case 1:
			typestr = "ui_voc_daoke";
			break;
		case 2:
			typestr = "ui_voc_cike";
			break;
		case 3:
			typestr = "ui_voc_mengshi";
			break;
		case 4:
			typestr = "ui_voc_lishi";
			break;
		case 5:
			typestr = "ui_voc_sheshou";
			break;
		case 6:
			typestr = "ui_voc_moushi";
			break;
		default:
			break;
		}

		return typestr;
	}

	//返回需求物品类型
	public static string GetWeaponType(GlobalDef.EquipNeedRoleType tp)
	{
		// The enum's numeric value is passed straight through, so its members must use the codes 1
		// to 6 that the int overload handles.
		return GetWeaponType((int)tp);
	}
    
    //根据装备品质显示装备的背景色块
	public static string GetSprNameByQuality(int quality)
	{
		return string.Empty;
	}

	//根据品质显示对应品质的色图标
	public static string GetQualitySprName(int quality)
	{
		return string.Empty;
	}

    /// <summary>
    /// 根据品质搞颜色
    /// </summary>
    public static Color getQualityColor(int quality)
    {
        // Channels are written as 0-255 values divided by 255f, e.g. 62/255 ≈ 0.243. Qualities 5
        // through 8 share one orange, and an unknown value falls back to the same grey as quality
        // 1.
        switch (quality)
        {
            case 1:
                return new Color(207 / 255f, 207 / 255f, 207 / 255f);
            case 2:
                return new Color(62 / 255f, 214 / 255f, 81 / 255f);
            case 3:
                return new Color(38 / 255f, 165 / 255f, 230 / 255f);
            case 4:
                return new Color(217 / 255f, 34 / 255f, 228 / 255f);
            case 5:
                return new Color(255 / 255f, 142 / 255f, 25 / 255f);
            case 6:
                return new Color(255 / 255f, 142 / 255f, 25 / 255f);
            case 7:
                return new Color(255 / 255f, 142 / 255f, 25 / 255f);
            case 8:
                return new Color(255 / 255f, 142 / 255f, 25 / 255f);
            default:
                return new Color(207 / 255f, 207 / 255f, 207 / 255f);
        }

    }

	/// <summary>
	/// Loads by a path relative to a Resources folder and returns the prefab's transform. When
	/// nothing is found, or the asset is not a GameObject, it logs an error and returns null.
	/// </summary>
	public static Transform GetPrefab(string name){
		GameObject go = Resources.Load (name) as GameObject;
		if (!go) {
			Debug.LogError("GetPrefab is Error Name = " + name);
			return null;
		}

		return go.transform;
	}

	/// <summary>
	/// 获得枚举的描述
	/// </summary>
	/// <param name="obj">枚举</param>
	/// <returns>描述信息</returns>
	public static String GetDescription(System.Enum obj)
	{
		// The enum value's name selects its field; e.g. a member named A gives field "A". obj must
		// therefore be a single named member, because a combined or undefined value has no field
		// of that name.
		String s_value = obj.ToString();
		Type type = obj.GetType();
		FieldInfo fieldinfo = type.GetField(s_value);
		System.ComponentModel.DescriptionAttribute[] r_att = (System.ComponentModel.DescriptionAttribute[])fieldinfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
		// Without a DescriptionAttribute the method returns the literal text "null", not a null
		// reference.
		if (r_att.Length < 1) {
			return "null";
		}

		return r_att[0].Description;
	}

	/// <summary>
	/// Gets the quality bound image name. from GetBigQualityImgName
	/// </summary>
	/// <returns>The quality bound image name.</returns>
	/// <param name="_quality">_quality.</param>
	public static string GetQualityBoundImgName(int _quality)
	{
		// Starts at the normal-quality frame, so a quality not listed in the switch gets that
		// frame. Story and every higher quality share one frame.
		string imgName = "common_21";
		switch ((GlobalDef.EquipQuality)_quality) {
		case GlobalDef.EquipQuality.Q_NORMAL:
			imgName = "common_21"; break;
		case GlobalDef.EquipQuality.Q_EXCELLENCE:
			imgName = "common_22"; break;
		case GlobalDef.EquipQuality.Q_EXCELLENT:
			imgName = "common_23"; break;
		case GlobalDef.EquipQuality.Q_EPIC:
			imgName = "common_24"; break;
		case GlobalDef.EquipQuality.Q_STORY:
			imgName = "common_25"; break;
		case GlobalDef.EquipQuality.Q_IMMORTAL:
			imgName = "common_25"; break;
		case GlobalDef.EquipQuality.Q_ARTIFACT:
			imgName = "common_25"; break;
		case GlobalDef.EquipQuality.Q_GOD:
			imgName = "common_25"; break;
		default:
			break;
		}
		return imgName;
	}

	/// <summary>
	/// Gets the quality icon image name. from GetQualitySprName
	/// </summary>
	/// <returns>The quality icon image name.</returns>
	/// <param name="quality">Quality.</param>
	public static string GetQualityIconImgName(int quality)
	{
		// Starts empty, so an unlisted quality yields an empty name; story and every higher
		// quality share one icon.
		string strName = string.Empty;
		switch ((GlobalDef.EquipQuality)quality) {
		case GlobalDef.EquipQuality.Q_NORMAL:
			strName = "common_21_0";
			break;
		case GlobalDef.EquipQuality.Q_EXCELLENCE:
			strName = "common_22_0";
			break;
		case GlobalDef.EquipQuality.Q_EXCELLENT:
			strName = "common_23_0";
			break;
		case GlobalDef.EquipQuality.Q_EPIC:
			strName = "common_24_0";
			break;
		case GlobalDef.EquipQuality.Q_STORY:
			strName = "common_25_0";
			break;
		case GlobalDef.EquipQuality.Q_IMMORTAL:
			strName = "common_25_0";
			break;
		case GlobalDef.EquipQuality.Q_ARTIFACT:
			strName = "common_25_0";
			break;
		case GlobalDef.EquipQuality.Q_GOD:
			strName = "common_25_0";
			break;
		default:
			break;
		}
		return strName;
	}

	/// <summary>
	/// Gets the type of the icon by.
	/// </summary>
	/// <returns>The icon by type.</returns>
	/// <param name="type">Type.</param>
	/// <param name="templateID">Template I.</param>
	public static string GetIconByType(int type, int templateID){
		switch (type) {
		case  ITEM_TYPE_NONE:
			break;
		case ITEM_TYPE_EQUIP:
			return StaticEquipment.Instance().getStr(templateID, "icon");
		case ITEM_TYPE_MATERIAL:
			return StaticMaterial.Instance().getStr(templateID, "icon");
		case ITEM_TYPE_MEDICINE:
			return StaticPotion.Instance().getStr(templateID, "icon");
		case ITEM_TYPE_DIAMOND:
			return moneyIcon(2);
		case ITEM_TYPE_HERO:
			return StaticHero.Instance().getStr(templateID, "icon");
		case ITEM_TYPE_INJUSTICE_COIN:
			break;
		case ITEM_TYPE_ROLE_EXP:
			break;
		case ITEM_TYPE_SILVER:
			return moneyIcon(1);
		case ITEM_TYPE_GJ:
			break;
		case ITEM_TYPE_GH:
			break;
		case ITEM_TYPE_HERO_EXP:
			break;
		case ITEM_TYPE_MT:
			break;
		case ITEM_TYPE_PVP_MONEY:
			return moneyIcon(3);
		case ITEM_TYPE_VIP_EXP:
			return "vip_icon";
		case ITEM_TYPE_VIP_LEVEL:
			break;
		case ITEM_TYPE_FASHION:
			return StaticFashion.Instance().getStr(templateID,"icon1");
		case ITEM_TYPE_ENERGY:
			return "ui_mon_jingli";
		case ITEM_TYPE_CLEARLEVEl:
			return "saodang_icon";
		case ITEM_TYPE_TREASURE:
			return TreasureManager.GetData(templateID).GetIcon();
		default:
			break;
		}

		return string.Empty;
	}

	/// <summary>
	/// 根据国家id 返回国家名称
	/// </summary>
	/// <returns>The contry string by index.</returns>
	/// <param name="idx">Index.</param>
	public static string GetContryStrByIdx(int idx)
	{
		// An unknown camp id gives an empty name; this map includes Jin, for which GetIconByCamp
		// has no icon.
		string nameStr = string.Empty;
		switch(idx)
		{
		case (int)GlobalDef.CampType.Wei:
			nameStr = "魏国";
			break;
		case (int)GlobalDef.CampType.Shu:
			nameStr = "蜀国";
			break;
		case (int)GlobalDef.CampType.Wu:
			nameStr = "吴国";
			break;
		case (int)GlobalDef.CampType.Qun:
			nameStr = "群雄";
			break;
		case (int)GlobalDef.CampType.Jin:
			nameStr = "晋国";
			break;
		default:
			break;
		}

		return nameStr;
	}

	/// <summary>
	/// Gets the type of the icon by.
	/// </summary>
	/// <returns>The icon by type.</returns>
	/// <param name="moneyType">Type.</param>
	public static string moneyIcon(int moneyType){
		string iconName = string.Empty;
		switch (moneyType) {
		case 2:
			iconName = "ui_mon_yuanbao1";
			break;
		case 1:
			iconName = "ui_mon_yinliang1";
			break;
		case 3:
			iconName = "fight_pvp_icon";
			break;
		case 4:
			iconName = "ui_mon_ronglian";
			break;
		case 5:
			iconName = "ui_mon_wujinzhita";
			break;
		}



		return iconName;
	}

	/// <summary>
	/// Gets the type of the icon by.
	/// </summary>
	/// <returns>The icon by type.</returns>
	/// <param name="moneyType">Type.</param>
	public static string moneyName(int moneyType){
		// Any code outside 1 to 5 returns an empty name.
		string name = string.Empty;
		switch (moneyType) {
		case 2:
			name = "元宝";
			break;
		case 1:
			name = "银两";
			break;
		case 3:
			name = "竞技币";
			break;
		case 4:
			name = "公会币";
			break;
		case 5:
			name = "魔塔币";
			break;
		}
		return name;
	}

	/// <summary>
	///Gets the quality by type
	/// </summary>
	/// <returns>icon.</returns>
	/// <param name="moneyType">Type.</param>
	public static int moneyQuality(int moneyType){
		// Every listed code returns 4; any other code keeps the default quality 1.
		int quality = 1;
		switch (moneyType) {
		case 2:
			quality = 4;
			break;
		case 1:
			quality = 4;
			break;
		case 3:
			quality = 4;
			break;
		case 4:
			quality = 4;
			break;
		case 5:
			quality = 4;
			break;
		}
		return quality;
	}

	/// <summary>
	/// 通过类型和果断ID来创建一个物品
	/// </summary>
	/// <returns>The item by type.</returns>
	/// <param name="type">Type.</param>
	/// <param name="templateID">template id.</param>
	public static BaseItem createItemByType(int type, int templateID){
		// Equipment is built from a LocalEquipData holding this template with zeros for the other
		// three arguments. Unlisted types, including hero and currency types, become a plain
		// BaseItem.
		BaseItem item = null;
		switch (type) {
		case ITEM_TYPE_NONE:
			item =  new BaseItem();
			break;
		case ITEM_TYPE_EQUIP:
			item = new EquipmentItem(new LocalEquipData(templateID, 0, 0, 0));
			break;
		case  ITEM_TYPE_MEDICINE:
			item =  new PotionItem();
			break;
		case  ITEM_TYPE_DIAMOND:
			item =  new DiamondItem();
			break;
		case  ITEM_TYPE_MATERIAL:
			item =  new EquipMatItem();
			break;
		}

		if (item == null){
			item = new BaseItem();
		}

		// Every branch then gets the template id and a readData call, so the item's data is loaded
		// from the template before it is returned.
		item.templateID = templateID;
		item.readData();
		return item;
	}

	//	通过类型来创建一个物品
	public static BaseItem createItemByType(int type){
		// Same type mapping without a template: no templateID is set and readData is not called,
		// so the caller must fill the item before relying on template data.
		BaseItem item = null;
		switch (type) {
		case ITEM_TYPE_NONE:
			item =  new BaseItem();
			break;
		case ITEM_TYPE_EQUIP:
			item =  new EquipmentItem();
			break;
		case  ITEM_TYPE_MEDICINE:
			item = new PotionItem();
			break;
		case  ITEM_TYPE_DIAMOND:
			item =  new DiamondItem();
			break;
		case  ITEM_TYPE_MATERIAL:
			item = new EquipMatItem();
			break;
		}

		if (item == null){
			item = new BaseItem();
		}
		return item;
	}

	/// <summary>
	/// Gets the name of the gestures.
	/// </summary>
	/// <returns>The gestures name.</returns>
	/// <param name="type">Type.</param>
	public static string getGesturesName(int type){
		// Codes 1 to 6 map to skill sprites, with codes 3 and 4 taking skill_24 and skill_23 in
		// that order; an unknown code returns an empty name.
		string name = string.Empty;
		switch (type) {
		case 1:
			name = "skill_21";
			break;
		case 2:
			name = "skill_22";
			break;
		case 3:
			name = "skill_24";
			break;
		case 4:
			name = "skill_23";
			break;
		case 5:
			name = "skill_25";
			break;
		case 6:
			name = "skill_26";
			break;
		}
		return name;
	}

	public static string GetAchievementTypeName(int _type)
	{
		// Each achievement type maps to a text key, which is then resolved with the DEFAULT
		// language argument; an unlisted type passes an empty key to GetText.
		string strRes = string.Empty;
		switch (_type) {
		case (int)StaticAchievement_list.AchievementType.COMPOSITE:
			strRes = "ACHIEVEMENT_NAME_COMPOSITE";
			break;
		case (int)StaticAchievement_list.AchievementType.LIEUTENANT:
			strRes = "ACHIEVEMENT_NAME_SKILL";
			break;
		case (int)StaticAchievement_list.AchievementType.DUNGEON:
			strRes = "ACHIEVEMENT_NAME_DUNGEON";
			break;
		case (int)StaticAchievement_list.AchievementType.GENERAL:
			strRes = "ACHIEVEMENT_NAME_GENERAL";
			break;
		case (int)StaticAchievement_list.AchievementType.FYB:
			strRes = "ACHIEVEMENT_NAME_YUAN_ZHENG";
			break;
		case (int)StaticAchievement_list.AchievementType.ENDLESS:
			strRes = "ACHIEVEMENT_NAME_ENDLESS";
			break;
		case (int)StaticAchievement_list.AchievementType.SPECIAL:
			strRes = "ACHIEVEMENT_NAME_SPECIAL";
			break;
		case (int)StaticAchievement_list.AchievementType.PVP:
			strRes = "ACHIEVEMENT_NAME_PVP";
			break;
		default:
			break;
		}
		return TextDataManager.GetText(strRes,null,TextDataManager.LANGUAGE.DEFAULT);
	}

	/// <summary>
	///  方便子界面引用
	/// </summary>
	public static string GetDungeonIconByType(int _type)
	{
		// Several types share one sprite: Golden and Exp, and also Story, Endless and ArenaRank.
		// An unlisted type gives an empty string.
		switch((DungeonItem.DungeonType)_type)
		{
		case DungeonItem.DungeonType.Golden:
			return "mk_stage1";
		case DungeonItem.DungeonType.Exp:
			return "mk_stage1";
		case DungeonItem.DungeonType.Story:
			return "mk_stage3";
		case DungeonItem.DungeonType.Daily:
			return "mk_stage4";
		case DungeonItem.DungeonType.DailyActivity:
			return "mk_stage5";
		case DungeonItem.DungeonType.YuanZheng:
			return "mk_stage6";
		case DungeonItem.DungeonType.Endless:
			return "mk_stage3";
		case DungeonItem.DungeonType.ArenaRank:
			return "mk_stage3";
		case DungeonItem.DungeonType.Contend:
			return "mk_stage2";
		default:
			break;
		}
		return string.Empty;
	}

	public static string GetDungeonMaterialByType(int _type, bool bUnlock = true)
	{
		// bUnlock matters only for DailyActivity, which gets the "_2" sprite when locked; every
		// other type ignores it.
		switch((DungeonItem.DungeonType)_type)
		{
		case DungeonItem.DungeonType.Golden:
			return "dungeonIcon1";
		case DungeonItem.DungeonType.Exp:
			return "dungeonIcon1";
		case DungeonItem.DungeonType.Story:
			return "dungeonIcon1";
		case DungeonItem.DungeonType.Daily:
			return "dungeonIcon4";
		case DungeonItem.DungeonType.Endless:
			return "dungeonIcon3";
		case DungeonItem.DungeonType.DailyActivity:
			if(bUnlock) return "dungeonIcon5";
			return "dungeonIcon5_2";
		case DungeonItem.DungeonType.ArenaRank:
			return "dungeonIcon3";
		case DungeonItem.DungeonType.Contend:
			return "dungeonIcon2";
		case DungeonItem.DungeonType.YuanZheng:
			return "dungeonIcon6";
		default:
			break;
		}
		return string.Empty;
	}

	public static string GetDungeonTextMaterialByType(int _type, bool bUnlock = true)
	{
		// bUnlock is not read here. DailyActivity and unknown types leave the key empty, so they
		// also get no language suffix.
		string strRes = string.Empty;
		switch((DungeonItem.DungeonType)_type)
		{
		case DungeonItem.DungeonType.Golden:
			strRes = "dungeonTxt1";
			break;
		case DungeonItem.DungeonType.Exp:
			strRes = "dungeonTxt1";
			break;
		case DungeonItem.DungeonType.Story:
			strRes = "dungeonTxt3";
			break;
		case DungeonItem.DungeonType.Daily:
			strRes = "dungeonTxt4";
			break;
		case DungeonItem.DungeonType.Endless:
			strRes = "dungeonTxt5";
			break;
		case DungeonItem.DungeonType.DailyActivity:
			break;
		case DungeonItem.DungeonType.ArenaRank:
			strRes = "dungeonTxt9";
			break;
		case DungeonItem.DungeonType.Contend:
			strRes = "dungeonTxt10";
			break;
		case DungeonItem.DungeonType.YuanZheng:
			strRes = "dungeonTxt17";
			break;
		default:
			break;
		}

		// TW is checked before EN, and a suffix is added only to a non-empty key; e.g. Story under
		// TW gives "dungeonTxt3_TW".
		if (TextDataManager.IsCurrentLanguageTW() && !string.IsNullOrEmpty(strRes))
		{
			strRes += "_TW";
		}
		else if (TextDataManager.IsCurrentLanguageEN() && !string.IsNullOrEmpty(strRes))
		{
			strRes += "_EN";
		}
		return strRes;
	}

	public static string GetIconByCamp(GlobalDef.CampType tp)
	{
		// Only Wu has a language-specific variant; Jin and unknown camps get an empty string.
		switch (tp) 
		{
			case GlobalDef.CampType.Wei:
				return "wei";
			case GlobalDef.CampType.Shu:
				return "shu";
			case GlobalDef.CampType.Wu:
				return TextDataManager.IsCurrentLanguageTW() ? "wu_TW" : "wu";
			case GlobalDef.CampType.Qun:
				return "qun";
			default:
				break;
		}
		return string.Empty;
	}

	public static string GetDescByCamp(GlobalDef.CampType tp)
	{
		// Description rows are keyed as 10000 plus the camp value, e.g. camp value 2 reads row
		// 10002. The text's {0} placeholder is filled with the first bonus entry, formatted by
		// ConvertValueToString, or with "0" when the camp has no bonus.
		int id = 10000 + (int)tp;
		string oriDesc = TextDataManager.GetStrFromStaticData(StaticIllustrated_info.Instance(),id,"description");
		string val = "0";
		Dictionary<GlobalDef.NewHeroProperty,float> bonus = LieutCardManager.instance.GetProp(tp);
		if(bonus.Count > 0) val = ConvertValueToString(bonus.ElementAt(0).Key,bonus.ElementAt(0).Value);
		string refDesc = string.Format(oriDesc,val);
		return refDesc;
	}

	public static string GetDescByCamp2(GlobalDef.CampType tp)
	{
		// The second description set is keyed as 20000 plus the camp value and is returned without
		// formatting.
		int id = 20000 + (int)tp;
		string oriDesc = TextDataManager.GetStrFromStaticData(StaticIllustrated_info.Instance(),id,"description");
		return oriDesc;
	}
	
	public static string GetIconByHeroType(GlobalDef.HeroType tp)
	{
		switch (tp) 
		{
			case GlobalDef.HeroType.Adviser:
				return "moushi";
			case GlobalDef.HeroType.Archer:
				return "sheshou";
			case GlobalDef.HeroType.Assassin:
				return "cike";
			case GlobalDef.HeroType.BraveWarrior:
				return "mengshi";
			case GlobalDef.HeroType.Spear:
				return "qiangke";
			default:
				break;
		}
		return string.Empty;
	}
	
	public static string GetDescByHeroType(GlobalDef.HeroType tp)
	{
		// Hero-type rows step by 100, e.g. type value 3 reads row 10300; the placeholder is filled
		// the same way as for camps.
		int id = 10000 + (int)tp * 100;
		string oriDesc = TextDataManager.GetStrFromStaticData(StaticIllustrated_info.Instance(),id,"description");
		string val = "0";
		Dictionary<GlobalDef.NewHeroProperty,float> bonus = LieutCardManager.instance.GetProp(tp);
		if(bonus.Count > 0) val = ConvertValueToString(bonus.ElementAt(0).Key,bonus.ElementAt(0).Value);
		string refDesc = string.Format(oriDesc,val);
		return refDesc;
	}
	
	public static string GetDescByHeroType2(GlobalDef.HeroType tp)
	{
		// Keyed as 20000 plus the type value times 100, e.g. type 3 reads row 20300, and returned
		// without formatting.
		int id = 20000 + (int)tp * 100;
		string oriDesc = TextDataManager.GetStrFromStaticData(StaticIllustrated_info.Instance(),id,"description");
		return oriDesc;
	}

	public static int CalcFight(float atk, float armor, float hp
	                              , float hit, float endure, float crit
	                              , float dodge, float sp)
	{
		// Fight power is a weighted sum of the eight stats. Each weight is read on every call from
		// the "parameter" column of global parameter rows 850009 to 850016, taken in argument
		// order. The int cast truncates toward zero: weights of 2 for atk and 0.5 for hp, with atk
		// 100, hp 301 and every other stat 0, give 200 + 150.5 = 350.5, returned as 350.
		float fight = 0.0f;

		float fh_atk = StaticGlobal_parameter.Instance().getFloat(850009,"parameter");
		float fh_armor = StaticGlobal_parameter.Instance().getFloat(850010,"parameter");
		float fh_hp = StaticGlobal_parameter.Instance().getFloat(850011,"parameter");
		float fh_hit = StaticGlobal_parameter.Instance().getFloat(850012,"parameter");
		float fh_endure = StaticGlobal_parameter.Instance().getFloat(850013,"parameter");
		float fh_crit = StaticGlobal_parameter.Instance().getFloat(850014,"parameter");
		float fh_dodge = StaticGlobal_parameter.Instance().getFloat(850015,"parameter");
		float fh_sp = StaticGlobal_parameter.Instance().getFloat(850016,"parameter");

		fight = fh_atk * atk + 
			fh_armor * armor + 
				fh_hp * hp +
				fh_hit * hit +
				fh_endure * endure +
				fh_crit * crit +
				fh_dodge * dodge +
				fh_sp * sp;

		return (int)(fight);
		
	}

	public static string GetSexFileName(int sexIdx)
	{
		// 1 maps to "nan"; 2 and every other value map to "nv".
		switch (sexIdx) 
		{
			case 1:
				return "nan";
			case 2:
				return "nv";
			default:
				return "nv";
		}
	}

	/// <summary>
	/// 可选添加左花括号，并在末尾添加冒号
	/// </summary>
	public static string addQuotes(string key, bool haveLeft = true)
	{
		// e.g. key "hp" gives "{hp:" by default and "hp:" when haveLeft is false; no closing brace
		// or value is added.
		if (haveLeft)
		{
			return "{" + key + ":";
		}
		else
		{
			return key + ":";
		}
	}

	public static Texture2D GetDialogPic(string resName)
	{
		// At LOW screen quality this returns null without loading anything. Otherwise it loads
		// from "Png/Dialog/" under a Resources folder and returns null if the asset is missing or
		// is not a Texture2D.
		if ( GlobalData.screenQuality == GlobalDef.SCREEN_QUALITY.LOW)
		{
			return null;
		}

		Texture2D MyTexture = null;
		UnityEngine.Object obj = Resources.Load ("Png/Dialog/" + resName);
		if(obj)
		{
			MyTexture = obj as Texture2D;
		}

		return MyTexture;
	}

	private static bool NetworkIsEnable()
	{
		// Any reachability other than NotReachable, whether carrier data or local network, counts
		// as enabled.
		if (NetworkReachability.NotReachable == Application.internetReachability)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public static void readAccountSwitch()
	{
		// Sends the channel id only while GlobalData.readHttpAccountSwitch is still false and the
		// device reports connectivity; this method does not set that flag itself.
		if (GlobalData.readHttpAccountSwitch == false && NetworkIsEnable())
		{
			string channel = ChannelMgr.GetInstance().getChannelId();
			HttpMsgHandler.sendAccountSwitch(channel);
		}
	}
	
	public static void readDeviceInfo()
	{
	}

    public static bool isNumeric(string message)
    {
        // Matches only a string of exactly five digits: "01234" matches, "1234" and "123456" do
        // not. In .NET regex, \d also matches non-ASCII Unicode digits.
        Regex rex = new Regex(@"^\d{5}$");
        if (message != string.Empty && rex.IsMatch(message))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 新版需求，如果自己是5位数，那么就不显示成5位数字，显示成，【默认名字】+【配置的数字】编号。
    /// 检查如果是数字认为是编号
    /// </summary>
    public static string checkName(string str)
    {
        string retstr = string.Empty;
        if (isNumeric(str))
        {
            // The player's guid is cast to int and compared numerically, so "01234" matches a guid
            // of 1234. Only a match gets the default-name prefix; other five-digit names and all
            // non-numeric names are returned unchanged.
            int selfGuid = (int)UserData.instance.guid;
            int otherGuid = int.Parse(str);

            if (selfGuid == otherGuid)
            {
                retstr = TextDataManager.GetText("UI_TEXT_DEFAULT_PLAYER_NAME_PREFIX") + str;
            }
            else
            {
                retstr = str;
            }
        }
        else
        {
            retstr = str;
        }

        return retstr;
    }
	
	public static string GetPlayerName(long _uid, string _userName)
	{
		string strName = _userName;
		// A null or empty name becomes the default-name prefix followed by the uid; any other name
		// goes through checkName.
		if(string.IsNullOrEmpty(_userName))
		{
			strName = TextDataManager.GetText("UI_TEXT_DEFAULT_PLAYER_NAME_PREFIX") + _uid;
		}
		else
		{
            strName = GlobalFunc.checkName(_userName);
		}
		return strName;
	}
	
	public static string getDeviceID()
	{
		string deviceId = SystemInfo.deviceUniqueIdentifier.ToString();
		// When Unity's device identifier equals one fixed value, the uid from AndroidScript is
		// used instead; otherwise Unity's identifier is returned. Compare returns 0 only for equal
		// strings.
		if(String.Compare(deviceId,"cd9e459ea708a948d5c2f5a6ca8838cf") == 0)
		{
			deviceId = AndroidScript.instance.getUid();
		}
		
		return deviceId;
	}
	
	public static long getNowTimestampMilliseconds()
	{
		// The epoch is converted into local clock time so it can be subtracted from the local
		// DateTime.Now, which gives the milliseconds elapsed since the Unix epoch, rounded half
		// away from zero.
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
		DateTime timeStampTime = DateTime.Now;
		long milliseconds = (long)Math.Round((timeStampTime - startTime).TotalMilliseconds, MidpointRounding.AwayFromZero);
		return milliseconds;
	}
	
	public static long getNowTimestamp()
	{
		// Same calculation in seconds with rounding, so an elapsed 1000.6 s returns 1001, while
		// getNowTimestamp2 truncates the same moment to 1000.
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
		DateTime timeStampTime = DateTime.Now;
		long seconds = (long)Math.Round((timeStampTime - startTime).TotalSeconds, MidpointRounding.AwayFromZero);
		return seconds;
	}
	
	public static long getNowTimestamp2()
	{
		// Works in UTC ticks: the tick count of the Unix epoch is subtracted, and the difference
		// is divided by 10,000,000 ticks per second. Integer division truncates the result to
		// whole seconds.
		long timestamp = (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / 10000000;
		return timestamp;
	}
	
	public static long getNowTimeDay()
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
		DateTime timeStampTime = DateTime.Now;
		
		// Rounds elapsed days to the nearest whole day, so 100.4 gives 100 and 100.5 gives 101.
		// The value therefore steps up halfway through each 24-hour period counted from the epoch.
		long days = (long)Math.Round((timeStampTime - startTime).TotalDays, MidpointRounding.AwayFromZero);
		return days;
	}
	
	public static string getTodayTimeStr()
	{
		// Today's date at midnight, formatted with the current culture's default pattern, which
		// includes the time part.
		string timeDayStr = System.DateTime.Today.ToString();
		return timeDayStr;
	}

	public static System.DateTime ServerTime2RealTime(long milliseconds)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
		// Inverse of the millisecond timestamp: milliseconds times 10,000 gives ticks, e.g. 1,500
		// ms becomes 15,000,000 ticks (1.5 s). These are added to the epoch in local time, so the
		// result is a local DateTime.
		Int64 tick = milliseconds * 10000;
		TimeSpan timeSpan = new TimeSpan(tick);
		return startTime.Add(timeSpan);
	}

	public static DateTime GetMyDateTime(int date)
	{
		// Decodes year*10000 + month*100 + day, e.g. 10203 gives year 1, month 2, day 3. The
		// bounds are the encodings of DateTime.MinValue and MaxValue, 10101 and 99991231, and they
		// limit only the number. Month and day are checked by the DateTime constructor, which
		// throws for parts such as month 13; a number outside the bounds returns
		// DateTime.MinValue.
		int min = GetMyDate(DateTime.MinValue);
		int max = GetMyDate(DateTime.MaxValue);

		if (date >= min && date <= max)
		{
			int temp = date;
			int year = temp / 10000;
			temp -= year * 10000;
			int month = temp / 100;
			temp -= month * 100;
			int day = temp;

			DateTime dt = new DateTime(year, month, day);
			return dt;
		}

		return DateTime.MinValue;
	}

	public static int GetMyDate(DateTime dateTime)
	{
		if (dateTime >= DateTime.MinValue && dateTime <= DateTime.MaxValue)
		{
			// Encodes the date as year*10000 + month*100 + day, e.g. year 1, month 2, day 3 gives
			// 10203; the time of day is dropped.
			int year = dateTime.Year;
			int month = dateTime.Month;
			int day = dateTime.Day;

			int date = year*10000 + month*100 + day;
			return date;
		}

		return 0;
	}

	public static string ConvertValueToString(GlobalDef.NewHeroProperty tp,float value)
	{
		string valStr = value.ToString();
		// Hit, endure, crit and dodge are stored as fractions and shown as percentages. For
		// example, 0.125 becomes 12.5, is rounded by KMTools.RoundToDecimal to two places and gets
		// a "%" suffix. Other properties use the value's default ToString.
		if(tp == GlobalDef.NewHeroProperty.PRO_HIT ||
			tp == GlobalDef.NewHeroProperty.PRO_ENDURE ||
			tp == GlobalDef.NewHeroProperty.PRO_CRIT ||
			tp == GlobalDef.NewHeroProperty.PRO_DODGE)
		{
			float newValue = value * 100.0f;
			newValue = KMTools.RoundToDecimal(newValue,2);
			valStr = newValue + "%";
		}
		
		return valStr;
	}

	public static string GetNewHeroPropertyName(int _idx)
	{
		// e.g. index 3 looks up the key "NEW_HERO_PROPERTY_NAME_3".
		string strKey = "NEW_HERO_PROPERTY_NAME_" + _idx;
		return TextDataManager.GetText(strKey);
	}
	
	public static int GetNewHeroPropertyNameLen()
	{
		// The count is the length of GlobalData.NewHeroPropertyName, not a count of the text keys
		// GetNewHeroPropertyName reads.
		return GlobalData.NewHeroPropertyName.Length;
	}

	public static string GetNumStrShort(int _num, bool bNeedFractional = false)
	{
		string strRes = _num.ToString();

		// English shortens only above one million: 2,500,000 gives "2.5M" with bNeedFractional and
		// "2M" without, while exactly 1,000,000 stays "1000000". Other languages use the localized
		// patterns through GetNumStrShortByV, e.g. 250,000 passes "25" into the UI_TEXT_NUM_SHORT
		// pattern. Values at or below a threshold keep their plain digits.
		if (TextDataManager.IsCurrentLanguageEN())
		{
			if (_num > 1000000)
			{
				if (bNeedFractional)
				{
					// "#.#" keeps at most one decimal and drops a zero fraction, so 2,000,000
					// prints "2" and then "2M", and 2,540,000 prints "2.5".
					strRes = ((float)_num/(float)1000000).ToString("#.#");
				}
				else
				{
					strRes = (_num / 1000000).ToString();
				}
				
				strRes += "M";
			}
		}
		else
		{
			if (_num > 100000000)
			{
				strRes = GetNumStrShortByV(_num, 100000000, "UI_TEXT_NUM_SHORT2", bNeedFractional);
			}
			else if (_num > 10000)
			{
				strRes = GetNumStrShortByV(_num, 10000, "UI_TEXT_NUM_SHORT", bNeedFractional);
			}
		}

		return strRes;
	}

	static private string GetNumStrShortByV(int _num , int _v, string _k, bool bNeedFractional)
	{
		// Divides by _v, either with integer division that truncates (129,999 / 10,000 = 12) or
		// through "#.#" when a fraction is wanted, and puts the result into the localized pattern
		// under key _k. A number not above _v is returned as plain digits.
		string str = string.Empty;
		string strRes = _num.ToString();
		if (_num > _v)
		{
			if (bNeedFractional)
			{
				str = ((float)_num/(float)_v).ToString("#.#");
			}
			else
			{
				str = (_num / _v).ToString();
			}
			strRes = string.Format(TextDataManager.GetText(_k), str);
		}
		return strRes;
	}

	public static string GetNumByComma(int num)
	{
		string str = string.Empty;

		// Builds groups of three digits from the right: 1234567 first yields 567 and leaves 1234,
		// then 234 and leaves 1, then ends with "1", giving "1,234,567". Inner groups are
		// zero-padded by D3, so 1005 gives "1,005", and 0 gives "0".
		int tmp = num;
		while(true)
		{
			int mod = tmp % 1000;
			int left = tmp / 1000;
			if (left > 0)
			{
				str = string.Format(",{0:D3}{1}", mod, str);
				tmp = left;
			}
			else
			{
				str = mod + str;
				break;
			}
		}
		return str;
	}

	public static string GetMainHeroHeadIconByVipLevel(int _vipLevel)
	{
		string strSprKey = string.Empty;
		// A VIP head icon id of 0 means there is no VIP-specific icon, so the default icon id is
		// used; both cases resolve through HeadSetting.GetSpriteName.
		int iconId = VipDataManager.GetHeadIcon(_vipLevel);
		if (iconId == 0)
		{
			strSprKey = HeadSetting.GetSpriteName(GlobalData.HEAD_SETTING_DEFAULT_ICON_ID);
		}
		else
		{
			strSprKey = HeadSetting.GetSpriteName(iconId);
		}
		return strSprKey;
	}

	public static string GetMainHeroHeadIconSiteByVipLevel(int _vipLevel)
	{
		string strSprKey = string.Empty;
		// Same rule for frames: a frame id of 0 falls back to the default frame id.
		int frameId = VipDataManager.GetHeadFrame(_vipLevel);
		if (frameId == 0)
		{
			strSprKey = HeadSetting.GetSpriteName(GlobalData.HEAD_SETTING_DEFAULT_FRAME_ID);
		}
		else
		{
			strSprKey = HeadSetting.GetSpriteName(frameId);
		}
		return strSprKey;
	}

	public static string GetArcadeMainHeroType(int _heroType)
	{
		string str = string.Empty;
		// Only Adviser, Archer and Spear have sprites; other hero types return an empty string.
		switch(_heroType)
		{
		case (int)GlobalDef.HeroType.Adviser:
			str = "JJ_zhiye_2";
			break;
		case (int)GlobalDef.HeroType.Archer:
			str = "JJ_zhiye_3";
			break;
		case (int)GlobalDef.HeroType.Spear:
			str = "JJ_zhiye_1";
			break;
		}
		return str;
	}

	public static Color GetExpeditionSkillNameColor(int quality)
	{
		Color color = Color.white;
		// Qualities 1 to 3 get green, a light blue built from 0-255 channels, and magenta; any
		// other value stays white.
		switch (quality)
		{
		case 1:
			color = Color.green;
			break;
		case 2:
			color = new Color(6.0f/255.0f, 214.0f/255.0f, 1.0f);
			break;
		case 3:
			color = Color.magenta;
			break;
		}
		return color;
	}

	public static bool IPCheck(string IP)
	{ 
		// Each of the four dot-separated parts must be 0-255. "25[0-5]" covers 250-255, "2[0-4]\d"
		// covers 200-249, "[0-1]\d{2}" covers any three digits starting with 0 or 1 (so a padded
		// part like "007" passes), and "[1-9]?\d" covers 0-99. "256" fails every branch.
		string num = "(25[0-5]|2[0-4]\\d|[0-1]\\d{2}|[1-9]?\\d)"; 
		return Regex.IsMatch(IP, @"^" + num + "\\." + num + "\\." + num + "\\." + num + "$");
	} 

	public static bool IsUrl(string str_url)
	{ 
		return Regex.IsMatch(str_url,@"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?"); 
	} 

	private static bool StartRemoteLog(string _target)
	{
		// Expects "host:port" with exactly one colon; the port must parse as an int, and the host
		// must pass IPCheck or IsUrl. Any exception from parsing or from starting the logger is
		// caught and reported as false.
		bool bRes = false;
		try
		{
			if (!string.IsNullOrEmpty(_target))
			{
				string[] strs = _target.Split(':');
				if (strs.Length == 2)
				{
					string ip = strs[0];
					int port = int.Parse(strs[1]);
					if (GlobalFunc.IPCheck(ip) || GlobalFunc.IsUrl(ip))
					{
						Vitality.VitRemoteLog.Instance.start(ip, port);
						bRes = true;
					}
				}
			}
		}
		catch (Exception)
		{
			bRes = false;
		}
		return bRes;
	}

	public static void InitDefaultRemoteLog()
	{
		// When GlobalData.closeDebug is 1, this tries to enable remote logging to a fixed
		// endpoint.
		if (GlobalData.closeDebug == 1)
		{
			SetRemoteLog(true, "192.168.20.65:21000");
		}
	}

	public static void SetRemoteLog(bool bUse, string _target = null)
	{
		// Acts only when the requested state differs from GlobalData.bUseRemoteLog. Enabling sets
		// the flag only after StartRemoteLog succeeds, so a failed start leaves logging off and a
		// later call can retry. Disabling clears the flag and stops the logger without further
		// checks.
		if (GlobalData.bUseRemoteLog != bUse)
		{
			if (bUse)
			{
				bool bRes = GlobalFunc.StartRemoteLog(_target);
				if (bRes)
				{
					GlobalData.bUseRemoteLog = bUse;
					Debug.Log("RemoteLog Open!!!");
				}
			}
			else
			{
				Debug.Log("RemoteLog Closed!!!");
				GlobalData.bUseRemoteLog = bUse;
				Vitality.VitRemoteLog.Instance.stop();
			}
		}
	}

	public static string GetVipNumSpriteName(int vipLvl)
	{
		// Out-of-range levels, including negative ones, fall back to the first entry, so VIP_NUMS
		// must not be empty.
		if (vipLvl >= 0 && vipLvl < GlobalData.VIP_NUMS.Length)
		{
			return GlobalData.VIP_NUMS[vipLvl];
		}

		return GlobalData.VIP_NUMS[0];
	}

	public static string GetVipNameSpriteName(int vipLvl)
	{
		// Same fallback for VIP_NAME: an out-of-range level gets the first entry.
		if (vipLvl >= 0 && vipLvl < GlobalData.VIP_NAME.Length)
		{
			return GlobalData.VIP_NAME[vipLvl];
		}
		
		return GlobalData.VIP_NAME[0];
	}

	public static void SaveData()
	{
		// Flushes stored preferences through PlayerPrefsX.Save.
		PlayerPrefsX.Save();
	}

	public static float GetOriginalPrice(float curPrice, string discountsStr)
	{
		float originalPrice = curPrice;
		// "0" means no discount. Otherwise "折" is removed and the rest is parsed as tenths of the
		// original price: curPrice 80 with "8折" gives 80*10/8 = 100, rounded to a whole number.
		// float.Parse throws if the remaining text is not a number.
		if (discountsStr != "0") 
		{
			string dis = discountsStr.Replace("折","");
			float disCount = float.Parse(dis);
			originalPrice =  Mathf.RoundToInt(curPrice*10/disCount);
		}
		
		return originalPrice;
	}

	public static string GetDiscountsStr(int discounts)
	{
		string str = string.Empty;
		// discounts is the percentage still paid: 80 gives "20%\nOFF" in English and 80/10 = 8,
		// shown as "8折", otherwise. Integer division truncates, so 85 also gives "8折".
		if (TextDataManager.IsCurrentLanguageEN())
		{
			int d = 100 - discounts;
			str = d + "%\nOFF";
		}
		else
		{
			int d = discounts/10;
			str = d + "折";
		}
		return str;
	}

	public static bool CanToFight(int levelId)
	{
		// The checks run in order and stop at the first failure, showing only that tip, so a full
		// equipment bag is reported before missing stamina. The stamina cost is the level's energy
		// from DungeonItem.GetData.
		if(BagManager.instance.IsFullByEquipment())
		{
			UITipManager.ShowEquipBagFull();
			return false;
		}
		if(!UserData.instance.CanSubStamina(DungeonItem.GetData(levelId).energy))
		{
			UITipManager.instance.ShowNormal("Tip_NoSTAMINA");
			return false;
		}
		return true;
	}

	public static List<int> GetRandomNum(int max, int roll=-1)
	{
		// Returns 0..max-1 shuffled by roll random pair swaps; a negative roll becomes max/2, so
		// max 6 gives 3 swaps. A swap can pick the same index twice and leave the list unchanged,
		// and max 0 returns an empty list.
		randomNumPool.Clear();
		for (int idx = 0; idx < max; ++idx)
		{
			randomNumPool.Add(idx);
		}

		// Reseeds Unity's global generator from the whole seconds of Time.time on every call,
		// which also changes the sequence seen by any other code that uses UnityEngine.Random.
		UnityEngine.Random.seed = (int)Time.time;
		if (roll < 0)
		{
			roll = max / 2;
		}
		for(int idx = 0; idx < roll; ++idx)
		{
			int tmp1 = UnityEngine.Random.Range(0, max);
			int tmp2 = UnityEngine.Random.Range(0, max);
			int temp = randomNumPool[tmp1];
			randomNumPool[tmp1] = randomNumPool[tmp2];
			randomNumPool[tmp2] = temp;
		}

		return randomNumPool;
	}

	public static string GetGameName()
	{
		return TextDataManager.GetText("GAME_NAME");
	}

	public static string GetComponyName()
	{
		return TextDataManager.GetText("GAME_COMPONY");
	}

	public static string GetContactTitle()
	{
		return TextDataManager.GetText("GAME_CUSTOMER_SERVICE_TELEPHONE_TITLE");
	}

	public static string GetContactNum()
	{
		return GlobalData.CUSTOMER_SERVICE_TELEPHONE;
	}

	public static string GetContact(string _titleKey)
	{
		// The localized title and the phone number are joined with no separator.
		return TextDataManager.GetText(_titleKey) + GlobalData.CUSTOMER_SERVICE_TELEPHONE;
	}

	public static string GetContactMail()
	{
		// Overseas builds get a separate contact address.
		if (GlobalData.bOverseas)
		{
			return GlobalData.CUSTOMER_SERVICE_OVERSEA_EMAIL;
		}
		return GlobalData.CUSTOMER_SERVICE_EMAIL;
	}

	public static string ConvertIAP(string srcIap)
	{
		// Returns the product id unchanged unless a mapping below applies; the irregular-name
		// mapping runs last, so it compares the id after any substitution above.
		string retIap = srcIap;

        string replaceId = string.Empty;
		
        if (!string.IsNullOrEmpty(replaceId) &&
            !string.IsNullOrEmpty(srcIap))
		{
			if (srcIap.IndexOf("1073506457") >= 0)
			{
				retIap = srcIap.Replace("1073506457", replaceId);
			}
			else if (srcIap.IndexOf("107350645") >= 0)
			{
				retIap = srcIap.Replace("107350645", replaceId);
			}
		}
		
		// irregular IAP name
		if (retIap == "wlssanqu") {
			retIap = "wlss_1760_fenrenex";
		}
		
		return retIap;
	}

	public static void GetAward(int _itemId)
	{
		// Finds the item's kind by checking the equipment, material, potion, hero, fashion and
		// treasure tables in that order, and grants one unit of the first match with default
		// options. An id found in none of them grants nothing, and currencies are not covered
		// here.
		if (EquipmentItem.HasItem(_itemId))
		{
			GetAwardEquipment(ITEM_TYPE_EQUIP, _itemId, 1);
		}
		else if (StaticMaterial.Instance().HasData(_itemId))
		{
			GetAwardMaterial(ITEM_TYPE_MATERIAL, _itemId, 1);
		}
		else if (StaticPotion.Instance().HasData(_itemId))
		{
			GetAwardMedicine(ITEM_TYPE_MEDICINE, _itemId, 1);
		}
		else if (StaticHero.Instance().HasData(_itemId))
		{
			GetAwardHero(ITEM_TYPE_HERO, _itemId, 1);
		}
		else if (StaticFashion.Instance().HasData(_itemId))
		{
			GetAwardFashion(ITEM_TYPE_FASHION, _itemId, 1);
		}
		else if (StaticTreasure.Instance().HasData(_itemId))
		{
			GetAwardTreasure(ITEM_TYPE_TREASURE, _itemId, 1);
		}
	}

	public static void GetAward(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		// bAddData false only builds display entries; a null _successList skips them. fromType
		// picks the statistics keys and reward reports in the currency handlers. Types without a
		// case, such as role experience, do nothing.
		switch (_itemType)
		{
		case ITEM_TYPE_EQUIP:
			GetAwardEquipment(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_MATERIAL:
			GetAwardMaterial(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_MEDICINE:
			GetAwardMedicine(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_DIAMOND:
			GetAwardDiamond(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_HERO:
			GetAwardHero(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_SILVER:
			GetAwardGold(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_PVP_MONEY:
			GetAwardPvpMoney(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_VIP_EXP:
			GetAwardVipExp(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_VIP_LEVEL:
			GetAwardVipLevel(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_FASHION:
			GetAwardFashion(_itemType, _itemId, _itemCount, bAddData, _successList, fromType);
			break;
		case ITEM_TYPE_ENERGY:
			GetAwardEnergy(_itemType,_itemId,_itemCount,bAddData,_successList,fromType);
			break;
		case ITEM_TYPE_CLEARLEVEl:
			GetAwardClearLevelCard(_itemType,_itemId,_itemCount,bAddData,_successList,fromType);
			break;
		case ITEM_TYPE_TREASURE:
			GetAwardTreasure(_itemType,_itemId,_itemCount,bAddData,_successList,fromType);
			break;
		default:
			break;
		}
	}

	private static void GetAwardEquipment(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		// The cast holds because both callers pass ITEM_TYPE_EQUIP here, and createItemByType
		// builds an EquipmentItem for that type; haveNum carries the count into the bag.
		EquipmentItem item = (EquipmentItem)createItemByType(_itemType, _itemId);
		item.haveNum = _itemCount;

		if (bAddData)
		{
			EquipmentBag equipBag = BagManager.instance.getEquipmentBag();
			equipBag.AddItem(item);
		}

		if (_successList != null)
		{
			SuccessItem su = new SuccessItem(item.icon, item.name, _itemCount, SuccessItem.AtlasType.Equipment);
			_successList.Add(su);
		}
	}

	private static void GetAwardMaterial(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		EquipMatItem item = (EquipMatItem)createItemByType(_itemType, _itemId);
		item.haveNum = _itemCount;

		if (bAddData)
		{
			// Material items go into bag type 2, recorded under the ItemByOther statistics key.
			BagStruct matBag = BagManager.instance.getBagByType(2);
			matBag.addItem(item, UDStatistics.DataKey.ItemByOther);
		}

		if (_successList != null)
		{
			SuccessItem su = new SuccessItem(item.icon, item.name, item.haveNum, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}

	private static void GetAwardMedicine(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		PotionItem item = (PotionItem)createItemByType(_itemType, _itemId);
		item.haveNum = _itemCount;

		if (bAddData)
		{
			// The three function medicine ids and the first exp medicine id are kept as counters
			// on UserData and saved at once. Every other potion goes into bag type 3, after which
			// the bag manager saves.
			if(_itemId == GlobalData.FUNCTION_MEDICINE_ID[0] || _itemId == GlobalData.FUNCTION_MEDICINE_ID[1] || _itemId == GlobalData.FUNCTION_MEDICINE_ID[2])
			{
				UserData.instance.AddMedicineByID(_itemId,_itemCount);
				UserData.instance.SaveMedicineData();
			}
			else if(_itemId == GlobalData.FUNCTION_EXP_MEDICINE_ID[0])
			{
                UserData.instance.AddExpMedicine(_itemId, _itemCount);
                UserData.instance.SaveExpMedicineData();
			}
			else
			{
				BagStruct potionBag = BagManager.instance.getBagByType(3);
				potionBag.addItem(item, UDStatistics.DataKey.ItemByOther);
				BagManager.instance.saveData();
			}
		}
		
		if (_successList != null)
		{
			SuccessItem su = new SuccessItem(item.icon, item.Name, item.haveNum, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}

	private static void GetAwardDiamond(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			// The statistics key defaults to GemByOther and is narrowed for mail, sign-in and
			// shop-gift sources.
			UDStatistics.DataKey dkId = UDStatistics.DataKey.GemByOther;
			if (fromType == GlobalDef.RewordType.MAIL_GET)
			{
				dkId = UDStatistics.DataKey.GemByMail;
			}
			else if (fromType == GlobalDef.RewordType.SIGN_REWORD)
			{
				dkId = UDStatistics.DataKey.GemBySign;
			}
			else if (fromType == GlobalDef.RewordType.SHOP_GIFT)
			{
				dkId = UDStatistics.DataKey.GemByGift;
			}

			UserData.instance.addMoney(2, _itemCount, dkId, false);
		}
		
		if (_successList != null)
		{
			SuccessItem su = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}

		// The platform reward report is sent only when the currency was actually added and the
		// source is known.
		if (bAddData && fromType!= GlobalDef.RewordType.NONE)
		{
			AndroidScript.instance.onReward(_itemCount+ "", fromType, "2");
		}
	}

	private static void GetAwardHero(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		HeroData hero = null;

		if (bAddData)
		{
			// Draws one general per unit; hero keeps only the last one drawn, and that hero
			// supplies the display entry.
			for (int i = 0; i < _itemCount; ++ i)
			{
				hero = HeroManager.instance.DrawOneGeneral(_itemId);
			}
			HeroManager.instance.saveGeneralHero();
		}

		if (_successList != null)
		{
			// When nothing was drawn, because bAddData is false or the count is 0, a HeroData is
			// parsed from the id just for the display entry.
			if (hero == null)
			{
				hero = new HeroData();
				hero.parseData(_itemId);
			}

			SuccessItem su = new SuccessItem(hero.icon, hero.name, _itemCount, SuccessItem.AtlasType.Hero);
			_successList.Add(su);
		}
	}

	private static void GetAwardGold(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			// Same key selection as for diamonds, using the Gold statistics keys.
			UDStatistics.DataKey dkId = UDStatistics.DataKey.GoldByOther;
			if (fromType == GlobalDef.RewordType.MAIL_GET)
			{
				dkId = UDStatistics.DataKey.GoldByMail;
			}
			else if (fromType == GlobalDef.RewordType.SIGN_REWORD)
			{
				dkId = UDStatistics.DataKey.GoldBySign;
			}
			else if (fromType == GlobalDef.RewordType.SHOP_GIFT)
			{
				dkId = UDStatistics.DataKey.GoldByGift;
			}

			UserData.instance.addMoney(1, _itemCount, dkId, false);
		}
		
		if (_successList != null)
		{
			SuccessItem su = new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}

		if (bAddData && fromType!= GlobalDef.RewordType.NONE)
		{
			AndroidScript.instance.onReward(_itemCount+ "", fromType, "1");
		}
	}

	private static void GetAwardPvpMoney(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			// PVP money has no shop-gift key, so gift rewards keep PVPMoneyByOther.
			UDStatistics.DataKey dkId = UDStatistics.DataKey.PVPMoneyByOther;
			if (fromType == GlobalDef.RewordType.MAIL_GET)
			{
				dkId = UDStatistics.DataKey.PVPMoneyByMail;
			}
			else if (fromType == GlobalDef.RewordType.SIGN_REWORD)
			{
				dkId = UDStatistics.DataKey.PVPMoneyBySign;
			}

			UserData.instance.addMoney(3, _itemCount, dkId, false);
		}
		
		if (_successList != null)
		{
			SuccessItem su = new SuccessItem("fight_pvp_icon", TextDataManager.GetText("UI_TEXT_ITEM_NAME_PVP_MONEY"), _itemCount, SuccessItem.AtlasType.RankUI);
			_successList.Add(su);
		}

		if (bAddData && fromType!= GlobalDef.RewordType.NONE)
		{
			AndroidScript.instance.onReward(_itemCount+ "", fromType, "2");
		}
	}

	private static void GetAwardVipExp(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			UserData.instance.addVipExp(_itemCount);
		}
		
		if (_successList != null)
		{
			// The icon comes from GetIconByType, which returns "vip_icon" for VIP experience.
			SuccessItem su = new SuccessItem(GetIconByType(_itemType, 0), TextDataManager.GetText("UI_TEXT_ITEM_NAME_VIP_EXP"), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}

	private static void GetAwardVipLevel(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			// The count is used as the new VIP level, capped at 5, so 7 sets level 5. Experience
			// is reset to 0 and base data is saved; no display entry is added even when a list is
			// given.
			int vipLvl = _itemCount;
			if (vipLvl > 5)
			{
				vipLvl = 5;
			}
			UserData.instance.vipLevel = vipLvl;
			HeadSetting.instance.UpdateGotListOld();
			UserData.instance.vipExp = 0;
			LocalData.instance().SaveBaseData();
		}
	}

	private static void GetAwardFashion(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if (bAddData)
		{
			// Unknown fashion ids are ignored. A granted fashion is also dressed at once, and the
			// player UI reloads its resources when it exists; no display entry is added.
			if (StaticFashion.Instance().HasData(_itemId))
			{
				FashionManager.instance.DoGet(_itemId);
				FashionManager.instance.DoDress(_itemId);
				if (PlayerUI.Instance != null)
				{
					PlayerUI.Instance.initRes();
				}
			}
		}
	}

	private static void GetAwardEnergy(int _itemType,int _itemId,int _itemCount,bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if(bAddData)
		{
			// Key selection as for the other currencies, without a gift key; this call passes
			// GlobalDef.MoneyType.STAMINA and true as its last argument.
			UDStatistics.DataKey dkId = UDStatistics.DataKey.StaminaByOther;
			if (fromType == GlobalDef.RewordType.MAIL_GET)
			{
				dkId = UDStatistics.DataKey.StaminaByMail;
			}
			else if (fromType == GlobalDef.RewordType.SIGN_REWORD)
			{
				dkId = UDStatistics.DataKey.StaminaBySign;
			}
			UserData.instance.addMoney(GlobalDef.MoneyType.STAMINA, _itemCount,dkId, true);
		}

		if (_successList != null){
			SuccessItem su = new SuccessItem("ui_mon_jingli", TextDataManager.GetText("UI_STAMINA"), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}

	private static void GetAwardClearLevelCard(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if(bAddData)
		{
			// The count is added to sweep cards and saved at once.
			UserData.instance.AddClearLevel(_itemCount);
            UserData.instance.SaveClearLevel();
		}

		if (_successList != null){
			SuccessItem su = new SuccessItem("saodang_icon", TextDataManager.GetText("UI_SWEEP"), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}

	private static void GetAwardTreasure(int _itemType, int _itemId, int _itemCount, bool bAddData = true, List<SuccessItem> _successList = null, GlobalDef.RewordType fromType = GlobalDef.RewordType.NONE)
	{
		if(bAddData)
		{
			// AddTreasure receives only the id, so the count affects only the display entry.
			// Treasure data and PlayerPrefsX are saved, then the main hero's skill list is
			// refreshed.
			TreasureManager.instance.AddTreasure(_itemId);
		    TreasureManager.instance.SaveData();
            GlobalFunc.SaveData();
            HeroManager.RefreshMainHeroSkillList();
        }

		if (_successList != null){
			TreasureItem sta = TreasureManager.GetData(_itemId);
			SuccessItem su = new SuccessItem(sta.GetIcon(), sta.GetName(), _itemCount, SuccessItem.AtlasType.Default);
			_successList.Add(su);
		}
	}
    
    public static int TransXHD2DW(int _bossId)
    {
        // When GlobalData.bNoFemale is set, twelve listed boss ids are replaced by substitutes,
        // e.g. 340105 becomes 340300; all other ids pass through unchanged. No substitute is also
        // a source id, so the chain of checks replaces an id at most once.
        if (GlobalData.bNoFemale)
        {

            if (_bossId == 340003)
            {
                _bossId = 340011;
            }
            if (_bossId == 340105)
            {
                _bossId = 340300;
            }
            if (_bossId == 340125)
            {
                _bossId = 340219;
            }
            if (_bossId == 340130)
            {
                _bossId = 340219;
            }
            if (_bossId == 340205)
            {
                _bossId = 340300;
            }
            if (_bossId == 340225)
            {
                _bossId = 340219;
            }
            if (_bossId == 340230)
            {
                _bossId = 340138;
            }
            if (_bossId == 340304)
            {
                _bossId = 340300;
            }
            if (_bossId== 340310)
            {
                _bossId = 340300;
            }
            if (_bossId== 340405)
            {
                _bossId = 340238;
            }
            if (_bossId== 340425)
            {
                _bossId = 340419;
            }
            if (_bossId== 340430)
            {
                _bossId = 340438;
            }
        }
        return _bossId;
    }
}
