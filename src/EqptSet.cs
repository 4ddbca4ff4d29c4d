using UnityEngine;

/// <summary>
/// Set page of an equipment slot: the set's name, its pieces (lit when the main hero wears them) and
/// the 2, 4 and 6 piece bonuses (lit when that many pieces are worn).
/// </summary>
public class EqptSet : MonoBehaviour
{
    public UILabel labSetName;
    public UILabel[] labPieces;     //套装部件
    public UILabel[] labFunctions;  //2、4、6件套加成
    public UITable tblContent;

    public void Refresh(EquipmentItem item)
    {
        int setId = item == null ? 0 : item.equipmentSetId;
        // A fresh set holds no worn pieces; the hero's own set tells which are worn.
        EquipmentSet set = new EquipmentSet(setId);
        EquipmentSet worn = HeroManager.instance.getMainHero().equipmentList.equipmentSets.GetEquipmentSet(setId);

        if (labSetName)
        {
            labSetName.text = set.name;
        }
        for (int i = 0; i < labPieces.Length; i++)
        {
            bool show = i < set.equipmentIds.Count && set.equipmentIds[i] != 0;
            SafeGameObject.SetActiveSafe(labPieces[i].gameObject, show);
            if (show)
            {
                int id = set.equipmentIds[i];
                bool has = worn != null && worn.hasEquipment.Contains(id);
                string name = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), id, "name");
                labPieces[i].text = "[" + NGUIText.EncodeColor(has ? Color.green : Color.gray) + "]" + name + "[-]";
            }
        }
        int count = worn == null ? 0 : worn.hasEquipment.Count;
        for (int i = 0; i < labFunctions.Length; i++)
        {
            bool show = i < set.propsInfo.Count;
            SafeGameObject.SetActiveSafe(labFunctions[i].gameObject, show);
            if (show)
            {
                bool active = count >= (i + 1) * 2;
                labFunctions[i].text = "[" + NGUIText.EncodeColor(active ? Color.green : Color.gray) + "]" + set.propsInfo[i].describe + "[-]";
            }
        }
        if (tblContent)
        {
            tblContent.repositionNow = true;
        }
    }
}
