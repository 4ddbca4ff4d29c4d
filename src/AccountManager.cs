/*
 * Singleton that owns the account UI panels, cloning them from UIPrefabs under Parent and caching
 * each clone by prefab name in dict. show acts as a toggle: activating a panel pushes it on
 * uiStateStack and deactivating it pops the top entry. checkUIState pops the top entry and calls
 * show again with its name. Awake publishes instance, and the panels reach the manager through it.
 * OnEnable rebuilds the stack and switches the manager off when GlobalData.accountSwitch is false,
 * or in "DemoMainScene" when no local account exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AccountManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several managers wake, the last one wins.
    /// </summary>
    public static AccountManager instance;
    public UIPanel Parent;
    public Transform[] UIPrefabs;

    /// <summary>
    /// Accumulates frame time so Update calls checkMainMenuEffect about once per testTime second.
    /// </summary>
    private float tempTestTime = 0f;
    private float testTime = 1f;

    /// <summary>
    /// Keys are prefab names without the "(Clone)" suffix that Instantiate gives the clones.
    /// </summary>
    private Dictionary<string, Transform> dict = new Dictionary<string, Transform>();
    private MainMenuManager menu;
    /// <summary>
    /// Replaced with an empty stack on every enable, so history does not survive a disable and
    /// re-enable.
    /// </summary>
    private Stack<Transform> uiStateStack;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public void AccountSwitch(bool _switch)
    {
        if (transform != null)
        {
            SafeGameObject.SetActiveSafe(this.gameObject, _switch);
        }
    }

    void OnEnable()
    {
        menu = (MainMenuManager) FindObjectOfType(typeof(MainMenuManager));
		// Created before the early exit, so the stack exists even when the manager turns itself
		// off at once.
		uiStateStack = new Stack<Transform>();
		
		if (!GlobalData.accountSwitch)
		{
		    SafeGameObject.SetActiveSafe(this.gameObject, false);
		    return;
		}
		
        string levelName = Application.loadedLevelName;

        // In this scene, having no saved local account also turns the manager off.
        if (string.Compare(levelName, "DemoMainScene") == 0)
        {
            if (!LocalData.instance().existLocalAccount())
            {
                SafeGameObject.SetActiveSafe(this.gameObject, false);
            }
        }
    }

    void OnDisable()
    {
    }

    void Update()
    {
        tempTestTime += Time.deltaTime;

        // Reset to zero drops the overshoot; at 60 fps roughly 60 frames pass between calls.
        if (tempTestTime >= testTime)
        {
            tempTestTime = 0.0f;
            checkMainMenuEffect();

        }
    }

    /// <summary>
    /// Chooses the unlock panel when a local account is saved, otherwise the Account panel, and
    /// toggles it through show.
    /// </summary>
    public void showAccount()
    {
        string prefabName = string.Empty;

        if (LocalData.instance().existLocalAccount())
        {
            prefabName = "AccountUnlock";
        }
        else
        {
            prefabName = "Account";
        }
        Debug.Log("showAccount:" + prefabName);
        show(prefabName);
    }

    public void showUnlock()
    {
        if (LocalData.instance().existLocalAccount())
        {
            string prefabName = string.Empty;
            prefabName = "AccountUnlock";
            show(prefabName);
        }
    }

    public void clearUIStackState()
    {
        uiStateStack.Clear();
    }

    public void checkMainMenuEffect()
    {
    }

    public void initPrefabs()
    {
        // Clones every non-null prefab not yet cached under Parent at zero local position and unit
        // scale and leaves it inactive; when two prefabs share a name, only the first is cloned.
        for (int i = 0; i < UIPrefabs.Length; i++)
        {
            if (UIPrefabs[i] == null)
            {
                continue;
            }

            if (dict.ContainsKey(UIPrefabs[i].name))
            {
                continue;
            }

            Debug.Log(UIPrefabs[i].name);
            Transform clone = Instantiate(UIPrefabs[i], Vector3.zero, Quaternion.identity) as Transform;
            clone.parent = this.Parent.transform;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            dict.Add(UIPrefabs[i].name, clone);

            SafeGameObject.SetActiveSafe(clone.gameObject, false);
        }
    }

    /// <summary>
    /// Toggles a panel by name. An active panel is deactivated and the stack top popped, whether or
    /// not the top is that panel; an inactive one is activated and pushed. Passing record false
    /// leaves the stack untouched, and the same panel is returned in both cases.
    /// </summary>
    public Transform show(string prefabName, bool @record = true)
    {
        if (dict.ContainsKey(prefabName))
        {
 
            // "FightNum" is returned as is, with no change to its active state or the stack.
            if (string.Compare(prefabName, "FightNum") == 0)
            {
                return dict[prefabName];
            }

            if (dict[prefabName].gameObject.activeSelf)
            {
                SafeGameObject.SetActiveSafe(dict[prefabName].gameObject, false);
                if (@record)
                {
                    popSelf();      
                }
                
                return dict[prefabName];
            }
            else
            {
                SafeGameObject.SetActiveSafe(dict[prefabName].gameObject, true);

                if (@record)
                {
                    uiStateStack.Push(dict[prefabName]);
                }
                
                return dict[prefabName];
            }
        }
        else
        {
            // Not cached yet: the first prefab with an exactly equal name is cloned, shown active,
            // cached and pushed.
            for (int i = 0; i < UIPrefabs.Length; i++)
            {
                if (UIPrefabs[i] != null)
                {
                    if (string.Compare(prefabName, UIPrefabs[i].name) == 0)
                    {

                        Transform clone = Instantiate(UIPrefabs[i], Vector3.zero, Quaternion.identity) as Transform;
                        clone.parent = this.Parent.transform;
                        clone.transform.localPosition = Vector3.zero;
                        clone.transform.localScale = Vector3.one;

                        SafeGameObject.SetActiveSafe(clone.gameObject, true);

                        dict.Add(UIPrefabs[i].name, clone);

                        if (@record)
                        {
                            uiStateStack.Push(clone);
                        }
                        
                        return clone;
                    }
                }
            }
        }

        // Reached only when the name matches neither a cached panel nor any prefab; callers get
        // null.
        Debuger.LogError("have not this Window: " + prefabName);

        return null;
    }

    public void checkUIState()
    {
        if (uiStateStack.Count <= 0)
        {
            return;
        }

        // Example: with the stack holding Account then AccountRules, this pops AccountRules. It
        // then calls show("AccountRules"), which hides it and pops Account if that panel is
        // active, or shows it and pushes it again if inactive.
        Transform before = uiStateStack.Pop();

        if (before != null)
        {
            string before_name = before.name;
            // Clone names carry "(Clone)", while dict and prefab lookups use the bare prefab name.
            before_name = before_name.Replace("(Clone)", string.Empty);

            AccountManager.instance.show(before_name);
        }
    }

    public void popSelf()
    {
        if (uiStateStack.Count > 0)
        {
            uiStateStack.Pop();
        }
    }

    /// <summary>
    /// Unlike show, this never changes the stack and ignores unknown names.
    /// </summary>
    public void hide(string prefabName)
    {
        if (dict.ContainsKey(prefabName))
        {
 
            SafeGameObject.SetActiveSafe(dict[prefabName].gameObject, false);
        }
    }

    public bool isActive(string prefabName)
    {
        if (dict.ContainsKey(prefabName))
        {
            return dict[prefabName].gameObject.activeSelf;
        }

        return false;
    }

    public void hideAll()
    {
        for (int i = 0; i < dict.Count; i++)
        {
            SafeGameObject.SetActiveSafe(dict.ElementAt(i).Value.gameObject, false);
        }
    }

    public bool isAllHide()
    {
        // Returns true for an empty cache as well, since the loop never runs.
        for (int i = 0; i < dict.Count; i++)
        {
            if (dict.ElementAt(i).Value.gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    public Transform getPanel(string prefabName)
    {
        if (dict.ContainsKey(prefabName))
        {
     
            return dict[prefabName];
        }

        return null;
    }

    public void closePanel(string prefabName)
    {

        // Same effect as hide; the Unity bool test fails for a missing or destroyed transform.
        Transform panelParent = getPanel(prefabName);

        if (panelParent)
        {
            SafeGameObject.SetActiveSafe(panelParent.gameObject, false);

        }
    }

    public void debug()
    {
        for (int i = 0; i < UIPrefabs.Length; i++)
        {
            Debuger.Log("name " + UIPrefabs[i].name);
        }
    }

    void OnApplicationPause(bool pocus)
    {
        Debuger.Log("OnApplicationPause " + pocus);
    }

    void OnApplicationFocus(bool focus)
    {
        Debuger.Log("OnApplicationFocus: " + focus);
    }

    void OnApplicationQuit()
    {
        // UIAchievementManager.OnDisable reads this flag to skip its menu and camera restore
        // during shutdown.
        GlobalData.bAppQuit = true;
        Debuger.Log("OnApplicationQuit: ");
    }
}
