/*
 * Drives a button that exists only while GlobalData.bEnableNetwork is set. While enabled and
 * networked, it requests diamond-card info at once and then every 300 s. Each frame it consumes
 * DiamondCardManager's bBtnDirty flag to show or hide the newObj marker.
 */
using UnityEngine;

public class UIDiamondCardButton : MonoBehaviour
{
    [SerializeField]
    private GameObject newObj;

    // Use this for initialization
    void Start()
    {
        // Deactivating here triggers OnDisable, which cancels any pending request timer.
        gameObject.SetActive(GlobalData.bEnableNetwork);
    }

    void OnEnable()
    {
        if (GlobalData.bEnableNetwork)
        {
            InvokeRepeating("UpdateCardState", 0.0f, 300.0f);
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateCardState");
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before HasNew is read, so each time it is set causes one refresh.
        if (DiamondCardManager.instance.bBtnDirty)
        {
            DiamondCardManager.instance.bBtnDirty = false;
            bool bHas = DiamondCardManager.instance.HasNew();
            if (newObj)
            {
                SafeGameObject.SetActiveSafe(newObj, bHas);
            }
        }
    }

    private void UpdateCardState()
    {
        HttpMsgHandler.SendGetDiamondCardInfoReq();
    }

    /// <summary>
    /// When networked, it sends an info request and sets bOpenUI on DiamondCardManager. When
    /// offline, it opens the diamond card window directly.
    /// </summary>
    public void OnClick()
    {
        if (GlobalData.bEnableNetwork)
        {
            HttpMsgHandler.SendGetDiamondCardInfoReq();
            DiamondCardManager.instance.bOpenUI = true;
        }
        else
        {
            FuncWindowControl.Show(GlobalDef.UIState.UI_DIAMOND_CARD);
        }
    }
}
