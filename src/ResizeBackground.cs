/*
 * Scales a UITexture once on Start, or from the context menu, using the parent camera's
 * orthographic size. Each call multiplies the current size again. The int casts truncate.
 */
using UnityEngine;

public class ResizeBackground : MonoBehaviour
{
    public bool beResizeByWidth = false;
    public bool beResizeByHeight = true;
    void Start()
    {
        ResizeScreen();
    }
    [ContextMenu("Execute")]
    public void ResizeScreen()
    {
        Camera camera = (Camera)GetComponentInParent(typeof(Camera));
        float camHalfHeight = camera.orthographicSize;
        float screenHeight = (float)Screen.height;
        float screenWidth = (float)Screen.width;
        float screenRatio = (float)16 / (float)9;    //16:9  UI 尺寸

        float width = screenWidth / screenHeight;
        float resHeightHalf = 720 * camHalfHeight;   //将对应的orthographicSize转换为我们的资源高度分辨率  720 * 2.5 = 1800
        float resWidthHalf = 720 * width * camHalfHeight;


        UITexture sprite = (UITexture)GetComponent(typeof(UITexture));
        if (beResizeByWidth)
        {
            // Scale factor is 720 × orthographicSize ÷ screen width. For example, size 1 on a
            // 1280-pixel-wide screen gives 0.5625.
            float spriteWidthRatio = resHeightHalf / screenWidth;
            sprite.height = (int)(sprite.height * spriteWidthRatio);        //获取Y轴应该缩放的比例
            sprite.width = (int)(sprite.width * spriteWidthRatio);
        }
        else if(beResizeByHeight)
        {
            // This reduces to the orthographic size itself. For example, size 2.5 turns a width of
            // 100 into 250.
            float spriteWidthHeight = resHeightHalf/720;
            sprite.width = (int)(sprite.width * spriteWidthHeight);
            sprite.height = (int)(sprite.height * spriteWidthHeight);
        }    

    }
}
