/*
 * Shows the purchase success panel under a given parent. An existing panel child is reused;
 * otherwise the prefab is loaded from Resources and instantiated there. Both overloads pass their
 * entries and the optional callback to UIBuySuccess.UpdateUI and apply the showGiftTips flag. The
 * flag is then cleared, so it only affects one showing.
 */
using UnityEngine;

public class UIShowSuccessWindow : MonoBehaviour
{
	/// <summary>
	/// Resolved through MonoInstancePool each time it is read.
	/// </summary>
	public static UIShowSuccessWindow instance
	{
		get
		{
			return MonoInstancePool.getInstance<UIShowSuccessWindow>();
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Set before calling Show to include gift tips; reset once a panel is shown, but not when the
	/// prefab fails to load.
	/// </summary>
	public bool showGiftTips = false;

	/// <summary>
	/// Callback handed to UIBuySuccess.UpdateUI along with the entries.
	/// </summary>
	public delegate void TriggerOnPanelDisable();


	public void Show( GameObject parent, int[] arr, TriggerOnPanelDisable del = null )
	{
		// The name matches what Instantiate gives the loaded prefab, so a panel made by an earlier
		// call is reused instead of duplicated.
		Transform tran = parent.transform.FindChild( "SuccessPanelNew(Clone)" );
		if ( tran != null )
		{
			tran.gameObject.GetComponent<UIBuySuccess>().ShowGiftTips( showGiftTips );
			tran.gameObject.GetComponent<UIBuySuccess>().UpdateUI( arr, del );
			SafeGameObject.SetActiveSafe( tran.gameObject, true );
		}
		else
		{
			// If the prefab cannot be loaded, nothing is shown and showGiftTips stays set.
			GameObject uiPrefab = Resources.Load( "Prefab/UI/Shop/SuccessPanelNew" ) as GameObject;
			if ( uiPrefab == null )
			{
				return;
			}

			GameObject newPrefab = (GameObject)Object.Instantiate( uiPrefab, Vector3.zero, Quaternion.identity );
			Transform prefab_transform = newPrefab.transform;
			// After parenting, zero local position and unit scale place the panel at the parent's
			// origin at its prefab size.
			prefab_transform.parent = parent.transform;
			prefab_transform.localPosition = Vector3.zero;
			prefab_transform.localScale = Vector3.one;
			newPrefab.GetComponent<UIBuySuccess>().UpdateUI( arr, del );
			newPrefab.GetComponent<UIBuySuccess>().ShowGiftTips( showGiftTips );
			showGiftTips = false;
			SafeGameObject.SetActiveSafe( newPrefab, true );
		}

		showGiftTips = false;
	}

	/// <summary>
	/// Same flow as the int[] overload, for SuccessItem entries.
	/// </summary>
	public void Show( GameObject parent, SuccessItem[] arr, TriggerOnPanelDisable del = null )
	{
		Debug.Log( "show success " );
		Transform tran = parent.transform.FindChild( "SuccessPanelNew(Clone)" );
		if ( tran != null )
		{
			tran.gameObject.GetComponent<UIBuySuccess>().UpdateUI( arr, del );
			tran.gameObject.GetComponent<UIBuySuccess>().ShowGiftTips( showGiftTips );
			SafeGameObject.SetActiveSafe( tran.gameObject, true );
		}
		else
		{
			GameObject uiPrefab = Resources.Load( "Prefab/UI/Shop/SuccessPanelNew" ) as GameObject;
			if ( uiPrefab == null )
			{
				Debug.Log( "prefab is null" );
				return;
			}

			GameObject newPrefab = (GameObject)Object.Instantiate( uiPrefab, Vector3.zero, Quaternion.identity );
			Transform prefab_transform = newPrefab.transform;
			prefab_transform.parent = parent.transform;
			prefab_transform.localPosition = Vector3.zero;
			prefab_transform.localScale = Vector3.one;
			newPrefab.GetComponent<UIBuySuccess>().UpdateUI( arr, del );
			newPrefab.GetComponent<UIBuySuccess>().ShowGiftTips( showGiftTips );
			SafeGameObject.SetActiveSafe( newPrefab, true );
		}

		showGiftTips = false;
	}

}
