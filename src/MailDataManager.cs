using UnityEngine;
using System.Collections.Generic;
using ElvoFen;

// 邮件列表，服务器下发
public class MailDataManager
{
    static MailDataManager instance = new MailDataManager();

    public List<Mail> mailList = new List<Mail>();

    public static MailDataManager getInstance()
    {
        return instance;
    }

    public void decode(List<Mail> list)
    {
        // Copies the list, so adding to or removing from the passed list later does not reach
        // mailList.
        mailList = new List<Mail>(list);
    }

    // 有未读邮件
    public bool hasNew()
    {
        foreach (Mail mail in mailList)
        {
            if (!mail.isRead)
                return true;
        }
        return false;
    }
}
