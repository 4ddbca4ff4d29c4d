using UnityEngine;

/// <summary>
/// Fight and sweep panel of one dungeon: name, stars, stamina cost and sweep count. Fight checks the
/// bag and stamina, spends the stamina and loads the level; sweep needs three stars and a sweep count,
/// spends one of each plus the stamina and grants the level's maximum rewards at once.
/// </summary>
public class UIDungeonInfo : MonoBehaviour
{
    public UILabel labName;
    public UISprite[] sprsStar;         //星级
    public UILabel labStamina;          //消耗体力
    public UILabel labClearLevel;       //剩余扫荡次数
    public GameObject GuideFightBtn;    //战斗按钮，新手引导指向它
    public GameObject btnSweep;         //扫荡按钮

    int dungeonId = 0;

    public void SetData(int _id)
    {
        dungeonId = _id;
        DungeonData data = DungeonDataManager.GetStaticData(_id);
        if (labName)
        {
            labName.text = data.name;
        }
        int star = (int)data.star;
        for (int i = 0; i < sprsStar.Length; i++)
        {
            sprsStar[i].enabled = i < star;
        }
        if (labStamina)
        {
            labStamina.text = DungeonItem.GetData(_id).energy.ToString();
        }
        RefreshClearLevel();
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    void RefreshClearLevel()
    {
        // 扫荡要开关打开且三星通关
        bool canSweep = GlobalData.clearLevel && (int)DungeonDataManager.GetStaticData(dungeonId).star >= 3;
        SafeGameObject.SetActiveSafe(btnSweep, canSweep);
        if (labClearLevel)
        {
            labClearLevel.text = UserData.instance.clearLevelCount.ToString();
        }
    }

    public void BtnFight()
    {
        if (!GlobalFunc.CanToFight(dungeonId))
        {
            return;
        }
        UserData.instance.subMoney(GlobalDef.MoneyType.STAMINA, DungeonItem.GetData(dungeonId).energy);
        LevelData.SetData(dungeonId, 1);
        SceneCtrl.ToGame();
    }

    public void BtnSweep()
    {
        if ((int)DungeonDataManager.GetStaticData(dungeonId).star < 3)
        {
            return;
        }
        if (UserData.instance.clearLevelCount <= 0)
        {
            UITipManager.instance.ShowNormal("Tip_ClearLevelCount0");
            return;
        }
        if (!GlobalFunc.CanToFight(dungeonId))
        {
            return;
        }
        UserData.instance.subMoney(GlobalDef.MoneyType.STAMINA, DungeonItem.GetData(dungeonId).energy);
        UserData.instance.AddClearLevel(-1);
        UserData.instance.SaveClearLevel();
        // The reward panel reads the current level, so it is set as for a fight, without leaving the
        // menu.
        LevelData.SetData(dungeonId, 1);
        UIPVEFinishWin.ShowByClearLevel(dungeonId);
        RefreshClearLevel();
    }

    public void BtnClose()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
