/*
 * Extends the player info panel with the number of plunders left today.
 */
using UnityEngine;

public class UIPlunderSelfInfo : UIPlunderPlayerInfo {

    [SerializeField] private UILabel plunderCount;

    public override void SetData(PlunderPlayerDataSimple _data)
    {
        base.SetData(_data);

        if (plunderCount)
        {
            string _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_FIGHT_COUNT");
            var _instData = PlunderDataManager.instance;
            // Remaining equals max minus used: with a max of 10 and 3 used, the format receives 7
            // and 10.
            int _cur = (int)_instData.dailyPlunderCountMax - _instData.dailyPlunderCount;
            plunderCount.text = string.Format(_txt, _cur, _instData.dailyPlunderCountMax);
        }
    }
}
