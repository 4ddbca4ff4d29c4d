/*
 * Click handler that asks ActivityManager to draw the activity numbered activityId, returning
 * early when that activity's content entry is already marked drawed.
 */
using UnityEngine;

public class ActivityGo : MonoBehaviour {

    public int activityId = 0;
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    void OnClick()
    {

        Content activity = ActivityDataManager.getInstance().activityContent[activityId];

        // A null content entry skips the check, so the draw still runs.
        if (activity != null)
        {

            bool hasChested = activity.drawed;
            if (hasChested == true)
            {
                return;
            }
        }


        ActivityManager.Instance.draw(activityId);

    }
}
