/*
 * One row of the plunder opponent list. SetData copies a player's summary into labels and hero
 * heads and keeps that data for the plunder button, whose OnPlunder handler starts a plunder when
 * the daily count allows.
 */
using UnityEngine;

public class UIPlunderPlayerInfo : MonoBehaviour {
    [SerializeField] UILabel            dungeonCount;
    [SerializeField] UILabel            myLevel;
    [SerializeField] UILabel            myName;
    [SerializeField] UILabel            myArea;
    [SerializeField] UILabel            fightNum;
    [SerializeField] UIHeroHead         mainHero;
    [SerializeField] UIHeroHead         general;
    [SerializeField] UIButton           btnPlunder;

    PlunderPlayerDataSimple m_data;

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true); 
    }
    public virtual void SetData(PlunderPlayerDataSimple _data)
    {
        // The stored data is what OnPlunder later uses, so SetData must run before the button is
        // pressed.
        m_data = _data;
        dungeonCount.text = _data.dungeonCount.ToString();
        myLevel.text = string.Format("Lv.{0}", _data.level);
        myName.text = _data.name;
        myArea.text = _data.area;
        fightNum.text = _data.fight.ToString();
        mainHero.SetSimpleMain(_data.head, _data.headFrame);
        general.SetSimpleGeneral(_data.generalId, _data.generalLevel);
    }

    public void OnPlunder()
    {
        Debug.Log("OnPlunder : " + m_data.name);
        PlunderDataManager mng = PlunderDataManager.instance;
        // With 3 plunders done and a maximum of 3, the tip is shown and no request is sent.
        if (mng.dailyPlunderCount < mng.dailyPlunderCountMax)
        {
            mng.SetPlunderPlyerData(m_data);
            // PVPRankData to pre-sets other data
            PVPRankData._instance.setOtherData(m_data);

            HttpMsgHandler.SendPlunderStart(m_data.uid);
        }
        else
        {
            // 次数达到上限
            UITipManager.instance.ShowNormal("RAVEN_CHALLENGE_LIMIT");
        }
        
    }
}
