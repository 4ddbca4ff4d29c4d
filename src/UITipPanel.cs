using UnityEngine;

/// <summary>
/// One tip window: a title and a content label. UITipManager shows and hides it; the guide
/// uses it for its hint bubbles.
/// </summary>
public class UITipPanel : MonoBehaviour
{
    public UILabel labTitle;
    public UILabel labContent;

    // 空标题时隐藏标题
    public void SetText(string title, string content)
    {
        if (labTitle != null)
        {
            labTitle.text = title;
            SafeGameObject.SetActiveSafe(labTitle.gameObject, !string.IsNullOrEmpty(title));
        }
        if (labContent != null)
        {
            labContent.text = content;
        }
    }
}
