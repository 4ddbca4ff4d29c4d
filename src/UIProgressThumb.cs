using UnityEngine;

/// <summary>
/// The light at the end of a progress bar's fill; it follows the value and hides on an empty
/// or full bar.
/// </summary>
public class UIProgressThumb : MonoBehaviour
{
    public Transform thumb;

    public void OnValueChanged()
    {
        UIProgressBar bar = GetComponent<UIProgressBar>();
        if (bar == null || thumb == null)
        {
            return;
        }
        float v = bar.value;
        SafeGameObject.SetActiveSafe(thumb.gameObject, v > 0f && v < 1f);

        UIWidget fg = bar.foregroundWidget;
        if (fg != null)
        {
            Vector3 pos = thumb.localPosition;
            thumb.localPosition = new Vector3(fg.transform.localPosition.x + fg.width * v, pos.y, pos.z);
        }
    }
}
