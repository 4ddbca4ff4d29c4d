using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Material picker of the enhance panel: the owned materials in a grid, and a row of boxes holding the
/// chosen ones. Each tap on a material puts one unit into the next free box, a tap on a box takes it
/// out; every change is reported to the enhance panel, which recomputes cost and experience.
/// </summary>
public class EqptSelectMatPanel : MonoBehaviour
{
    public MTLSlotSelect prbMatSlot;    //材料格子预制体
    public UIGrid grdMat;
    public MTLInEnhance[] slotsInEnhance;   //放入强化的材料框

    public List<EquipMatItem> selectedMats = new List<EquipMatItem>();
    List<MTLSlotSelect> matSlots = new List<MTLSlotSelect>();

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        ClearMatSlots();
        foreach (BaseItem item in BagManager.instance.getMaterialBag().GetDict().Values)
        {
            EquipMatItem mat = item as EquipMatItem;
            if (mat == null || mat.haveNum <= 0)
            {
                continue;
            }
            MTLSlotSelect slot = KMTools.AddChild<MTLSlotSelect>(grdMat.gameObject, prbMatSlot);
            SafeGameObject.SetActiveSafe(slot.gameObject, true);
            slot.Refresh(mat);
            slot.eventOnClick = EventSelectMat;
            matSlots.Add(slot);
        }
        grdMat.Reposition();

        for (int i = 0; i < slotsInEnhance.Length; i++)
        {
            slotsInEnhance[i].pnlSelect = this;
            slotsInEnhance[i].eventOnClick = EventRemoveMat;
        }
        RefreshSelected();
    }

    //清空选择，不通知强化界面
    public void Reset()
    {
        selectedMats.Clear();
        ClearMatSlots();
        RefreshSelected();
    }

    public void RemoveAll()
    {
        selectedMats.Clear();
        RefreshSelected();
        NotifyEnhance();
    }

    /// <summary>
    /// Empties the boxes and returns the transforms of those that held a material, in box order, so
    /// the enhance panel can fly its effects from them.
    /// </summary>
    public List<Transform> RemoveAllAndEffect()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < selectedMats.Count && i < slotsInEnhance.Length; i++)
        {
            list.Add(slotsInEnhance[i].transform);
        }
        selectedMats.Clear();
        RefreshSelected();
        return list;
    }

    void EventSelectMat(MTLSlot slot)
    {
        EquipMatItem mat = slot.item;
        if (mat == null || GetLeftNum(mat) <= 0)
        {
            return;
        }
        // 材料框已满
        if (selectedMats.Count >= slotsInEnhance.Length)
        {
            return;
        }
        selectedMats.Add(mat);
        RefreshSelected();
        NotifyEnhance();
    }

    void EventRemoveMat(MTLSlot slot)
    {
        int idx = System.Array.IndexOf(slotsInEnhance, slot as MTLInEnhance);
        if (idx < 0 || idx >= selectedMats.Count)
        {
            return;
        }
        selectedMats.RemoveAt(idx);
        RefreshSelected();
        NotifyEnhance();
    }

    int GetLeftNum(EquipMatItem mat)
    {
        return mat.haveNum - selectedMats.FindAll(m => m.templateID == mat.templateID).Count;
    }

    //按选择顺序填材料框，刷新列表中的剩余数量和选中状态
    void RefreshSelected()
    {
        for (int i = 0; i < slotsInEnhance.Length; i++)
        {
            EquipMatItem mat = i < selectedMats.Count ? selectedMats[i] : null;
            slotsInEnhance[i].Refresh(mat);
            slotsInEnhance[i].selectSlot = mat == null ? null : matSlots.Find(s => s.item == mat);
        }
        for (int i = 0; i < matSlots.Count; i++)
        {
            MTLSlotSelect slot = matSlots[i];
            slot.SetNum(GetLeftNum(slot.item));
            slot.SetSelect(selectedMats.Contains(slot.item));
        }
    }

    void NotifyEnhance()
    {
        EqptPanelEnhance pnlEnhance = KMTools.FindInParents<EqptPanelEnhance>(gameObject);
        if (pnlEnhance)
        {
            pnlEnhance.RefreshSelectMTLSlot(selectedMats);
        }
    }

    void ClearMatSlots()
    {
        for (int i = 0; i < matSlots.Count; i++)
        {
            if (matSlots[i] != null)
            {
                SafeGameObject.SetActiveSafe(matSlots[i].gameObject, false);
                Destroy(matSlots[i].gameObject);
            }
        }
        matSlots.Clear();
    }
}
