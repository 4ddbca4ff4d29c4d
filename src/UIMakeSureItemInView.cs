using UnityEngine;

/// <summary>
/// Scrolls the list so that this item lies inside the clip area of its scroll view.
/// </summary>
public class UIMakeSureItemInView : MonoBehaviour
{
    public UIScrollView scrollView;

    public void SetScrollView(UIScrollView view)
    {
        scrollView = view;
    }

    public void OnClick()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        if (scrollView == null)
        {
            return;
        }

        UIPanel panel = scrollView.panel;
        Vector4 clip = panel.finalClipRegion;
        // Brought into the panel's local space, the space the clip region uses.
        Vector3 pos = panel.transform.InverseTransformPoint(transform.position);
        UIWidget w = GetComponent<UIWidget>();
        // Without a widget the item counts as a point.
        float halfW = w != null ? w.width * 0.5f : 0f;
        float halfH = w != null ? w.height * 0.5f : 0f;

        Vector3 move = Vector3.zero;
        if (scrollView.canMoveHorizontally)
        {
            move.x = Offset(pos.x, halfW, clip.x, clip.z * 0.5f);
        }
        if (scrollView.canMoveVertically)
        {
            move.y = Offset(pos.y, halfH, clip.y, clip.w * 0.5f);
        }
        if (move != Vector3.zero)
        {
            scrollView.MoveRelative(move);
        }
    }

    // 物体超出裁剪区域时需要移动的量（内容反向移动）
    static float Offset(float pos, float half, float center, float clipHalf)
    {
        // A zero-size clip means no clipping, so there is no move.
        if (clipHalf <= 0f)
        {
            return 0f;
        }
        // Example: center 0, clipHalf 200, pos 180, half 50. The far edge is 230, so it returns
        // -30 and the content moves 30 back.
        if (pos + half > center + clipHalf)
        {
            return (center + clipHalf) - (pos + half);
        }
        // Mirror case for the near edge. It gives a positive offset.
        if (pos - half < center - clipHalf)
        {
            return (center - clipHalf) - (pos - half);
        }
        return 0f;
    }
}
