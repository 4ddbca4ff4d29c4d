/*
 * Drives an account screen. When enabled it shows the user's guid, clears GlobalData.rulesParent
 * and refreshes the download button. The button is rechecked every frame in Update, so it reacts
 * when the download count changes while the screen is open. The upload and download handlers hand
 * off to HttpMsgHandler, and the rules handler opens the rules panel.
 */
using UnityEngine;

public class AccountData : MonoBehaviour
{
    [SerializeField]
    private UILabel guidLabel;

    [SerializeField]
    private GameObject rulesPanel;

    [SerializeField]
    private UIButton downloadBtn;
    
    void Start()
    {

    }

    void Update()
    {
        UpdateDownloadButton();
    }

    void OnEnable()
    {
        if (guidLabel)
        {
            guidLabel.text = UserData.instance.guid.ToString();
        }
        GlobalData.rulesParent = string.Empty;
        UpdateDownloadButton();
    }

    void OnDisable()
    {

    }

    public void OnUpLoadUserData()
    {
        HttpMsgHandler.CheckUserInfoUpload();
    }

    public void OnDownLoadUserData()
    {
        HttpMsgHandler.CheckUserInfoDownload();
    }

    public void OnShowRules()
    {
        if (rulesPanel)
        {
            SafeGameObject.SetActiveSafe(rulesPanel, true);
        }
    }

    private void UpdateDownloadButton()
    {
        if (downloadBtn)
        {
            // The button is enabled only while the count is below 1, so after one download (count
            // 1) it stays disabled.
            bool active = UserData.dailyDownloadUserDataCount < 1;
            downloadBtn.isEnabled = active;
        }
    }

    private void KMDebug()
    {
        MonoInstancePool.ResetAllInstance();
        SceneCtrl.ToMenu();
    }
}
