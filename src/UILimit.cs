/*
 * Toggles a description popup shared among limit icons. A click moves the popup under the clicked
 * icon at a fixed offset and shows this icon's desc, and a second click on the same icon hides it.
 * Disabling any icon hides the popup.
 */
using UnityEngine;

public class UILimit : MonoBehaviour {
    
    public UILabel LimitDesc;

    public GameObject DescWindow;

	public GameObject FitIcon;

    public string desc = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void OnClick()
    {
        if (DescWindow.activeSelf && DescWindow.transform.parent == transform)
        {
            SafeGameObject.SetActiveSafe(DescWindow, false);
        }
        else
        {
            DescWindow.transform.parent = transform;
			DescWindow.transform.localPosition = new Vector3(-44, 46, 0);
            SafeGameObject.SetActiveSafe(DescWindow,true);

            LimitDesc.text = desc;
        }
    }

    public void CloseDesc()
    {
        // Only the icon that currently holds the popup closes it.
        if (DescWindow.transform.parent == transform)
        {
            SafeGameObject.SetActiveSafe(DescWindow, false);
        }
    }

    void OnDisable()
    {
        SafeGameObject.SetActiveSafe(DescWindow, false);
    }

	public void SetFit(bool bFit)
	{
		SafeGameObject.SetActiveSafe (FitIcon, bFit);
	}
}
