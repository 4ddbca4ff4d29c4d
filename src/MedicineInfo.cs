/*
 * Detail popup for one medicine slot: onClick_1 to onClick_4 set the slot index and item template,
 * then refresh positions and fills the popup. Slots 0 to 2 are stat medicines counted in
 * UserData.haveMedicineNum and usedMedicineNum, and slot 3 is the experience medicine. Using one
 * updates UserData, has HeroSysUIManager redraw the properties, animate the fight-power change and
 * recount medicines, then saves local data.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MedicineInfo : MonoBehaviour {

    public UILabel Name;
    public UILabel Describe;

    public UIButton UseBtn;

    /// <summary>
    /// 0 to 2 select a stat medicine and 3 or more the experience medicine; set by the onClick
    /// methods before refresh.
    /// </summary>
    int curSelectIdx;
    int curItemTemplateID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns early when curSelectIdx is -1. hideSubWindow also hides this popup, so it has to run
    /// before SetActive(true); the popup then moves 100 units per slot from x 140, e.g. slot 2 sits
    /// at 240.
    /// </summary>
    public void refresh(int idx, int templateID) {
        if (curSelectIdx == -1)
            return;
        HeroSysUIManager.instance.hideSubWindow();
        this.gameObject.SetActive(true);
        Name.text = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), templateID, "name");
        Describe.text = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), templateID, "description");
        Vector3 pos = this.transform.localPosition;
        pos.x = 140.0f + (idx * 100);
        this.transform.localPosition = pos;

        // The use button is enabled only while the selected item is in stock.
        if (curSelectIdx >= 3)
            UseBtn.isEnabled = UserData.instance.GetExpMedicineCount(curItemTemplateID) > 0;
        else
            UseBtn.isEnabled = UserData.instance.haveMedicineNum[curSelectIdx] > 0;
    }

    void OnDisable() {
    }

    /// <summary>
    /// Consumes one stat medicine; nothing happens with none held, and at the add cap the popup
    /// closes without consuming anything.
    /// </summary>
    public void onUse() {
        if (curSelectIdx >= 3) {
            onUseExp();
            return;
        }
        if (UserData.instance.haveMedicineNum[curSelectIdx] <= 0)
            return;
        int maxNum = UserData.instance.getMaxNumByIdx(curSelectIdx);
        int addUseNum = UserData.instance.getAddProNum(curSelectIdx);
        if (addUseNum >= maxNum) {
            HeroSysUIManager.instance.hideSubWindow();
            return;
        }
        UserData.instance.haveMedicineNum[curSelectIdx]--;
        UserData.instance.usedMedicineNum[curSelectIdx]++;
        // usedMedicineNum is clamped to maxNum.
        if (UserData.instance.usedMedicineNum[curSelectIdx] > maxNum)
            UserData.instance.usedMedicineNum[curSelectIdx] = maxNum;

        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        // Fight power before and after refreshProperty feeds the increase animation, since
        // refreshProperty recalculates the hero.
        int oldFightNum = hero.calcFight();
        HeroSysUIManager.instance.refreshProperty();
        int newFightNum = hero.calcFight();
        HeroSysUIManager.instance.PlayFightNumEffect(oldFightNum, newFightNum);

        HeroSysUIManager.instance.refreshMedicineNum();

        LocalData.instance().SaveBaseData();

        UseBtn.isEnabled = UserData.instance.haveMedicineNum[curSelectIdx] > 0;
    }

    /// <summary>
    /// Grants 1000 plus 10% of expByNextLv, at most 10000; e.g. 50000 gives 6000, and 120000 gives
    /// 13000, capped to 10000.
    /// </summary>
    void onUseExp() {
        if (UserData.instance.GetExpMedicineCount(curItemTemplateID) <= 0)
            return;
        UserData.instance.UseExpMedicine(curItemTemplateID, 1);
        UserData.instance.SaveExpMedicineData();

        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        int oldFightNum = hero.calcFight();

        int addExp = 1000 + (int)(hero.expByNextLv * 0.1f);
        if (addExp > 10000)
            addExp = 10000;
        // The same amount goes both to the bar animation and to hero.AddExp.
        HeroSysUIManager.instance.addExp(addExp);
        hero.AddExp(addExp);

        HeroSysUIManager.instance.refreshProperty();
        int newFightNum = hero.calcFight();
        HeroSysUIManager.instance.PlayFightNumEffect(oldFightNum, newFightNum);

        HeroSysUIManager.instance.refreshMedicineNum();

        LocalData.instance().SaveBaseData();

        UseBtn.isEnabled = UserData.instance.GetExpMedicineCount(curItemTemplateID) > 0;
    }

    /// <summary>
    /// Moves every held unit to used in one step and then clamps, e.g. 5 held and 8 used with a cap
    /// of 10 leaves 10 used and 0 held. Slot 3 still uses a single experience medicine.
    /// </summary>
    public void onAllUse() {
        if (curSelectIdx >= 3) {
            onUseExp();
            return;
        }
        if (UserData.instance.haveMedicineNum[curSelectIdx] <= 0)
            return;
        int maxNum = UserData.instance.getMaxNumByIdx(curSelectIdx);
        int addUseNum = UserData.instance.getAddProNum(curSelectIdx);
        if (addUseNum >= maxNum) {
            HeroSysUIManager.instance.hideSubWindow();
            return;
        }
        UserData.instance.usedMedicineNum[curSelectIdx] += UserData.instance.haveMedicineNum[curSelectIdx];
        UserData.instance.haveMedicineNum[curSelectIdx] = 0;

        if (UserData.instance.usedMedicineNum[curSelectIdx] > maxNum)
            UserData.instance.usedMedicineNum[curSelectIdx] = maxNum;

        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        int oldFightNum = hero.calcFight();
        HeroSysUIManager.instance.refreshProperty();
        int newFightNum = hero.calcFight();
        HeroSysUIManager.instance.PlayFightNumEffect(oldFightNum, newFightNum);

        HeroSysUIManager.instance.refreshMedicineNum();

        LocalData.instance().SaveBaseData();

        UseBtn.isEnabled = UserData.instance.haveMedicineNum[curSelectIdx] > 0;
    }

    public void onClick_1() {
        curSelectIdx = 0;
        curItemTemplateID = GlobalData.FUNCTION_MEDICINE_ID[curSelectIdx];
        refresh(curSelectIdx, curItemTemplateID);
    }

    public void onClick_2() {
        curSelectIdx = 1;
        curItemTemplateID = GlobalData.FUNCTION_MEDICINE_ID[curSelectIdx];
        refresh(curSelectIdx, curItemTemplateID);
    }

    public void onClick_3() {
        curSelectIdx = 2;
        curItemTemplateID = GlobalData.FUNCTION_MEDICINE_ID[curSelectIdx];
        refresh(curSelectIdx, curItemTemplateID);
    }

    public void onClick_4()
    {
        curSelectIdx = 3;
        curItemTemplateID = GlobalData.FUNCTION_EXP_MEDICINE_ID[0];
        refresh(curSelectIdx, curItemTemplateID);
    }
}
