/*
 * Runs the equip panel, which shows the chosen skill next to the equipped slots. Show stores the
 * item, activates the panel, configures the embedded item view and redraws the slots. uiMng must
 * be set first, because both Show and RefreshEquipList read its DataSource. The four click
 * handlers pass slot indexes 0 to 3 to the manager and then refresh the item view so it reflects
 * the new equip state.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillEquip : MonoBehaviour
{
    public SkillUpgradeController2 uiMng{get;set;}
    [SerializeField]
    private UISkillSysItem uiSkillItem;
    private SkillItem m_data;
    public List<UISprite> equipIconList = new List<UISprite>();
    private List<GameObject> effectLst = new List<GameObject>();
    public void Show(SkillItem _skillItem, Vector3 worldPos)
    {
        m_data = _skillItem;
        SafeGameObject.SetActiveSafe(gameObject, true);
        
        uiSkillItem.SetManager(uiMng);
        uiSkillItem.SetData(_skillItem);
        uiSkillItem.SetSelect(true);
        uiSkillItem.SetWorldPos(worldPos);

        RefreshEquipList();
    }

    public void RefreshEquipList()
    {
        int i = 0;
        // Slot effects are spawned only while the list is empty, so the first call creates one
        // effect per icon and later calls reuse them; Hide only deactivates them.
        if (effectLst.Count == 0)
        {
            for (i = 0; i < equipIconList.Count; ++i)
            {
                Transform equipEffect = PrefabManager.Instance().Spawn("ef_UI_jinengzhuangpei02");
                equipEffect.position = equipIconList[i].transform.position;
                effectLst.Add(equipEffect.gameObject);
            }
        }
        List<int> skillList = uiMng.DataSource.CurEquipSkillList;
        // An index of -1 means no slot and an ID of 0 means an empty slot, so this extra effect
        // plays only on a real, filled slot; the same rule applies to the new-equip index below.
        if (uiMng.DataSource.curEquipSkillIdx != -1 && skillList[(int)uiMng.DataSource.curEquipSkillIdx] != 0)
        {
            Transform J1 = PrefabManager.Instance().Spawn("ef_UI_jinengzhuangpei03");
            J1.position = equipIconList[(int)uiMng.DataSource.curEquipSkillIdx].transform.position;
        }
        if (uiMng.DataSource.newEquipSkillIdx != -1 && skillList[(int)uiMng.DataSource.newEquipSkillIdx] != 0)
        {
            Transform J2= PrefabManager.Instance().Spawn("ef_UI_jinengzhuangpei03");
            J2.position = equipIconList[(int)uiMng.DataSource.newEquipSkillIdx].transform.position;
        }
        // The effect and icon lists are indexed by the same i, so each needs at least as many
        // entries as the equipped-skill list.
        for (i = 0; i < skillList.Count; ++i)
        {
            int id = skillList[i];
            SafeGameObject.SetActiveSafe(effectLst[i], true);
            if (id == 0)
            {
                //空技能
                SafeGameObject.SetActiveSafe(equipIconList[i].gameObject, false);
            }
            else
            {
                //技能图标
                SafeGameObject.SetActiveSafe(equipIconList[i].gameObject, true);
                equipIconList[i].spriteName = uiMng.DataSource.GetEquipSkillIconByID(id);
            }
        }
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
        for (int i = 0; i < effectLst.Count; ++i)
        {
            SafeGameObject.SetActiveSafe(effectLst[i], false);
        }
    }

    public void OnSkill1Click()
    {
        uiMng.OnEquipSkillClick(0);
        uiSkillItem.Refresh();
    }

    public void OnSkill2Click()
    {
        uiMng.OnEquipSkillClick(1);
        uiSkillItem.Refresh();
    }

    public void OnSkill3Click()
    {
        uiMng.OnEquipSkillClick(2);
        uiSkillItem.Refresh();
    }

    public void OnSkill4Click()
    {
        uiMng.OnEquipSkillClick(3);
        uiSkillItem.Refresh();
    }
    public Transform GetEquipSkillItem(int idx)
    {
        if (idx >= 0 && idx < equipIconList.Count )
        {
            // Returns the icon's parent, which is the slot object. An index outside the icon list
            // returns null.
            return equipIconList[idx].transform.parent;
        }
        return null;
    }
}
