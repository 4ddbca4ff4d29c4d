/*
 * Clickable expedition-skill icon that shows the sprite for a skill template id and, on click,
 * notifies onClick subscribers and pops up its UIExpeditionSkillInfo anchored to itself. Awake
 * must run before the popup is used, because it calls MyInit, which caches the popup's transform
 * and GameObject.
 */
using UnityEngine;

public class UIExpeditionSkillIcon : MonoBehaviour
{
    public UISprite icon;
    public UIExpeditionSkillInfo m_expeditionSkillInfo;

    private Transform m_transform;
    private GameObject m_gameObj;

    private int m_templateId;

    public Transform myTransform
    {
        get { return m_transform; }
    }

    void Awake()
    {
        m_transform = transform;
        m_gameObj = gameObject;
        m_expeditionSkillInfo.MyInit();
    }

    void OnEnable()
    {
        // Each enable starts with the popup closed.
        m_expeditionSkillInfo.Hide();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }

        // Closing first clears the shown flag; Show then reparents the popup under this icon and
        // reopens it.
        if (m_expeditionSkillInfo.bShown)
        {
            m_expeditionSkillInfo.Hide();
        }

        int id = templateId;
        m_expeditionSkillInfo.Show(myTransform, id);
    }

    public int templateId
    {
        get { return m_templateId; }
    }

    public void Show(int _id)
    {
        m_templateId = _id;
        if (icon != null)
        {
            icon.spriteName = StaticExpedition_skill.Instance().getStr(_id, "icon");
        }
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public delegate void OnBtnClickDel(UIExpeditionSkillIcon _icon);
    public event OnBtnClickDel onClick;
}
