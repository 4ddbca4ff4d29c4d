/*
 * On Awake, this enlarges the orthographic size on screens narrower than 16:9. For example, a 4:3
 * screen (1.333) gives 1.7778 ÷ 1.333 ≈ 1.333. Wider screens keep the camera unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class UICameraAdjustor : MonoBehaviour
{
	
	float device_width;
	float device_height;
	
	private void Awake()
	{
		device_width = Screen.width;
		device_height = Screen.height;
		SetCameraSize();
	}
	
	
	private void SetCameraSize()
	{
		// 1.7777778 是Andriod 目前支持 1080P的屏幕了
        float orthographicSize =0.0f;
        float target_Aspect = 1.7777778f;
        float device_Aspect = device_width / device_height;
        if (device_Aspect < target_Aspect)
		{
            orthographicSize = target_Aspect / device_Aspect;
			camera.orthographicSize = orthographicSize;
		}
	}
}
