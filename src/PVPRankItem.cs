using UnityEngine;

/// <summary>
/// One row of the arena list (also used for the player's own entry): head, general, level, fight power,
/// general stars and rank score. Challenge starts a fight against the row's player.
/// </summary>
public class PVPRankItem : MonoBehaviour
{
    public UILabel level;
    public new UILabel name;
    public UILabel fightPower;
    public UISprite mainHeroIcon;   //主公头像
    public UISprite iconGrid;       //头像框
    public UISprite generalIcon;    //武将头像
    public UILabel generalLevel;
    public UISprite[] stars;        //武将星级
    public UILabel score;           //排名

    PVPData data;

    public void refresh(PVPData _data)
    {
        data = _data;
        level.text = string.Format("Lv.{0}", data.level);
        name.text = GlobalFunc.checkName(data.name);
        fightPower.text = "" + data.fightPower;
        // A zero or negative head or frame means none was chosen, so the default for the VIP level
        // is shown.
        int head = data.head > 0 ? data.head : HeadSetting.GetDefaultIconByVipLevel(data.vipLevel);
        int frame = data.frame > 0 ? data.frame : HeadSetting.GetDefaultFrameByVipLevel(data.vipLevel);
        mainHeroIcon.spriteName = HeadSetting.GetSpriteName(head);
        iconGrid.spriteName = HeadSetting.GetSpriteName(frame);
        generalIcon.spriteName = StaticHero.Instance().getStr(data.templateID, "icon");
        generalLevel.text = "" + data.generallevel;
        setStar(data.generalStar);
        setScore(data.score);
    }

    public void setStar(int star)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // Shows the first star sprites. A star of 0 or below hides all of them, and a value
            // above the array length shows all.
            SafeGameObject.SetActiveSafe(stars[i].gameObject, i < star);
        }
    }

    public void setScore(int _score)
    {
        // Rows without a score label skip it.
        if (score)
        {
            score.text = "" + _score;
        }
    }

    //挑战
    public void BtnFight()
    {
        // Guards a click that comes before refresh has given the row any data.
        if (data == null)
        {
            return;
        }
        // With no fights left, the buy-times window opens instead of a request being sent.
        if (PVPRankData._instance.fightTimes <= 0)
        {
            PVPUIManager._instance.showBuyTimesWnd();
            return;
        }
        PVPRankData._instance.setOtherData(data);
        // Both scores are stored before the request, so they hold the values from the moment of
        // the challenge.
        PVPRankData._instance.fightOtherScore = data.score;
        PVPRankData._instance.fightSelfScore = PVPRankData._instance.selfScore;
        HttpMsgHandler.SendStartPVPFightReq(data.guid);
    }
}
