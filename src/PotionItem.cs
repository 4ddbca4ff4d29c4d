/*
 * Potion item whose icon, name, exp amount and description are read from StaticPotion by template
 * id.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PotionItem : BaseItem
{
	public string icon;
	public string Name;
    public string describe;
	public ObscuredInt ExpNum;

    public PotionItem()
    {
        
    }

	/// <summary>
	/// Id and count are set before readData, which needs the id; the parameterless constructor
	/// leaves these fields unset.
	/// </summary>
	public PotionItem (int id, int num = 1)
	{
		templateID = id;
		haveNum = num;
		readData ();
	}

	// 根据templateID读出道具名和icon
	public override void  readData ()
	{
		icon = StaticPotion.Instance ().getStr (templateID, "icon");
		Name = TextDataManager.GetStrFromStaticData (StaticPotion.Instance (), templateID, "name");
		ExpNum = StaticPotion.Instance ().getInt (templateID, "attribute1");
        describe = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), templateID, "description");
	}

}
