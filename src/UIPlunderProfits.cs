/*
 * Fills the plunder summary panel. After the base class's update, it writes the defense-loss and
 * attack-win counts from DungeonDataManager into localized format strings. It then takes today's
 * extra gold, diamond and material entries from the server list and passes each to SetNum for
 * signed, colored display. Every label is optional and is skipped when unassigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlunderProfits : UICollectionManager {

    [SerializeField] private UILabel defLose;
    [SerializeField] private UILabel atkWin;

    [SerializeField] private UILabel todayGold;
    [SerializeField] private UILabel todayDiamond;
    [SerializeField] private UILabel todayMat;
    [SerializeField] private Color addColor;
    [SerializeField] private Color subColor;

    public override void UpdateUI()
    {
        base.UpdateUI();

        var dataInst = DungeonDataManager.instance;
        if (defLose)
        {
            string _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_DEF_LOSE_COUNT");
            defLose.text = string.Format(_txt, dataInst.defFail);
        }
        if (atkWin)
        {
            string _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_ATK_WIN_COUNT");
            atkWin.text = string.Format(_txt, dataInst.atkSuc);
        }

        // All three lookups filter this one list by collection type; SetNum treats a null entry as
        // zero, so a type with no entry shows a white 0.
        List<DungeonCollectionData> todayExtraCollectionData = dataInst.GetServerTodayExtraCollectionData();
        var todayGoldData = dataInst.GetCollectionDataByType(todayExtraCollectionData, (int)DungeonCollectionData.CollectionType.COLLECTION_TYPE_GOLD);
        var todayDiamondData = dataInst.GetCollectionDataByType(todayExtraCollectionData, (int)DungeonCollectionData.CollectionType.COLLECTION_TYPE_DIAMOND);
        var todayMatData = dataInst.GetCollectionDataByType(todayExtraCollectionData, (int)DungeonCollectionData.CollectionType.COLLECTION_TYPE_MATERIAL);

        SetNum(todayGold, todayGoldData);
        SetNum(todayDiamond, todayDiamondData);
        SetNum(todayMat, todayMatData);
    }

    /// <summary>
    /// The sign picks the format: a positive value gets an explicit plus and addColor (7 shows
    /// "+7"), a negative one keeps its own minus with subColor (-3 shows "-3"), and zero or a null
    /// item shows a white "0".
    /// </summary>
    private void SetNum(UILabel lbl, DungeonCollectionData item)
    {
        if (lbl)
        {
            int _num = 0;
            if (item != null)
            {
                _num = item.m_num;
            }
            if (_num > 0)
            {
                lbl.text = "+" + _num;
                lbl.color = addColor;
            }
            else if (_num < 0)
            {
                // Adding to an empty string only converts the number; the minus sign comes from
                // the value itself.
                lbl.text = string.Empty + _num;
                lbl.color = subColor;
            }
            else
            {
                lbl.text = _num.ToString();
                lbl.color = Color.white;
            }
        }
    }
}
