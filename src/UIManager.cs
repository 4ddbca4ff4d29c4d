using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main-city window manager. Windows are prefabs loaded by name from WINDOW_PATH, created lazily
/// under Parent, toggled active and recorded on a back stack.
/// </summary>
public class UIManager : MonoBehaviour
{
    public const string WINDOW_PATH = "Prefab/UI/Window/";

    public static UIManager instance;
    public UIPanel Parent;
    public Camera renderTextureCamera;
    public GameObject skillBg;

    private Dictionary<string, Transform> dict = new Dictionary<string, Transform>();
    private Stack<Transform> uiStateStack = new Stack<Transform>();
    // 被窗口隐藏的主城相机，恢复时用
    private static Camera hiddenMainCamera;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Shows the window, or hides it when it is already showing (like AccountManager.show).
    /// FightNum is only returned once created, its FightChange shows itself.
    /// </summary>
    public Transform show(string prefabName, bool @record = true)
    {
        Transform wnd;
        if (dict.TryGetValue(prefabName, out wnd) && wnd != null)
        {
            // After creation FightNum is always returned as it is. It is never toggled or pushed.
            if (string.Compare(prefabName, "FightNum") == 0)
            {
                return wnd;
            }

            // Asking to show an open window closes it. It leaves the stack only when it is on top.
            if (wnd.gameObject.activeSelf)
            {
                SafeGameObject.SetActiveSafe(wnd.gameObject, false);
                if (@record)
                {
                    popSelf(wnd);
                }
                return wnd;
            }

            // A window shown again is pushed again, even if an older entry for it is still lower
            // in the stack.
            SafeGameObject.SetActiveSafe(wnd.gameObject, true);
            if (@record)
            {
                uiStateStack.Push(wnd);
            }
            return wnd;
        }

        GameObject prefab = Resources.Load(WINDOW_PATH + prefabName) as GameObject;
        if (prefab == null)
        {
            Debuger.LogError("have not this Window: " + prefabName);
            return null;
        }

        GameObject clone = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        clone.name = prefabName;
        wnd = clone.transform;
        // Falls back to the manager's own transform when no Parent is set.
        wnd.parent = Parent != null ? Parent.transform : transform;
        wnd.localPosition = Vector3.zero;
        wnd.localScale = Vector3.one;
        // Cached by name. If the cached window has been destroyed, it reads as null and the next
        // show creates it again.
        dict[prefabName] = wnd;

        SafeGameObject.SetActiveSafe(clone, true);
        if (@record && string.Compare(prefabName, "FightNum") != 0)
        {
            uiStateStack.Push(wnd);
        }
        return wnd;
    }

    /// <summary>
    /// Hides the window; when it is the top of the back stack the window under it shows again.
    /// </summary>
    public void hide(string prefabName)
    {
        Transform wnd;
        if (!dict.TryGetValue(prefabName, out wnd) || wnd == null)
        {
            return;
        }

        SafeGameObject.SetActiveSafe(wnd.gameObject, false);
        // Only the top window brings back the one under it. Hiding a deeper window leaves the
        // stack unchanged.
        if (uiStateStack.Count > 0 && uiStateStack.Peek() == wnd)
        {
            uiStateStack.Pop();
            if (uiStateStack.Count > 0 && uiStateStack.Peek() != null)
            {
                SafeGameObject.SetActiveSafe(uiStateStack.Peek().gameObject, true);
            }
        }
    }

    public bool isActive(string prefabName)
    {
        Transform wnd;
        if (dict.TryGetValue(prefabName, out wnd) && wnd != null)
        {
            return wnd.gameObject.activeSelf;
        }
        return false;
    }

    // 回到主城：全部关闭，返回记录清空
    public void hideAll()
    {
        uiStateStack.Clear();
        // Iterates over a copy of the windows.
        foreach (Transform wnd in dict.Values.ToList())
        {
            if (wnd != null)
            {
                SafeGameObject.SetActiveSafe(wnd.gameObject, false);
            }
        }
    }

    void popSelf(Transform wnd)
    {
        if (uiStateStack.Count > 0 && uiStateStack.Peek() == wnd)
        {
            uiStateStack.Pop();
        }
    }

    /// <summary>
    /// Returns true when there is no manager.
    /// </summary>
    public static bool IsAllHide()
    {
        if (instance == null)
        {
            return true;
        }
        foreach (Transform wnd in instance.dict.Values)
        {
            if (wnd != null && wnd.gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    // 全屏窗口打开时关掉主城相机
    public static void HideMainCamera()
    {
        Camera cam = Camera.main;
        if (cam != null)
        {
            cam.enabled = false;
            // Only the camera hidden last is remembered. Resume clears it, so a second Resume does
            // nothing.
            hiddenMainCamera = cam;
        }
    }

    public static void ResumeMainCamera()
    {
        if (hiddenMainCamera != null)
        {
            hiddenMainCamera.enabled = true;
        }
        hiddenMainCamera = null;
    }

    public static void HideRenderTextureCamera()
    {
        if (instance != null && instance.renderTextureCamera != null)
        {
            instance.renderTextureCamera.enabled = false;
        }
    }

    public static void ResumeRenderTextureCamera()
    {
        if (instance != null && instance.renderTextureCamera != null)
        {
            instance.renderTextureCamera.enabled = true;
        }
    }
}
