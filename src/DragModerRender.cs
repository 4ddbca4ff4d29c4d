using UnityEngine;

/// <summary>
/// Drag area over a shown model: dragging sideways turns myTarget around its vertical axis.
/// </summary>
public class DragModerRender : MonoBehaviour
{
    public GameObject myTarget;
    public float speed = 0.5f;  //每像素转动角度

    void OnDrag(Vector2 delta)
    {
        if (myTarget != null)
        {
            myTarget.transform.Rotate(0f, -delta.x * speed, 0f);
        }
    }
}
