/*
 * Shows VIP level and experience as a sprite pair plus a progress bar, and animates gains. The
 * animation treats progress as one float, level plus fraction. ExpIncrease sets a target from
 * current user data, and Update advances currentValue toward it each frame through IncreaseStep.
 * At the target, UpdateUI redraws from user data and VipDataManager shows the purchase success.
 * PlayMoveEffect runs a tween from a given transform to this bar, skipping straight to UpdateUI at
 * the top level.
 */
using UnityEngine;

public class UIShopVipBar : MonoBehaviour
{
	public UIProgressBar VipExpBar;
	public UISprite VipLevel;
	public UISprite VipTitle;
	public UILabel VipLabel;
	public GameObject EffectObj;
	public TweenTransform ActionMove;
	public GameObject ActionShine;

	/// <summary>
	/// Level last drawn by UpdateUI or reached by the animation; level 8 is treated as the cap.
	/// </summary>
	private int _currentLevel = 0;

	public Transform MoveFrom { get; set; }

	void Start()
	{

	}

	void Update()
	{
		if ( startIncrease )
			IncreaseStep();

	}
	private float startValue = 0;
	private float endValue = 0;
	/// <summary>
	/// Animated level plus fraction, e.g. 3.4 is level 3 with the bar 40% full.
	/// </summary>
	private float currentValue = 0;
	private bool startIncrease = false;
	/// <summary>
	/// Per-frame increment, so one whole level takes 50 frames.
	/// </summary>
	private float step = 0.02f;
	void OnEnable()
	{
		int nVipLevel = (int)(MonoInstancePool.getInstance<UserData>().vipLevel);
		int nVipExp = (int)(MonoInstancePool.getInstance<UserData>().vipExp);
		// At level 8 there is no next-level exp row, so currentValue keeps its previous value.
		if ( nVipLevel < 8 )
		{
			// Exp needed for the next level; e.g. 300 of 600 at level 2 gives currentValue 2.5.
			int vipLevelExp = VipDataManager.staticData.getInt( nVipLevel + 1, "exp" );
			float rate = (float)nVipExp / (float)vipLevelExp;
			currentValue = nVipLevel + rate;
		}
	}

	void OnDisable()
	{
		SafeGameObject.SetActiveSafe( ActionMove.gameObject, false );
		SafeGameObject.SetActiveSafe( ActionShine, false );

		if ( VipDataManager.instance != null )
		{
			VipDataManager.instance.showBuyVipSuccess();
		}
	}

	public void UpdateUI()
	{
		float value = 0;
		int nVipLevel = (int)(MonoInstancePool.getInstance<UserData>().vipLevel);
		int nVipExp = (int)(MonoInstancePool.getInstance<UserData>().vipExp);
		int newLevel = 0;
		// Level 8 shows a full bar.
		if ( nVipLevel == 8 )
		{
			value = 1f;
		}
		else
		{
			newLevel = nVipLevel + 1;
			int vipLevelExp = VipDataManager.staticData.getInt( newLevel, "exp" );
			value = (float)nVipExp / (float)vipLevelExp;
		}
		VipExpBar.value = value;

		VipLevel.spriteName = GlobalFunc.GetVipNumSpriteName( nVipLevel );
		VipTitle.spriteName = GlobalFunc.GetVipNameSpriteName( nVipLevel );
		// The title sprite is hidden when GlobalData.bOverseas is set.
		SafeGameObject.SetActiveSafe( VipTitle.gameObject, !GlobalData.bOverseas );

		_currentLevel = nVipLevel;
	}

	public void PlayEffect()
	{
		PlayMoveEffect( MoveFrom );
	}

	public void PlayMoveEffect( Transform from )
	{
		// At the cap there is nothing to animate, so the bar just refreshes.
		if ( _currentLevel == 8 )
		{
			UpdateUI();
			return;
		}
		Debug.Log( "Play Move Effect" );
		ActionMove.from = from;
		ActionMove.to = transform;
		ActionMove.duration = 0.5f;
		ActionMove.ResetToBeginning();

		SafeGameObject.SetActiveSafe( ActionMove.gameObject, true );
		ActionMove.PlayForward();
	}

	public void ExpIncrease()
	{
		SafeGameObject.SetActiveSafe( ActionShine, true );
		SafeGameObject.SetActiveSafe( ActionMove.gameObject, false );
		float value = 0;
		int nVipLevel = (int)(MonoInstancePool.getInstance<UserData>().vipLevel);
		int nVipExp = (int)(MonoInstancePool.getInstance<UserData>().vipExp);
		int newLevel = 0;
		if ( nVipLevel == 8 )
		{
			value = 1f;
		}
		else
		{
			newLevel = nVipLevel + 1;
			int vipLevelExp = VipDataManager.staticData.getInt( newLevel, "exp" );
			value = (float)nVipExp / (float)vipLevelExp;
		}
		startValue = _currentLevel + VipExpBar.value;
		// Target is new level plus fraction; Update then steps currentValue toward it.
		endValue = (float)nVipLevel + value;
		startIncrease = true;


	}

	public void IncreaseStep()
	{
		currentValue += step;
		// On reaching or passing the target, the final value is drawn, _currentLevel takes its
		// integer part and UpdateUI redraws from user data.
		if ( currentValue >= endValue )
		{
			startIncrease = false;

			UpdateIncrease( endValue );
			_currentLevel = (int)endValue;
			UpdateUI();

			VipDataManager.instance.showBuyVipSuccess();
		}
		else
		{
			UpdateIncrease( currentValue );
		}
	}

	private void UpdateIncrease( float curValue )
	{
		// Splits e.g. 3.75 into level 3 and a 75% full bar; values of 8 or more clamp to a full
		// level 8 bar.
		int nVipLevel = (int)(curValue);
		float value = curValue - (int)curValue;
		if ( nVipLevel >= 8 )
		{
			nVipLevel = 8;
			value = 1;
		}

		VipExpBar.value = value;

		VipLevel.spriteName = GlobalFunc.GetVipNumSpriteName( nVipLevel );
		VipTitle.spriteName = GlobalFunc.GetVipNameSpriteName( nVipLevel );
	}
}
