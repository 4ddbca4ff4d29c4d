/*
 * Stores the world position of the last click on the map cover, using the camera that took the
 * press, and flags the map active on press.
 */
using UnityEngine;


public class UIDungeonMapCover : MonoBehaviour {
    public Vector3 lastTouchWorldPos {
        get;
        set;
    }

    void OnClick()
    {
        Vector3 touchPos = UICamera.currentTouch.pos;

        lastTouchWorldPos = UICamera.currentTouch.pressedCam.ScreenToWorldPoint(touchPos);
    }

    void OnPress()
    {
        DungeonDataManager.instance.bMapActive = true;
    }
}
