/*
 * Toggles the detail window on click, then moves the task scroll view to a fixed absolute position
 * and asks the table to reposition; without a detail window the click does nothing.
 */
using UnityEngine;

public class ShowTaskDetail : MonoBehaviour {

    public GameObject DetailWindow;
    public UITable TaskList;
    public UIScrollView TaskView;
    public bool repositionNextFrame;
    public int flag;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
	
	}

    public void OnClick()
    {
		Debug.Log ("clicked");

        if (DetailWindow != null)
        {
            SafeGameObject.SetActiveSafe(DetailWindow,!DetailWindow.activeSelf);
            TaskView.MoveAbsolute(new Vector3(0, 0.5f, 0));
			TaskList.repositionNow = true;
        }
    }
}
