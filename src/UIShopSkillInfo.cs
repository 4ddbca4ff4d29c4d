/*
 * Fills a skill popup with a name and a detail text, each only if its label is assigned. It then
 * lines the arrow up with the chosen skill item and shows the popup.
 */
using UnityEngine;

/// <summary>
/// 技能信息查看
/// </summary>
public class UIShopSkillInfo : MonoBehaviour {
    [SerializeField]
    private UILabel skillName;
    [SerializeField]
    private UILabel skillDetail;

    [SerializeField]
    private Transform arrow;

    private int m_skillID;

    public void UpdateUI(string name, string detail, Transform skillItem)
    {
        if (skillName)
        {
            skillName.text = name;
        }
        if (skillDetail)
        {
            skillDetail.text = detail;
        }
        // Only the arrow's x follows the skill item's local x; its y and z stay where they were
        // placed.
        Vector3 pos1 = skillItem.localPosition;
        Vector3 pos2 = arrow.transform.localPosition;
        pos2.x = pos1.x;
        arrow.transform.localPosition = pos2;
        Show();
    }
    void Start()
    {

    }
    void Update()
    {

    }
    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }
    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
