/*
 * Shows and refreshes a level-up panel under a given parent object. Show does nothing unless the
 * guide data's closeGuide flag is set. It then reuses an existing child named
 * "LevelUpPanel(Clone)", or loads the panel prefab from Resources and instantiates it under the
 * parent. In both cases UILevelUp.UpdateUI runs before the panel is activated. UpdateUI refreshes
 * the panel only when that child exists and is active.
 */
using System;

using UnityEngine;


public class ShowLevelUpWindow : MonoBehaviour
{

    #region property

    public static ShowLevelUpWindow instance
    {
        get { return MonoInstancePool.getInstance<ShowLevelUpWindow>(true); }
    }

    #endregion
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void Show(GameObject parent)
    {
        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide)
        {
            return;
        }

        // Unity names an instantiated copy "<prefab name>(Clone)", so a panel created by the else
        // branch is found here on later calls.
        Transform levelup = parent.transform.FindChild("LevelUpPanel(Clone)");

        if (levelup != null)
        {
            levelup.gameObject.GetComponent<UILevelUp>().UpdateUI();
            SafeGameObject.SetActiveSafe(levelup.gameObject, true);
        }
        else
        {
            GameObject levelUp = Resources.Load("Prefab/UI/LevelUp/LevelUpPanel") as GameObject;
            if (levelUp == null)
            {
                // A missing prefab ends the call without showing anything.
                return;
            }
            GameObject obj = UnityEngine.Object.Instantiate(levelUp, Vector3.zero, Quaternion.identity) as GameObject;
            Transform trans = obj.transform;
            // The parent is set before localPosition and localScale, so both values are relative
            // to the parent.
            trans.parent = parent.transform;
            trans.localPosition = new Vector3(0, 0, -1000);
            trans.localScale = Vector3.one;
            obj.GetComponent<UILevelUp>().UpdateUI();
            SafeGameObject.SetActiveSafe(obj, true);
        }

    }

    public void UpdateUI(GameObject parent)
    {

        Transform levelup = parent.transform.FindChild("LevelUpPanel(Clone)");
        // A hidden panel is left unchanged; Show refreshes it again when it is reopened.
        if (levelup != null && levelup.gameObject.activeSelf)
        {
            levelup.gameObject.GetComponent<UILevelUp>().UpdateUI();
        }
    }
}
