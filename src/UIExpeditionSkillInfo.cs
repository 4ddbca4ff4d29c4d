/*
 * Skill detail popup that, when shown, reparents itself under the given transform at the local
 * origin and fills the name, a quality-based name color and the description from the expedition
 * skill table. MyInit must be called before Show or Hide, since both use the cached transform and
 * GameObject.
 */
using UnityEngine;

public class UIExpeditionSkillInfo : MonoBehaviour 
{
    [SerializeField]
    private UILabel skillName;

    [SerializeField]
    private UILabel skillInfo;

    private Transform m_transform;
    private GameObject m_gameObj;

    private bool m_bShown;

    /// <summary>
    /// Never changed, so the popup always sits at its parent's local origin.
    /// </summary>
    private Vector3 pos = Vector3.zero;

    public void MyInit()
    {
        m_transform = transform;
        m_gameObj = gameObject;
    }

    public bool bShown
    {
        get { return m_bShown; }
    }

    public void Show(Transform parent, int _id)
    {
        m_bShown = true;
        SafeGameObject.SetActiveSafe(m_gameObj, true);

        m_transform.parent = parent;
        m_transform.localPosition = pos;


        if (skillName)
        {
            skillName.text = TextDataManager.GetStrFromStaticData(StaticExpedition_skill.Instance(), _id, "name");
            // The skill's quality selects the name color through GlobalFunc.
            int quality = StaticExpedition_skill.Instance().getInt(_id, "quality");
            skillName.color = GlobalFunc.GetExpeditionSkillNameColor(quality);
        }

        if (skillInfo)
        {
            skillInfo.text = TextDataManager.GetStrFromStaticData(StaticExpedition_skill.Instance(), _id, "describe");
        }
    }

    public void Hide()
    {
        m_bShown = false;
        SafeGameObject.SetActiveSafe(m_gameObj, false);
    }
}
