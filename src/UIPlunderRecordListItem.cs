/*
 * Binds one plunder record to a row. The state picks the result icon, and the action picks attack
 * or defense wording and color. The time since the record is reduced to a single day, hour or
 * minute figure, and the result text is green on success and red otherwise. Awards show only for a
 * won attack (as gains) or a lost defense (as losses); other rows hide the award grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlunderRecordListItem : MonoBehaviour {

    [SerializeField] private UISprite stateIcon;
    [SerializeField] private UILabel recordAction;
    [SerializeField] private UILabel playerName;
    [SerializeField] private UILabel recordTime;
    [SerializeField] private UILabel resState;
    [SerializeField] private UIGrid awardGrid;
    [SerializeField] private Color ATK_COLOR;
    [SerializeField] private Color DEF_COLOR;

    [SerializeField] private List<UILabel> awardList = new List<UILabel>();

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, false);
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, true);
    }

    public void SetData(PlunderRecordListItem _data)
    {
        if (stateIcon)
        {
            stateIcon.spriteName = _data.state ? "lueduo_02" : "lueduo_03";
        }
        if (recordAction)
        {
            string _txt = _data.action ? "UI_TEXT_PLUNDER_RECORD_ATK" : "UI_TEXT_PLUNDER_RECORD_DEF";
            recordAction.text = TextDataManager.GetText(_txt);
            recordAction.color = _data.action ? this.ATK_COLOR : this.DEF_COLOR;
        }
        if (playerName)
        {
            playerName.text = _data.playerName;
        }
        if (recordTime)
        {
            string _txt = string.Empty;
            int _showNum = 0;
            long _curTime = GlobalFunc.getNowTimestamp2();
            // Elapsed seconds since the record. The chain below derives whole minutes, minutes
            // within the hour, whole hours, hours within the day and whole days.
            int _secDel = (int)(_curTime - _data.recordTime);
            int _minDel = _secDel / 60;
            int _secDelSec = _minDel % 60;
            int _hourDel = _minDel / 60;
            int _minDelSec = _hourDel % 24;
            int _dayDel = _hourDel / 24;
            // The largest nonzero unit wins: 90000 s is 25 hours, so "1 day"; 3700 s is 61 minutes
            // and 1 hour, so "1 hour"; anything under a minute falls to the last branch and shows
            // 1 minute.
            if (_dayDel > 0)
            {
                _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_RECORD_TIME_DAY");
                _showNum = _dayDel;
            }
            else if (_minDelSec > 0)
            {
                _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_RECORD_TIME_HOUR");
                _showNum = _minDelSec;
            }
            else if (_secDelSec > 0)
            {
                _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_RECORD_TIME_MINUTE");
                _showNum = _secDelSec;
            }
            else
            {
                _txt = TextDataManager.GetText("UI_TEXT_PLUNDER_RECORD_TIME_MINUTE");
                _showNum = 1;
            }

            recordTime.text = string.Format(_txt, _showNum);
        }

        if (resState)
        {
            string _state = string.Empty;
            if (_data.state)
            {
                _state = _data.action ? "UI_TEXT_PLUNDER_RECORD_ATK_WIN" : "UI_TEXT_PLUNDER_RECORD_DEF_WIN";
            }
            else
            {
                _state = _data.action ? "UI_TEXT_PLUNDER_RECORD_ATK_LOSE" : "UI_TEXT_PLUNDER_RECORD_DEF_LOSE";
            }
            resState.text = TextDataManager.GetText(_state);
            resState.color = _data.state ? Color.green : Color.red;
        }

        // Only two combinations show awards: a successful attack lists gains with a plus, and a
        // failed defense lists losses. A failed attack or a successful defense hides the grid.
        // awardList must hold at least three labels, in gold, diamond, material order.
        if (_data.action && _data.state)
        {
            if (awardGrid)
            {
                SafeGameObject.SetActiveSafe(awardGrid.gameObject, true);
            }

            string _txt = TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
            SetAwardValue(_data.awardGold, awardList[0], _txt, true);
            _txt = TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
            SetAwardValue(_data.awardDiamond, awardList[1], _txt, true);
            _txt = TextDataManager.GetText("UI_TEXT_MATERIAL_L4");
            SetAwardValue(_data.awardMaterial, awardList[2], _txt, true);
        }
        else if (!_data.action && !_data.state)
        {
            if (awardGrid)
            {
                SafeGameObject.SetActiveSafe(awardGrid.gameObject, true);
            }

            string _txt = TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
            SetAwardValue(_data.awardGold, awardList[0], _txt, false);
            _txt = TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
            SetAwardValue(_data.awardDiamond, awardList[1], _txt, false);
            _txt = TextDataManager.GetText("UI_TEXT_MATERIAL_L4");
            SetAwardValue(_data.awardMaterial, awardList[2], _txt, false);
        }
        else
        {
            if (awardGrid) SafeGameObject.SetActiveSafe(awardGrid.gameObject, false);
        }
    }

    /// <summary>
    /// A zero amount hides its label. Otherwise the text uses inline color tags: green with a plus
    /// for gains, or red with no added sign for losses, closed by the reset tag, so a gain of 50
    /// ends with "[00FF00]+50[-]".
    /// </summary>
    private void SetAwardValue(int _award, UILabel _awardTxt, string _awardName, bool _bAdd)
    {
        bool _bActive = (_award != 0);
        SafeGameObject.SetActiveSafe(_awardTxt.gameObject, _bActive);
        if (_bActive)
        {
            _awardTxt.text = _awardName + (_bAdd ? "[00FF00]+" : "[FF0000]") + _award + "[-]";
        }
    }

}
