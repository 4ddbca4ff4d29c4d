/*
 * Refreshes six equipment slots from the main hero: type i (1 to 6) fills equipList[i-1] or hides
 * its icon when empty, then the selection of those six slots is cleared, so equipList needs at
 * least six entries.
 */
using UnityEngine;

public class EquipListUI : MonoBehaviour 
{
	public EquipItemUI []equipList;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
    public void  refresh()
    {
        HeroData hero = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();

        for (int i = 1; i < 7; i++)
        {
            EquipmentItem item = hero.equipmentList.GetItemByType((GlobalDef.EquipmentTpye)i);
            if (item != null)
            {
                equipList[i -1].refresh(item);
            }
            else
            {
                equipList[i -1].hideIcon();
            }
        }

        HideAllSelect();
    }

    //去除所有选择状态
    public void HideAllSelect()
    {
        for (int i = 1; i < 7; i++)
        {
            equipList[i - 1].SetSelect(false);
        }
    }
}
