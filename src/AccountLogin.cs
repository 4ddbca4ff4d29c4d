/*
 * Register-or-login panel for an email and password account. OnEnable reads
 * GlobalData.showRegisterOrLogin, which AccountSystem sets to 1 for register or 2 for login, to
 * pick which buttons appear. It then resets the flag and hides the "Account" panel through
 * AccountManager. Register and login both copy the inputs, hash the password with
 * PlayerPrefsX.Md5Sum and store the email and hash in UserData. Registration then calls
 * HttpMsgHandler.checkEmail and login calls HttpMsgHandler.login. OnDisable brings "Account" back
 * once UserData holds an email or a password.
 */
using UnityEngine;

public class AccountLogin : MonoBehaviour
{
    public UIInput inputEmail;
    public UIInput inputPassword;
    private string inputEmailStr;
    private string inputPasswordStr;
    private string encryptPasswdStr;

    public UIButton registerBtn;
    public UIButton loginBtn;
    public UIButton resetPasdBtn;

    public UILabel warningLabel;

    private int curWind;
    private string curPrefabName = "AccountLogin";

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // A value of 1 shows only the register button; 2 shows the login button, warning label and
        // reset-password button; any other value leaves all four as they were.
        curWind = GlobalData.showRegisterOrLogin;

        if (curWind == 1)
        {
            SafeGameObject.SetActiveSafe(loginBtn.gameObject, false);
            SafeGameObject.SetActiveSafe(registerBtn.gameObject, true);

            SafeGameObject.SetActiveSafe(warningLabel.gameObject, false);
            SafeGameObject.SetActiveSafe(resetPasdBtn.gameObject, false);
        }
        else if (curWind == 2)
        {
            SafeGameObject.SetActiveSafe(registerBtn.gameObject, false);
            SafeGameObject.SetActiveSafe(loginBtn.gameObject, true);

            SafeGameObject.SetActiveSafe(warningLabel.gameObject, true);
            SafeGameObject.SetActiveSafe(resetPasdBtn.gameObject, true);
        }

        // Cleared so a later enable that no new request preceded does not act on the old choice.
        GlobalData.showRegisterOrLogin = 0;

        AccountManager.instance.hide("Account");
    }

    void OnDisable()
    {
        // Reopens the Account panel only if an email or password is stored, for example after
        // OnRegister or OnRealseLogin has run.
        if (UserData.instance.email != string.Empty || UserData.instance.passWord != string.Empty)
        {
            AccountManager.instance.show("Account");
        }
    }

    public void OnRegister()
    {
        Debug.Log("OnRegister1");
        if (inputEmail && inputPassword)
        {
            Debug.Log("OnRegister2");
            inputEmailStr	= inputEmail.value;
            Debug.Log("OnRegister3");
            inputPasswordStr = inputPassword.value;
            Debug.Log("OnRegister4");

            // Only this hash is written to UserData; the plain text remains in inputPasswordStr.
            encryptPasswdStr = PlayerPrefsX.Md5Sum(inputPasswordStr);
            Debug.Log("OnRegister5");

        }


        
        Debug.Log("OnRegister6");
        UserData.instance.email = inputEmailStr;
        Debug.Log("OnRegister7");

        UserData.instance.passWord = encryptPasswdStr;
        Debug.Log("OnRegister8");

        // Only the email is passed here; the hash sits in UserData.instance.passWord, set just
        // above.
        HttpMsgHandler.checkEmail(inputEmailStr);
    }

    public void OnLogin()
    {
        if (inputEmail && inputPassword)
        {
            // Same null check is repeated inside OnRealseLogin, so calling that directly is
            // equivalent.
            OnRealseLogin();
        }
    }

    public void OnRealseLogin()
    {
        if (inputEmail && inputPassword)
        {
            inputEmailStr	= inputEmail.value;
            inputPasswordStr = inputPassword.value;
            encryptPasswdStr = PlayerPrefsX.Md5Sum(inputPasswordStr);

            UserData.instance.email = inputEmailStr;
            UserData.instance.passWord = encryptPasswdStr;

            // The login flag is raised before the request is sent, not after a reply.
            GlobalData.isLogin = true;
            HttpMsgHandler.login(inputEmailStr, encryptPasswdStr, true);
        }

    }

    public void resetPassword()
    {
        // Opens the reset page outside the app with whatever URL UserData holds.
        Application.OpenURL(UserData.instance.resetPasswordUrl);
    }

    public void OnCancleLogin()
    {
  
    }
}
