/*
 * Shared tooltip. The last instance to wake becomes the static target and hides itself. Show fills
 * the label, moves the target and activates it, and Hide deactivates it; both do nothing before
 * any instance has woken.
 */
using UnityEngine;

public class UIBattleItemDesc : MonoBehaviour { 

    public UILabel labDesc;

    private static UIBattleItemDesc self;

    void Awake()
    {
        self = this;

        this.gameObject.SetActiveSafe(false);
    }

    void ShowDesc(string desc, Vector3 pos)
    {
        if (labDesc)
        {
            labDesc.text = desc;
        }

        this.transform.position = pos;

        this.gameObject.SetActiveSafe(true);
    }

    /// <summary>
    /// 静态方法简单化使用 （单例）
    /// </summary>
    public static void Show(string desc, Vector3 pos)
    {
        if (self)
        {
            self.ShowDesc(desc, pos);
        }
    }
    public static void Hide()
    {
        if (self)
        {
             self.gameObject.SetActiveSafe(false);
        }
    }
    
}
