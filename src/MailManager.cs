using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Mail window ("Mail"): lists the mails the server sent, shows the chosen one, and asks the server to
/// read it. The reply grants the mail's reward, a JSON array of {"type","id","num"} items.
/// </summary>
public class MailManager : MonoBehaviour
{
    public UIGrid grdMail;
    public GameObject prbMailItem;  //邮件条目，子物体上的 UILabel 显示标题
    public GameObject goNoMail;     //没有邮件
    public GameObject goDetail;     //邮件内容
    public UILabel labTitle;
    public UILabel labContent;
    public UILabel labTime;

    List<GameObject> items = new List<GameObject>();
    int curMailId = -1;

    private static MailManager m_instance;
    public static MailManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(MailManager)) as MailManager;
            }
            return m_instance;
        }
    }

    List<Mail> mails
    {
        get { return MailDataManager.getInstance().mailList; }
    }

    public void loadItem()
    {
        // Destroy only takes effect at the end of the frame, so old items are hidden first to keep
        // them out of view now.
        for (int i = 0; i < items.Count; i++)
        {
            SafeGameObject.SetActiveSafe(items[i], false);
            Destroy(items[i]);
        }
        items.Clear();

        for (int i = 0; i < mails.Count; i++)
        {
            Mail mail = mails[i];
            GameObject go = KMTools.AddGameObj(grdMail.gameObject, prbMailItem);
            go.name = "mail_" + mail.mailId;
            SafeGameObject.SetActiveSafe(go, true);
            UILabel lab = go.GetComponentInChildren<UILabel>();
            if (lab)
            {
                lab.text = mail.title;
            }
            UIEventListener listener = UIEventListener.Get(go);
            // The mail id rides on the listener and is read back in OnClickMail.
            listener.parameter = mail.mailId;
            listener.onClick = OnClickMail;
            items.Add(go);
        }
        grdMail.Reposition();
        SafeGameObject.SetActiveSafe(goNoMail, mails.Count == 0);
        // Rebuilding clears the selection; BtnDraw does nothing until a mail is chosen again.
        curMailId = -1;
        SafeGameObject.SetActiveSafe(goDetail, false);
    }

    void OnClickMail(GameObject go)
    {
        ShowMail((int)UIEventListener.Get(go).parameter);
    }

    public void ShowMail(int mailId)
    {
        Mail mail = mails.Find(m => m.mailId == mailId);
        // An unknown id, such as a removed mail, leaves the current selection and detail view
        // unchanged.
        if (mail == null)
        {
            return;
        }
        curMailId = mailId;
        SafeGameObject.SetActiveSafe(goDetail, true);
        labTitle.text = mail.title;
        labContent.text = mail.content;
        if (labTime)
        {
            labTime.text = mail.time;
        }
    }

    //阅读并领取当前邮件
    public void BtnDraw()
    {
        // -1 means no mail is selected.
        if (curMailId < 0)
        {
            return;
        }
        HttpMsgHandler.sendReadMail(UserData.instance.token, curMailId);
    }

    /// <summary>
    /// Server reply to sendReadMail. Rewards are granted and saved before the mail is marked read
    /// or removed. The list is rebuilt either way, which hides the detail view.
    /// </summary>
    public void drawMailReward(int mailId, string reward, bool delMail)
    {
        List<SuccessItem> successList = new List<SuccessItem>();
        if (!string.IsNullOrEmpty(reward))
        {
            JSONArray arr = JSON.Parse(reward).AsArray;
            // A null array grants nothing, but the saves below still run.
            for (int i = 0; arr != null && i < arr.Count; i++)
            {
                JSONNode node = arr[i];
                GlobalFunc.GetAward(node["type"].AsInt, node["id"].AsInt, node["num"].AsInt, true, successList, GlobalDef.RewordType.MAIL_GET);
            }
            BagManager.instance.saveData();
            GlobalFunc.SaveData();
        }

        Mail mail = mails.Find(m => m.mailId == mailId);
        if (mail != null)
        {
            mail.isRead = true;
            if (delMail)
            {
                mails.Remove(mail);
            }
        }
        loadItem();

        // The window shows only when something was granted.
        if (successList.Count > 0)
        {
            UIShowSuccessWindow.instance.Show(gameObject, successList.ToArray());
        }
    }
}
