using UnityEngine;

/// <summary>
/// Notice board ("NoticePanel"). The notice text and its time come from the server into the static
/// fields; a notice counts as new until its time has been stored as seen.
/// </summary>
public class UINotice : MonoBehaviour
{
    public static bool showNotice = false;      //收到后是否直接打开公告
    public static string noticeContent = string.Empty;
    public static string noticeTime = string.Empty;

    public static bool isNew
    {
        get
        {
            return !PlayerPrefsX.hasKey("NoticeTime") || PlayerPrefsX.GetString("NoticeTime", string.Empty) != noticeTime;
        }
    }

    public UILabel labContent;
    public UILabel labTime;
    public UIScrollView scrollView;

    void OnEnable()
    {
        labContent.text = noticeContent;
        if (labTime)
        {
            labTime.text = noticeTime;
        }
        if (scrollView)
        {
            scrollView.ResetPosition();
        }
        // 打开即已读
        PlayerPrefsX.SetString("NoticeTime", noticeTime);
        if (MainMenuManager.instance != null)
        {
            MainMenuManager.instance.setNewMsg(36, false);
        }
    }

    public void BtnClose()
    {
        UIManager.instance.hide("NoticePanel");
    }
}
