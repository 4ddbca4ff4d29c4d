/*
 * Drives the single-draw lottery button. It shows a coin cost read from a global parameter and
 * switches between a free state, with the free object and a spawned effect, and a paid state with
 * a countdown to the next free draw. Start and OnEnable read the last free time, the required wait
 * and the free flag from UserData. In the paid state with free draws remaining, UpdateUnFreeState
 * schedules RefreshTime every second, and RefreshTime either formats the remaining time or
 * switches back to the free state once the wait has passed. Update re-reads the timing whenever
 * UserData raises its refresh flag.
 */
using UnityEngine;

public class UIGeneralLotteryOne : MonoBehaviour
{
    public GameObject button;
    public GameObject coin;
    public UILabel cost;
    public UILabel time;
    public EventDelegate.Callback onClick;
    public GameObject free;
    public GameObject freeCount;
    public UILabel freeCountNum;
    [SerializeField]
    private UILabel dailyCount = null;
    [SerializeField]
    private UILabel tips = null;

    private GameObject freeEffect = null;
    /// <summary>
    /// Timestamp of the last free draw. RefreshTime subtracts it from GlobalFunc.getNowTimestamp(),
    /// and the countdown math treats that difference as seconds.
    /// </summary>
    private long lastFreeTime = 0;
    /// <summary>
    /// Wait required between free draws, in the same unit as the timestamp difference.
    /// </summary>
    private int needFreeTime = 0;
    /// <summary>
    /// True while the button is in the free state. OnDisable uses it to decide whether the
    /// RefreshTime timer may be running.
    /// </summary>
    private bool bFree = false;

    void Start()
    {
        int iCost = StaticGlobal_parameter.Instance().getInt(850004, "parameter");
        cost.text = iCost.ToString();

        UserData data = MonoInstancePool.getInstance<UserData>();
        lastFreeTime = data.lotteryOneFreeTime;
        needFreeTime = data.GetLotteryNeedFreeTime();
        bFree = data.CheckGeneralLotteryCanFree();
    }

    void Update()
    {
        // UserData raises this flag when free-draw timing changes. The values are re-read and the
        // paid state is entered, so RefreshTime's first tick can switch back to free if free draws
        // remain and the wait has already passed. Clearing the flag afterwards makes this run once
        // per change.
        if (UserData.instance.bNeedUpdateGeneralLotteryFree)
        {
            lastFreeTime = UserData.instance.lotteryOneFreeTime;
            needFreeTime = UserData.instance.GetLotteryNeedFreeTime();
            UpdateUnFreeState();
            UserData.instance.bNeedUpdateGeneralLotteryFree = false;
        }
    }

    /// <summary>
    /// Runs on every activation, unlike Start, so the state shown reflects UserData as it is now.
    /// </summary>
    void OnEnable()
    {
        UserData data = MonoInstancePool.getInstance<UserData>();
        needFreeTime = data.GetLotteryNeedFreeTime();
        lastFreeTime = data.lotteryOneFreeTime;
        bFree = data.CheckGeneralLotteryCanFree();

        if (freeCountNum != null)
        {
            int usedFreeCount = data.lotteryUsedFreeCount;
            int freeCount = data.GetLotteryFreeCount();
            // Shows remaining/total free draws. For example, 3 used of 5 gives "2/5".
            freeCountNum.text = string.Format("{0}/{1}", freeCount - usedFreeCount, freeCount);
        }

        if (bFree)
        {
            UpdateFreeState(true);
        }
        else
        {
            UpdateUnFreeState();
        }
        // 更新本日购买次数
        UpdateUI();
    }

    void OnDisable()
    {
        // Only the paid state schedules RefreshTime. UpdateFreeState cancels it itself.
        if (!bFree)
        {
            CancelInvoke("RefreshTime");
        }

        if (freeEffect != null)
        {
            SafeGameObject.SetActiveSafe(freeEffect, false);
        }
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }

        // After a free draw the button falls back to the paid state. Turning the button inactive
        // and then active again runs its disable and enable handlers.
        if (bFree)
        {
            UpdateUnFreeState();
            SafeGameObject.SetActiveSafe(button, false);
            SafeGameObject.SetActiveSafe(button, true);
        }

        // These values are read after the callback has run, so they reflect whatever it changed in
        // UserData.
        UserData data = UserData.instance;
        needFreeTime = data.GetLotteryNeedFreeTime();
        lastFreeTime = data.lotteryOneFreeTime;
    }

	/// <summary>
	/// Public entry so other UI can route a click into the same handling as OnClick.
	/// </summary>
	public void OnClickBtn()
	{
		OnClick();
	}

    /// <summary>
    /// Runs once per second through the InvokeRepeating in UpdateUnFreeState.
    /// </summary>
    void RefreshTime()
    {
        UserData data = UserData.instance;
        
        // With no free draws left, the remaining-count object is shown instead of the countdown.
        // The repeating invoke is not cancelled here.
        if (!data.CheckGeneralLotteryFreeCount())
        {
            if (free != null)
            {
                SafeGameObject.SetActiveSafe(free, false);
            }
            if (freeCount != null)
            {
                SafeGameObject.SetActiveSafe(freeCount, true);
                if (freeCountNum != null)
                {
                    int usedFreeCount = data.lotteryUsedFreeCount;
                    int freeCount = data.GetLotteryFreeCount();
                    freeCountNum.text = string.Format("{0}/{1}", freeCount - usedFreeCount, freeCount);
                }
            }
            SafeGameObject.SetActiveSafe(time.gameObject, false);
            return;
        }

        long now = GlobalFunc.getNowTimestamp();
        long tmp = now - lastFreeTime;
		
        // The wait has elapsed, so the button switches to free and shows the effect immediately
        // rather than with the delay.
        if (tmp >= needFreeTime)
        {
            UpdateFreeState(false);
        }
        else
        {
            // Example: with s = 3725, h = 1, m = (3725 - 3600) / 60 = 2 and ss = 5, so the label
            // shows "01:02:05".
            long s = needFreeTime - tmp;
            long h = s / 3600;
            long m = (s - h * 3600) / 60;
            long ss = s % 60;

            time.text = string.Format("{0:D2}:{1:D2}:{2:D2} ", h, m, ss);
        }
    }
    /// <summary>
    /// Shows the effect 0.2 seconds later instead of in this frame.
    /// </summary>
    void ShowFreeEffectDelay()
    {
        Invoke("ShowFreeEffect", 0.2f);
    }
    void ShowFreeEffect()
    {
        // Spawned only once and kept in freeEffect. Later calls just move and reactivate it.
        if (freeEffect == null)
        {
            Transform trans = PrefabManager.Instance().Spawn("ef_UI_wangsheng_chixulilzweirao");
            freeEffect = trans.gameObject;
        }

        // Positioned at the free object each time, so it follows wherever that object is now.
        freeEffect.transform.position = free.transform.position;
        SafeGameObject.SetActiveSafe(freeEffect, true);
    }
    /// <summary>
    /// bDelay is true from OnEnable, which uses the delayed effect, and false from RefreshTime,
    /// which shows it at once.
    /// </summary>
    void UpdateFreeState(bool bDelay)
    {
        bFree = true;

        // Stops the countdown so it cannot run while the button is free.
        CancelInvoke("RefreshTime");

        UserData data = UserData.instance;
        // Marks the free state dirty on UserData for other code that reads this flag.
        data.bIsGeneralLotteryFreeStateDirty = true;

        SafeGameObject.SetActiveSafe(coin, false);
        SafeGameObject.SetActiveSafe(free, true);
        SafeGameObject.SetActiveSafe(time.gameObject, false);
		SafeGameObject.SetActiveSafe(freeCount, true);
        if (freeCountNum != null)
        {
            int usedFreeCount = data.lotteryUsedFreeCount;
            int freeCount = data.GetLotteryFreeCount();
            freeCountNum.text = string.Format("{0}/{1}", freeCount - usedFreeCount, freeCount);
        }
        if (bDelay)
        {
            ShowFreeEffectDelay();
        }
        else
        {
            ShowFreeEffect();
        }
    }
    /// <summary>
    /// Paid state: the coin is shown, and the free object and its effect are hidden. The countdown
    /// runs only while CheckGeneralLotteryFreeCount allows more free draws; otherwise the
    /// remaining-count object is shown.
    /// </summary>
    void UpdateUnFreeState()
    {
        bFree = false;
        if (freeEffect != null)
        {
            SafeGameObject.SetActiveSafe(freeEffect, false);
        }
        SafeGameObject.SetActiveSafe(coin, true);
        SafeGameObject.SetActiveSafe(free, false);
        
        UserData data = UserData.instance;
        if (data.CheckGeneralLotteryFreeCount())
        {
            SafeGameObject.SetActiveSafe(time.gameObject, true);
            SafeGameObject.SetActiveSafe(freeCount, false);
            InvokeRepeating("RefreshTime", 0.0f, 1.0f);
        }
        else
        {
            SafeGameObject.SetActiveSafe(time.gameObject, false);
            SafeGameObject.SetActiveSafe(freeCount, true);
            if (freeCountNum != null)
            {
                int usedFreeCount = data.lotteryUsedFreeCount;
                int freeCount = data.GetLotteryFreeCount();
                freeCountNum.text = string.Format("{0}/{1}", freeCount - usedFreeCount, freeCount);
            }
        }
    }

    /// <summary>
    /// The tip text depends on GlobalData.lotteryCtrl; the daily limit label is refreshed after it.
    /// </summary>
    public void UpdateUI()
    {
        if (tips)
        {
            string s = GlobalData.lotteryCtrl ? "UI_TEXT_LOTTERY_TIP_ONE_1" : "UI_TEXT_LOTTERY_TIP_ONE_2";
            tips.text = TextDataManager.GetText(s);
        }
        UpdateBuyCount();
    }

    void UpdateBuyCount()
    {
        if (dailyCount)
        {
            // When GlobalData.bOverseas is set, the daily limit label is hidden and nothing is
            // formatted.
            if (GlobalData.bOverseas)
            {
                SafeGameObject.SetActiveSafe(dailyCount.gameObject, false);
                return;
            }

            SafeGameObject.SetActiveSafe(dailyCount.gameObject, true);
            string format = TextDataManager.GetText("UI_TEXT_DAILY_BUY_LIMIT");
            int limit = StaticGlobal_parameter.Instance().getInt(850135, "parameter");
            // Remaining equals the limit minus today's normal draws. For example, a limit of 10
            // with 4 used gives 6, and both numbers go into placeholders {0} and {1} of the
            // localized format.
            int leftTimes = limit - UserData.instance.lotteryNormalDailyCount;
            dailyCount.text = string.Format(format, leftTimes, limit);
        }
    }
}
