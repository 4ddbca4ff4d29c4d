/*
 * Shows the stored account and offers saving or unlocking it. OnEnable copies the email and
 * password from UserData, shows the guid or a network hint when it is 0, and names itself
 * rulesParent. In the "Menu" scene only LoginSuccess appears; elsewhere Save and UnLock appear.
 * Saving needs both copied strings to be non-empty. Unlocking asks for confirmation, and then
 * OnRealUnlock sets HttpMsgHandler.isUnlockAccount before sending the update.
 */
using UnityEngine;

public class AccountUnlock : MonoBehaviour {

    public UILabel guidLabel;
    public UILabel emailLabel;
    private string localEmail;
    private string localPassword;
    public Transform Save;
    public Transform UnLock;
    public Transform LoginSuccess;


	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        localEmail = UserData.instance.email;

        localPassword = UserData.instance.passWord;

        if (guidLabel && emailLabel)
        {
            string guid = UserData.instance.guid.ToString();
            // A guid of 0 is treated as not fetched, so the label shows a hint instead of "0".
            if (UserData.instance.guid == 0)
            {
                guid = "get failed,please check network!";
            }
                
            guidLabel.text = guid;
            emailLabel.text = localEmail;
        }

        GlobalData.rulesParent = "AccountUnlock";

        if (string.Compare(Application.loadedLevelName, "Menu") == 0)
        {
            SafeGameObject.SetActiveSafe(Save.gameObject, false);
            SafeGameObject.SetActiveSafe(UnLock.gameObject, false);
            SafeGameObject.SetActiveSafe(LoginSuccess.gameObject, true);
        }
        else
        {
            SafeGameObject.SetActiveSafe(Save.gameObject, true);
            SafeGameObject.SetActiveSafe(UnLock.gameObject, true);
            SafeGameObject.SetActiveSafe(LoginSuccess.gameObject, false);
        }
        
    }

    void OnDisable()
    {
    }

    public void OnSubmitUserData()
    {
        // Uses the copies taken at the last OnEnable; the non-short-circuit & evaluates both
        // lengths, and the request goes out only when both are non-zero.
        if (localEmail.Length > 0 & localPassword.Length > 0)
        {
            HttpMsgHandler.updateUserInfo(true);
        }
        else
        {
            UITipManager.instance.ShowNormal("Tip_PleaseLogin", null, null);
        }
    }

    public void OnUnlock()
    {
        UITipManager.instance.ShowAreYouSure(null, "Tip_ACCOUNT_UNLOCK", new UITipManager.DelOnClick(OnRealUnlock), null);
    }

    public void OnRealUnlock()
    {
        // Flag is set before updateUserInfo so that call runs as an unlock request.
        HttpMsgHandler.isUnlockAccount = true;
        HttpMsgHandler.updateUserInfo(true);
    }

    public void OnShowRules()
    {
        GlobalData.showRegisterOrLogin = 3;
        AccountManager.instance.show("AccountRules");
    }


}
