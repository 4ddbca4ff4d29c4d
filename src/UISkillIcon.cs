using UnityEngine;

/// <summary>
/// Skill icon in the hero window, with its selected frame.
/// </summary>
public class UISkillIcon : MonoBehaviour
{
    public UISprite sprIcon;
    public GameObject selectObj;

    public void SetIcon(string icon)
    {
        sprIcon.spriteName = icon;
    }

    public void SetSelect(bool bSelect)
    {
        SafeGameObject.SetActiveSafe(selectObj, bSelect);
    }
}
