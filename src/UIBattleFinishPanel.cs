/*
 * Abstract end-of-battle reward panel. Subclasses implement ShowPanel and call ShowGift, which
 * clears the gift grid and then runs the reward steps in a fixed order: experience, currency,
 * materials, potions, equipment and lieutenants. Each step credits the reward to the player's data
 * and adds slots to grdGift, each slot with a press tooltip. After the slots are built,
 * AddTweenToItem staggers their entry animations and the bags and statistics are saved. While
 * enabled, the panel also plays a sound that drives a background-music volume lerp, and Update
 * marks the level flow as finished by the UI once finishedTime seconds have passed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class UIBattleFinishPanel : MonoBehaviour {

    protected static LevelDataManager giftManager{get{return LevelDataManager.instance;}}

    [SerializeField] protected UIGrid grdGift;

    [SerializeField] private UIGrid grdMoney;
    [SerializeField] protected GameObject goGold;
    [SerializeField] private UILabel labGold;
    [SerializeField] protected GameObject goDiamond;
    [SerializeField] private UILabel labDiamond;
    [SerializeField] private AudioClip audioEffect;

    [SerializeField] private bool isCheckFinished = true;
    [SerializeField] private float finishedTime = 2;
    /// <summary>
    /// Unscaled seconds counted since the panel started updating; it stops growing once past
    /// finishedTime.
    /// </summary>
    private float timeParam = 0;

    [SerializeField] private bool isPlayEXPAfterEff;

    public UIFinishedCharacter myHero = null;
    public UIFinishedCharacter myGeneral = null;

    /// <summary>
    /// Delay of the first item's tween; AddTweenToItem adds 0.08 per item and never resets it.
    /// </summary>
    protected float startDelay = 0.95f;
    protected float twnTime = 0.24f;

    //整个游戏的游戏背景音乐音量
    private float bgmVolome = 1.0f;

    /// <summary>
    /// Overwritten by ShowPlayerExp and then by ShowGeneralExp, so after ShowGift it holds the
    /// general's amount.
    /// </summary>
    protected int addExp = 0;
    private int extraExp = 0;
    public abstract void ShowPanel();

    /// <summary>
    /// With the default of 2 s, isFinishByUI is set on the frame the counter reaches 2; once the
    /// counter is past 2, Update returns early.
    /// </summary>
    void Update () 
    {
        if (isCheckFinished)
        {
            if (timeParam > finishedTime)
                return;

            timeParam += RealTime.deltaTime;

            if (timeParam >= finishedTime)
            {
                LevelFlowCtrl.instance.isFinishByUI = true;
            }
        }
    }

    void OnEnable()
    {
        // PlayAudio runs before bgmVolome is refreshed, so the lerp starts from the value held at
        // that point: 1 on the first enable, and the previously read volume after that.
        PlayAudio();

        bgmVolome = UserData.instance.backGroundVolome;
    }

    void PlayAudio()
    {
        if (audioEffect)
        {
            NGUITools.PlaySound(audioEffect, UserData.instance.soundVolome);

            // Each lerped value goes to LerpBGMVolume, and BGMEffectFinished runs at the end.
            FloatLerp.instance.AddElement(new FloatLerp.Element(bgmVolome, 0, 2), LerpBGMVolume, BGMEffectFinished);
        }
    }

    void LerpBGMVolume(float volome, Color colParam)
    {
        // Does nothing without a main camera or a BackGroundSoundManager below it.
        if (Camera.main)
        {
            BackGroundSoundManager backGround = Camera.main.GetComponentInChildren<BackGroundSoundManager>();

            if (backGround != null)
            {
                backGround.setVolume(volome);
            }
        }
    }
    //动画结束时设音量
    void BGMEffectFinished()
    {
        // Writes the volume read in OnEnable back to the user data and PlayerPrefs.
        UserData.instance.backGroundVolome = bgmVolome;

        PlayerPrefsX.SetFloat(UserDataDef.UserProName[(int)UserDataDef.UserPro.BACKGROUND_VOLOME], bgmVolome);
    }

    /// <summary>
    /// First-pass reward. Slots are made only for positive amounts and only when a grid is given,
    /// but both currencies are credited regardless of the grid.
    /// </summary>
    static void CreateMoneyItem(UIGrid grid)
    {
        int gold = (int)giftManager.firstGold;

        int diamond = (int)giftManager.firstDiamond;

        if (grid)
        {
            if (gold > 0)
            {
                CommonSlot goldItem = KMTools.AddChild<CommonSlot>(grid.gameObject, GetPrefab.moneySlot);

                goldItem.SetToMoney(GlobalDef.MoneyType.MONEY_GOLD, gold);
                goldItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(LevelData.levelType == GlobalDef.LevelType.Plunder ? TextDataManager.GetText("BATTLE_UI_PLUNDER_AWARD_GOLD") : TextDataManager.GetText("BATTLE_UI_FIRST_PASS_DUNGEON_AWARD_GOLD"));
            }
            if (diamond > 0)
            {
                CommonSlot diamondItem = KMTools.AddChild<CommonSlot>(grid.gameObject, GetPrefab.moneySlot);

                diamondItem.SetToMoney(GlobalDef.MoneyType.MONEY_DIAMOND, diamond);
                diamondItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(LevelData.levelType == GlobalDef.LevelType.Plunder ? TextDataManager.GetText("BATTLE_UI_PLUNDER_AWARD_GEM") : TextDataManager.GetText("BATTLE_UI_FIRST_PASS_DUNGEON_AWARD_DIAMOND"));
            }
        }

        UDStatistics.DataKey getKey = UDStatistics.DataKey.GoldByLevel;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            getKey = UDStatistics.DataKey.GoldByEndless;
        }

        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, gold, getKey);
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, diamond, UDStatistics.DataKey.GemByOther);
    }

    /// <summary>
    /// One equipment slot per item, with the item name as its tooltip; a null grid or list does
    /// nothing.
    /// </summary>
    static void CreateEquipItem(UIGrid grid, List<EquipmentItem> items)
    {
        if (grid && items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                EqptSlot equipItem = KMTools.AddChild<EqptSlot>(grid.gameObject, GetPrefab.equipSlot);

                equipItem.Refresh(items[i]);
                equipItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(items[i].name);
            }

            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// When activityDouble is above 1, haveNum is multiplied again here. Example: ShowEquipStone
    /// passes a raw 3 doubled to 6; here old is 6, the slot shows 12, and SetNumByActivity gets (3,
    /// 2).
    /// </summary>
    static void CreateEquipMatItem(UIGrid grid, List<EquipMatItem> items, int activityDouble)
    {
        if (grid && items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                MTLSlot matItem = KMTools.AddChild<MTLSlot>(grid.gameObject, GetPrefab.MTLSlot);

                //墨色行动，模拟掉落
                int old = (int)items[i].haveNum;
                if (activityDouble > 1)
                {
                    items[i].haveNum *= activityDouble;
                }
                matItem.Refresh(items[i]);
                matItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(items[i].name);
                if (activityDouble > 1)
                {
                    matItem.SetNumByActivity(old / activityDouble, activityDouble);
                }
            }

            grid.repositionNow = true;
        }
    }

    static void CreatePotionItem(UIGrid grid, List<PotionItem> items)
    {
        if (grid && items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                PotionSlot potionItem = KMTools.AddChild<PotionSlot>(grid.gameObject, GetPrefab.potionSlot);

                potionItem.Refresh(items[i]);
                potionItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(items[i].Name);
            }

            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Marks the item open before the slot renders it, then repositions the grid at once.
    /// </summary>
    static void CreateLieutItem(UIGrid grid, HeroItem item)
    {
        if (grid)
        {
            UILieutSlot lieutItem = KMTools.AddChild<UILieutSlot>(grid.gameObject, GetPrefab.lieutSlot);

            item.isOpen = true;

            lieutItem.Refresh(item);
            lieutItem.gameObject.AddComponent<UIBattleItemOnPress>().Init(item.name);

            grid.Reposition();
        }
    }

    /// <summary>
    /// Credit slot showing num as text; it does not credit the currency, which ShowCreditPoint
    /// does.
    /// </summary>
    static void CreateCreditPoint(UIGrid grid, int num)
    {
        if (grid)
        {
            CommonSlot creditSlot = KMTools.AddChild<CommonSlot>(grid.gameObject, GetPrefab.creditSlot);

            creditSlot.SetNum(num.ToString());
            creditSlot.gameObject.AddComponent<UIBattleItemOnPress>().Init(TextDataManager.GetText("UI_TEXT_ITEM_NAME_CREDIT_POINT"));
        }
    }

    /// <summary>
    /// Step order matters: the grid is cleared first, all slots are created before AddTweenToItem
    /// collects them, and the bags are saved after every step has added its items. ShowCreditPoint
    /// is not part of this sequence; subclasses call it themselves.
    /// </summary>
    protected virtual void ShowGift(int extraExp, int extraGold)
    {
        if (grdGift)
        {
            KMTools.DestroyChildren(grdGift.transform);
        }

        this.extraExp = extraExp;

        ShowPlayerExp(extraExp);
        ShowGeneralExp(extraExp);
        ShowMoney(extraGold);
        ShowMoneyWithGrid();
        ShowEquipStone();
        ShowPosition();
        ShowEquip();
        ShowLieut();

        AddTweenToItem();

        BagManager.instance.saveData();

        //埋点数据
        if (LevelData.levelType != GlobalDef.LevelType.Endless)//无限战斗不统计
        {
            SetUserDataStatistics();
        }

        UDStatistics.instance.SaveData();
    }

    /// <summary>
    /// Example: base exp 100, extra 20 and an endless double of 2 give 240. With state 136 at
    /// percent 0.1 and num 5, the result is (int)(240*1.1 + 5) = 269. Only the player's amount gets
    /// this bonus.
    /// </summary>
    private void ShowPlayerExp(int extra)
    {
        int doubleBase = 1;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            doubleBase = ActivityDataManager.getInstance().checkEndlessDoubleActivity();
        }

        addExp = (int)giftManager.exp;
        addExp += extra;
        addExp *= doubleBase;

        //荷叶主公经验加成
        if (ObjectManager.myPlayer)
        {
			bool isHasBuff = ObjectManager.myPlayer.m_data.HasBuffState(136);
			if(isHasBuff)
			{
				BufferParams one = ObjectManager.myPlayer.m_data.getStateParam(136);
				addExp = (int)(addExp*(1f + one.percent) + (int)one.num);
			}
        }

        if (myHero)
        {
            myHero.Init(ObjectManager.myPlayer, HeroManager.instance.getMainHero(), addExp);
        }
        else
        {
            Debug.LogError(" my player add exp is error");
        }
        HeroManager.instance.saveMainHero();
    }

    /// <summary>
    /// Same base, extra and endless multiplier as ShowPlayerExp, but with no state bonus; the
    /// general hero is saved even when myGeneral is missing.
    /// </summary>
    private void ShowGeneralExp(int extra)
    {
        int doubleBase = 1;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            doubleBase = ActivityDataManager.getInstance().checkEndlessDoubleActivity();
        }

        addExp = (int)giftManager.exp;
        addExp += extra;
        addExp *= doubleBase;

        if (myGeneral)
        {
            myGeneral.Init(ObjectManager.myGeneral, HeroManager.instance.getGeneralHero(), addExp);
        }
        else
        {
            Debug.LogError(" my general add exp is error");
        }
        HeroManager.instance.saveGeneralHero();
    }

    /// <summary>
    /// Example: gold 50, extra 10 and double 2 give 120. The extra is not applied to diamonds; they
    /// are doubled, and the value returned by CheckDialyDiamondDrop replaces the amount that is
    /// recorded, credited, reported and shown.
    /// </summary>
    private void ShowMoney(int extra)
    {
        int doubleBase = 1;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            doubleBase = ActivityDataManager.getInstance().checkEndlessDoubleActivity();
        }

        int tempGold = (int)giftManager.gold;
        int tempDiamond = (int)giftManager.diamond;

        tempGold += extra;
        tempGold *= doubleBase;
        tempDiamond *= doubleBase;

        UDStatistics.DataKey getKey = UDStatistics.DataKey.GoldByLevel;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            getKey = UDStatistics.DataKey.GoldByEndless;
        }
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, tempGold, getKey);

        tempDiamond = UserData.instance.CheckDialyDiamondDrop(tempDiamond);
        UserData.instance.AddDialyDiamondDrop(tempDiamond);
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, tempDiamond, UDStatistics.DataKey.GemByOther);

        if (tempGold > 0)
        {
            AndroidScript.instance.onReward(tempGold.ToString(), GlobalDef.RewordType.STAGE_DROP, "1");
            Debug.Log("onReward: 关卡掉落!!!!");
        }
        if (tempDiamond > 0)
        {
            AndroidScript.instance.onReward(tempDiamond.ToString(), GlobalDef.RewordType.STAR_REWORD, "2");
            Debug.Log("onReward: 关卡掉落!!!!");
        }

        if (labGold)
        {
            labGold.text = tempGold.ToString();
        }

        if (labDiamond)
        {
            labDiamond.text = tempDiamond.ToString();
        }

        if (grdMoney)
        {
            // Hides a currency row whose amount is 0; the labels are still updated.
            if (goGold)
                goGold.SetActiveSafe(tempGold != 0);

            if (goDiamond)
                goDiamond.SetActiveSafe(tempDiamond != 0);

            grdMoney.Reposition();
        }
    }

    private void ShowMoneyWithGrid()
    {
        CreateMoneyItem(grdGift);
    }

    /// <summary>
    /// Each equipment id with count n yields n fresh items built from LocalEquipData(id, 0, 0, 0),
    /// each added to the bag. A count of 0 or less is logged and skipped. The equipment storage is
    /// saved even when no equipment dropped.
    /// </summary>
    private void ShowEquip()
    {
        EquipmentBag bag = BagManager.instance.getEquipmentBag();

        if (giftManager.m_equipment != null && giftManager.m_equipment.Count > 0)
        {
            Dictionary<int, ObscuredInt> equipData = giftManager.m_equipment;

            List<int> keys = new List<int>(equipData.Keys);

            List<EquipmentItem> eqptList = new List<EquipmentItem>();

            for (int i = 0; i < keys.Count; i++)
            {
                var key = keys[i];

                if (equipData[key] > 0)
                {
                    for (int j = 0; j < equipData[key]; j++)
                    {
                        EquipmentItem tempItem = new EquipmentItem(new LocalEquipData(key, 0, 0, 0));

                        eqptList.Add(tempItem);

                        bag.AddItem(tempItem);
                    }
                }
                else
                {
                    Debug.LogError(" -------equipment num is null-----" + key);
                }
            }

            if (eqptList.Count > 0)
                CreateEquipItem(grdGift, eqptList);
        }

        BagManager.instance.saveByType((int)GlobalDef.StorageType.TYPE_EQUIPMENT);
    }

    //装备石头
    private void ShowEquipStone()
    {
        int doubleBase = 1;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            doubleBase = ActivityDataManager.getInstance().checkEndlessDoubleActivity();
        }

        BagStruct bag = BagManager.instance.getMaterialBag();

        Dictionary<int, ObscuredInt> data = giftManager.m_meterial;

        List<EquipMatItem> matList = new List<EquipMatItem>();

        // The material bag gets the doubled count, and CreateEquipMatItem multiplies the slot's
        // count again; the material storage is saved afterwards.
        for (int i = 0; i < data.Count; i++)
        {
            EquipMatItem matItem = new EquipMatItem(data.ElementAt(i).Key, data.ElementAt(i).Value);

            matItem.haveNum *= doubleBase;

            matList.Add(matItem);

            bag.addItem(matItem, UDStatistics.DataKey.ItemByLevel);
        }

        CreateEquipMatItem(grdGift, matList, doubleBase);

        BagManager.instance.saveByType((int)GlobalDef.StorageType.TYPE_MATERIAL);
    }

    private void ShowPosition()
    {
        int doubleBase = 1;
        if (LevelData.levelType == GlobalDef.LevelType.Endless)
        {
            doubleBase = ActivityDataManager.getInstance().checkEndlessDoubleActivity();
        }

        BagStruct bag = BagManager.instance.getPotionBag();

        Dictionary<int, ObscuredInt> medicine = giftManager.m_medicine;

        List<PotionItem> potionList = new List<PotionItem>();

        for (int i = 0; i < medicine.Count; i++)
        {
            int itemId = medicine.ElementAt(i).Key;
            int itemNum = medicine.ElementAt(i).Value;

            PotionItem potionItem = new PotionItem(itemId,itemNum);
            // The bag and the slot get the doubled count, as for the other rewards, while the daily
            // tracking gets the raw itemNum.
            potionItem.haveNum *= doubleBase;
            bag.addItem(potionItem, UDStatistics.DataKey.ItemByLevel);

            potionList.Add(potionItem);

            //磨墨的行动

            for (int j = 0; j < 3; j++)
            {
                if (itemId == GlobalData.FUNCTION_MEDICINE_ID[j])
                {
                    UserData.instance.AddDialyMedicineDrop(j, itemNum);
                    break;
                }
            }
        }

        // Potions are not saved here; ShowGift's BagManager.saveData runs after this step.
        CreatePotionItem(grdGift, potionList);

    }

    /// <summary>
    /// For each lieutenant id with count n, DrawOneGeneral runs n times and n slots are created.
    /// The general data is saved once at the end.
    /// </summary>
    private void ShowLieut()
    {
        Dictionary<int, ObscuredInt> lieutDatas = giftManager.m_general;
        //连抽逻辑不同，会有问题
        int time = 0;
        for (int i = 0; i < lieutDatas.Count; i++)
        {
            for (int j = 0; j < lieutDatas.ElementAt(i).Value; j++)
            {
                HeroManager.instance.DrawOneGeneral(lieutDatas.ElementAt(i).Key);

                HeroItem item = new HeroItem(lieutDatas.ElementAt(i).Key);
                CreateLieutItem(grdGift, item);
            }
            time += lieutDatas.ElementAt(i).Value;
        }

        HeroManager.instance.saveGeneralHero();
    }

    /// <summary>
    /// Shows the slot and credits arena currency, then saves base data.
    /// </summary>
    protected void ShowCreditPoint(int num)
    {
        CreateCreditPoint(grdGift,num);

        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_AREAN, num, UDStatistics.DataKey.PVPMoneyByFight);
        LocalData.instance().SaveBaseData();
    }

    /// <summary>
    /// 给每个奖励物品添加居中进屏幕并显示的动画
    /// </summary>
    protected virtual void AddTweenToItem()
    {
        // Children are copied to a list first, so the tween components are added to a fixed set of
        // items.
        List<Transform> items = new List<Transform>();

        foreach (Transform item in grdGift.transform)
        {
            items.Add(item);
        }

        for (int i = 0; i < items.Count; i++)
        {
            // Each slot's first child must carry a UISprite; its alpha is set to 0 so it stays
            // hidden until its tween starts.
            Transform tittle = items[i].GetChild(0);

            //位移 向上
            TweenPosition tweenPos = tittle.gameObject.AddComponent<TweenPosition>();

            tweenPos.delay = startDelay;
            tweenPos.duration = twnTime;

            Vector3 posPars = tittle.localPosition;
            // Moves in from 50 units below the current position. Delays run 0.95, 1.03, 1.11 and
            // so on, one step per item.
            posPars.y -= 50;

            tweenPos.from = posPars;

            //通透效果
            //以下为透明变化的效果- （背景透明[ 装备是图集时候出现，全部已经替换单张小图了]）
            TweenAlpha tweenAlpha = tittle.gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.delay = startDelay;
            tweenAlpha.duration = twnTime;
            tweenAlpha.from = 0.01f;
            UISprite sprite = tittle.GetComponent<UISprite>();
            Color change = sprite.color;
            change.a = 0;
            sprite.color = change;
            startDelay += 0.08f;
        }
    }
    //-------新增触发奖励栏后执行经验表现效果-------------
    public void ShowPlayerExpAfterEff()
    {
        // Only when isPlayEXPAfterEff is set and the character widget exists.
        if (isPlayEXPAfterEff)
        {
            if (myHero)
            {
                myHero.EffectUpdateEXP();
            }
        }
    }

    public void ShowGeneralExpAfterEff()
    {
        if (isPlayEXPAfterEff)
        {
            if (myGeneral)
            {
                myGeneral.EffectUpdateEXP();
            }
        }
    }

    protected void SetUserDataStatistics()
    {
        // Adds this battle's enemy and boss kills to the global statistics; ShowGift skips this in
        // endless mode.
        UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.EnemyKills, (int)EnemyCtrl.instance.enemyKills);
        UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.BossKills, (int)EnemyCtrl.instance.bossKills);
    }
}
