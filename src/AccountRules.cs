/*
 * Lets the rules panel stand in for its caller: on enable it saves GlobalData.rulesParent and
 * hides that panel, and on disable it clears the name and shows the saved panel again.
 */
using UnityEngine;

public class AccountRules : MonoBehaviour
{
    private string showParent;

	// Use this for initialization
	void Start () {
        
	}

    void OnEnable()
    {
        if (GlobalData.rulesParent.Length > 0)
        {
            showParent = GlobalData.rulesParent;
            AccountManager.instance.hide(GlobalData.rulesParent);
        }
    }

    void OnDisable()
    {
        if (GlobalData.rulesParent.Length > 0)
        {
            GlobalData.rulesParent = string.Empty;
            AccountManager.instance.show(showParent);
        }

    }
}
