/*
 * Entry panel of the account flow: enabling it names "Account" as rulesParent for AccountRules,
 * and its buttons set GlobalData.showRegisterOrLogin to 1, 2 or 3 before opening AccountLogin or
 * AccountRules through AccountManager.
 */
using UnityEngine;

public class AccountSystem : MonoBehaviour
{
    private string curPrefabName = "Account";
    
	// Use this for initialization
	void Start () {

        
	}

    void OnEnable()
    {
        GlobalData.rulesParent = "Account";
    }

    void OnDisable()
    {

    }

    public void OnShowReigster()
    {
        GlobalData.showRegisterOrLogin = 1;
        AccountManager.instance.show("AccountLogin");
    }

    public void OnShowLogin()
    {
        GlobalData.showRegisterOrLogin = 2;
        AccountManager.instance.show("AccountLogin");
    }

    public void OnShowRules()
    {
        GlobalData.showRegisterOrLogin = 3;
        AccountManager.instance.show("AccountRules");
    }

    public void ClosePanel()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, false);
    }
}
