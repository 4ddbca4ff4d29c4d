using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Activity window ("Activity"): one entry per activity the server listed; drawing a reward marks it
/// drawn and sends the draw to the server.
/// </summary>
public class ActivityManager : MonoBehaviour
{
    public UIGrid grdActivity;
    public ActivityGo prbActivity;  //活动条目，点击领取

    List<ActivityGo> items = new List<ActivityGo>();

    private static ActivityManager m_instance;
    public static ActivityManager Instance
    {
        get
        {
            // Searched in the scene on each access until one exists, so this stays null while no
            // ActivityManager is loaded.
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(ActivityManager)) as ActivityManager;
            }
            return m_instance;
        }
    }

    public void loadItem()
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Destroy completes only later in the frame, so entries are hidden first to keep them
            // out of this Reposition.
            SafeGameObject.SetActiveSafe(items[i].gameObject, false);
            Destroy(items[i].gameObject);
        }
        items.Clear();

        List<Content> list = ActivityDataManager.getInstance().activityContent;
        // 下标即活动 id，空位没有活动
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                continue;
            }
            ActivityGo item = KMTools.AddChild<ActivityGo>(grdActivity.gameObject, prbActivity);
            item.activityId = i;
            item.gameObject.name = "activity_" + i;
            SafeGameObject.SetActiveSafe(item.gameObject, true);
            items.Add(item);
        }
        grdActivity.Reposition();
    }

    public void draw(int activityId)
    {
        // Throws when activityId is past the list. Ids come from the entries built in loadItem.
        Content activity = ActivityDataManager.getInstance().activityContent[activityId];
        if (activity == null || activity.drawed)
        {
            return;
        }
        // Marked drawn before the request, so a second tap is ignored even before the server
        // answers.
        activity.drawed = true;
        HttpMsgHandler.sendDrawActivityReward(UserData.instance.token, activityId);
    }
}
