/*
 * Runs a revive countdown. OnEnable picks the arcade or normal panel by level type and starts the
 * timer, and Update counts down in real time and calls BtnClose, which cancels the revive, once
 * the time drops below 0. BtnRevive stops the timer and either revives for diamonds or starts a
 * payment, remembering 2 VIP experience that OnReviveCallBack grants outside arcade mode. Start
 * stores the instance in self so the static CallBack and CallBackRevive can restart or reset the
 * timer.
 */
using UnityEngine;

public class UIBattleRevive : MonoBehaviour {
#region sturct

    private const float timeParam = 10f;
    #endregion

    #region field

	[SerializeField]
	UIReviveBase normalPanel;

	[SerializeField]
	UIReviveBase arcadePanel;

	UIReviveBase curPanel;


    private bool isTimer;

    /// <summary>
    /// Holds the last started instance; the static callbacks do nothing until Start has run.
    /// </summary>
    private static UIBattleRevive self;

	private int vipExp;
    #endregion

    #region 

    public float curTime = timeParam;
    #endregion

    #region methods
	
	private void Start () 
    {
        self = this;
        curTime = timeParam;
    }

	public void Show(int cost)
	{
		if(!gameObject.activeSelf)
			SafeGameObject.SetActiveSafe(gameObject,true);


		if(curPanel)
		{
			curPanel.Show(cost);
		}

	}

	private void OnEnable()
	{
		isTimer = true;

		if(LevelData.levelType == GlobalDef.LevelType.Arcade)
		{
			curPanel = arcadePanel;
			if(normalPanel)
				SafeGameObject.SetActiveSafe(normalPanel.gameObject, false);
		}
		else
		{
			curPanel = normalPanel;
			if(arcadePanel)
				SafeGameObject.SetActiveSafe(arcadePanel.gameObject,false);
		}
		if(curPanel)
			SafeGameObject.SetActiveSafe(curPanel.gameObject,true);

	}

	void Update () 
    {
        if (isTimer)
        {
            curTime -= RealTime.deltaTime;

			if(curPanel)
				curPanel.ShowTime((int)curTime);
            if (curTime < 0)
            {
                BtnClose();
            }
        }
	}

    #region button event

    public void BtnClose() 
    {
        isTimer = false;
		UIBattleManager.instance.CancelRevive();
    }
	
	public void BtnRevive()
	{
		vipExp = 0;
        // Requires the timer to be running, so any tap after the first is ignored until CallBack
        // restarts it.
        if (isTimer)
        {
			isTimer = false;
			int shopKind = ShopManager.instance.GetShopKind();
			if(shopKind == 1)
			{
        		UIBattleManager.instance.ReviveForDiamond();
			}
			else
			{
				string payType = ShopManager.instance.PayTypes[0];
				ShopManager.instance.Pay(string.Empty+GlobalData.PAY_ID_REVIVE,"复活",2f,1,payType,"8","TOOL8","8","8",GlobalData.SHOP_ITEM_CHANNELBILLING_BATTLE_REVIVE,null);
				// Granted later by OnReviveCallBack, which then clears it.
				vipExp = 2;
			}
        }
	}
	
	#endregion


    public static void CallBack()
    {
        if (self)
        {
            self.isTimer = true;
        }
    }

    public static void CallBackRevive()
    {
        if (self)
        {
			//计时器复位
            self.curTime = timeParam;
        }
    }

	public void OnReviveCallBack()
	{
		// 无尽模式不加VIP经验
		if(LevelData.levelType == GlobalDef.LevelType.Arcade)
			return;

		if(vipExp>0)
		{
			UserData.instance.addVipExp(vipExp);
			VipCtrlByUISence.isShow = true;
			vipExp = 0;
		}
	}
    #endregion

	void KMDebug()
	{
		AndroidScript.instance.TestPayCallBackFail();
	}

}
