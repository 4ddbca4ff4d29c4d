/*
 * Tracks a rage meter that hits raise and idle time drains, and pushes each change to UI
 * listeners. AddCombo and Attenuation change the ObscuredInt rage value. RefreshEvent then clamps
 * it to maxRage, counts the first time the cap is reached, and calls the registered DelRefresh
 * handlers. The combo figures read the same rage value and the same cap. Update drains rage in
 * growing steps the longer no hit arrives, Reset zeroes the state, and the instance property finds
 * or creates the single component in the scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[AddComponentMenu("Hero-battle/ComboCtrl")]
public class ComboCtrl : MonoBehaviour
{
	/// <summary>
	/// Seconds the idle timer restarts from; Update only starts draining once it falls below 20, so
	/// the first 5 seconds after a hit cost nothing.
	/// </summary>
	const float maxTime = 25f;
    EquipmentItem mItem;
    public delegate void DelRefresh(int cur, int max);
    /// <summary>
    /// 连击刷新的事件， 用于刷新UI的
    /// 可以不登记该事件的时候需要进行的操作
    /// </summary>
    DelRefresh eventRefreshCombo;
    /// <summary>
    /// 怒气刷新的事件， 用于刷新UI的
    /// 可以不登记该事件的时候需要进行的操作
    /// </summary>
    DelRefresh eventRefreshRage;
    /// <summary>
    /// 当前怒气
    /// </summary>
    ObscuredInt curRage = 0;
    /// <summary>
    /// Counts how many times rage has reached the cap; Reset clears isRaging but leaves this count
    /// as it is.
    /// </summary>
    public int rageCount
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前连击
    /// 当前连击不可能超过最大连击的
    /// 不会有连击数出现量子叠加的情况 ->-_-
    /// </summary>
    /// <value>The current combo.</value>
    public int curCombo
    {
        // Reads the rage value, so combo and rage report the same number, and maxCombo likewise
        // returns maxRage.
        get
        {
            return curRage;
        }
        set
        {
        }
    }

    /// <summary>
    /// 最大连击
    /// </summary>
    int maxCombo
    {
        get { return maxRage; }
    }
    private static ComboCtrl mInstance;

    /// <summary>
    /// Resolves the weapon lazily, preferring the live player's hero data over the main hero, and
    /// keeps the first non-null result in mItem for all later calls.
    /// </summary>
    private EquipmentItem item
    {
        get
        {
            if (mItem == null)
            {
                HeroData hero = HeroManager.instance.getMainHero();
                if (Game.myPlayer != null)
                    hero = Game.myPlayer.heroData;
                if (hero != null && hero.equipmentList != null)
                    mItem = hero.equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON);
            }
            return mItem;
        }
    }
    /// <summary>
    /// 最大怒气
    /// </summary>
    int maxRage
    {
        get
        {
            // Fallback cap when no weapon is found; the guide check runs first and overrides any
            // weapon-based value.
            int result = 40;
            if (MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule == 1)
            {
                return 1000;
            }
            if (item != null)
            {
                switch (item.weaponType)
                {
                    case GlobalDef.EquipNeedRoleType.E_KNIFE:
                        result = (int)StaticGlobal_parameter.Instance().GetParam(850057);
                        break;
                    case GlobalDef.EquipNeedRoleType.E_TWOKNIFE:
                        result = (int)StaticGlobal_parameter.Instance().GetParam(850058);
                        break;
                    default:
                        result = (int)StaticGlobal_parameter.Instance().GetParam(850059);
                        break;
                }
            }
            return result;
        }
    }
    /// <summary>
    /// 衰减
    /// 就是没有连击， 怒气还在减少
    /// 1/50 maxRage
    /// </summary>
    private int attenuation01
    {
        get
        {
            // For example, maxRage 40 gives 40 * 0.1 / 5 = 0.8, which floors to 0 and is raised to
            // the minimum of 1; maxRage 1000 gives 20.
            return Mathf.Max(1, Mathf.FloorToInt((maxRage * 0.1f) / 5f));
        }
    }
    /// <summary>
    /// 衰减
    /// 就是没有连击， 怒气还在减少
    /// 1/50 * 2 maxRage
    /// </summary>
    private int attenuation02
    {
        get
        {
            return attenuation01 * 2;
        }
    }
    /// <summary>
    /// 衰减
    /// 就是没有连击， 怒气还在减少
    /// </summary>
    private int attenuation03
    {
        get
        {
            return attenuation01 * 3;
        }
    }
    /// <summary>
    /// 衰减
    /// 就是没有连击， 怒气还在减少
    /// </summary>
    private int attenuation04
    {
        get
        {
            return attenuation01 * 4;
        }
    }

    /// 计时器减少
    float curTime = 3f;
    /// <summary>
    /// 时间系数
    /// 每秒计算减少多少怒气
    /// </summary>
    float timeParam = 1f;
    /// <summary>
    /// 外部控制连击是否生效
    /// </summary>
    /// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
    public bool isEnable = true;

    /// <summary>
    /// Set the first time rage hits the cap, so rageCount rises once per fill; only Reset clears
    /// it.
    /// </summary>
    bool isRaging;


    // 静态单例模式获取类的实例
    public static ComboCtrl instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ComboCtrl)) as ComboCtrl;
                if (mInstance == null)
                {
                    GameObject go = new GameObject("ComboCtrl");
                    mInstance = go.AddComponent<ComboCtrl>();
                }
                // Arms the idle timer at full length when the instance is first resolved.
                mInstance.curTime = maxTime;
            }
            return mInstance;
        }
    }

    void Start()
    {

    }

    #region 增减连击 void AddCombo()

    /// <summary>
    /// 增加连击
    /// 或者是 其他的玩法
    /// 增加怒气
    /// 增加怒气
    /// 增加怒气
    /// 就是说， 在打击的时候， 增加 怒气， 怒气的量看怎么算了
    /// </summary>
    /// <param name="hit">连击</param>
    public void AddCombo(int hit = 1)
    {
        if (!isEnable)
            return;
        curCombo += hit;
        curRage += hit;
        // 重置时间
        curTime = maxTime;
        // Restarting the one-second accumulator makes the next drain wait a full second after
        // curTime drops below 20.
        timeParam = 0f;
		RefreshEvent ();
    }
    /// <summary>
    /// 在已有的数值上进行衰减
    /// </summary>
    /// <param name="hit">衰减</param>
    public void Attenuation(int hit)
    {
        if (!isEnable)
            return;
        curCombo += hit;
        curRage += hit;
        // Callers pass a negative amount to drain; results are floored at zero here and capped at
        // maxRage by RefreshEvent.
        if (curCombo <= 0)
        {
            curCombo = 0;
        }
        if (curRage <= 0)
        {
            curRage = 0;
        }
		RefreshEvent ();
    }

    void RefreshEvent()
    {
        // Clamps before the cap test, so an overshoot such as 38 + 5 with a cap of 40 becomes 40
        // and still counts as reaching full rage.
        if (curCombo > maxCombo)
        {
            curCombo = maxCombo;
        }
        if (curRage > maxRage)
        {
            curRage = maxRage;
        }

        if (!isRaging && curRage == maxRage)
        {
            isRaging = true;
            rageCount++;
        }

        if (eventRefreshCombo != null)
        {
            eventRefreshCombo(curCombo, maxCombo);
        }
        if (eventRefreshRage != null)
        {
            eventRefreshRage(curRage, maxRage);
        }
    }
    #endregion

    /// <summary>
    /// 清除所有数据
    /// </summary>
    public void Reset()
    {
        curRage = 0;
        // A zero timer fails Update's curTime > 0 check, so no drain happens until AddCombo rearms
        // the timer.
        curTime = 0;
        timeParam = 0f;

        if (eventRefreshRage != null)
        {
            eventRefreshRage(curRage, maxRage);
        }
        ResetCombo();
        isRaging = false;
    }

    /// <summary>
    /// 登记连击的刷新事件
    /// </summary>
    /// <param name="method">Method.</param>
    public void LoginEventRefreshCombo(DelRefresh method)
    {
        // Calls the new handler at once so a newly registered UI shows the current values; a null
        // method throws here.
        eventRefreshCombo += method;
        // 第一次调用
        method(curCombo, maxCombo);
    }
    /// <summary>
    /// 登记怒气的刷新事件
    /// </summary>
    /// <param name="method">Method.</param>
    public void LoginEventRefreshRage(DelRefresh method)
    {
        eventRefreshRage += method;
        // 第一次调用
        method(curRage, maxRage);
    }

    // Update is called once per frame
    void Update()
    {
        // 这里 控制没有击打的时候怒气减少
        if (curRage < maxRage && curTime > 0f && curRage > 0)
        {
            // Drain only runs while rage is above zero and below the cap with time left, so a full
            // meter stays full until Reset or an outside Attenuation call.
            curTime -= Time.deltaTime;
            if (curTime < 20f)
            {
                timeParam += Time.deltaTime;
                if (timeParam > 1f)
                {
                    timeParam = 0f;
                    // Drain grows with idle time: while curTime is between 20 and 15, each second
                    // removes attenuation01, then double, triple and four times that amount in the
                    // later five-second bands; once the timer passes zero, the combo is reset
                    // instead.
                    if (curTime > 15f)
                    {
                        // 减少怒气
                        Attenuation(-attenuation01);
                    }
                    else if (curTime > 10f)
                    {
                        // 减少怒气
                        Attenuation(-attenuation02);
                    }
                    else if (curTime > 5f)
                    {
                        // 减少怒气
                        Attenuation(-attenuation03);
                    }
                    else if (curTime > 0f)
                    {
                        // 减少怒气
                        Attenuation(-attenuation04);
                    }
                    else
                    {
                        // 重置连击
                        ResetCombo();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 重置连击数
    /// </summary>
    void ResetCombo()
    {
        curCombo = 0;
        if (eventRefreshCombo != null)
        {
            eventRefreshCombo(curCombo, maxCombo);
        }
    }

    void KMDebug()
    {
        AddCombo(999);
    }
}
