/*
 * Base for the secondary equipment panels, which redraw for an item and read the controller's
 * current selection.
 */
using UnityEngine;

public abstract class EqptPanel : MonoBehaviour
{
    public abstract void Refresh(EquipmentItem equip);

    protected EqptSlot lastSlot
    {
        get
        {
            return EqptCtrl.instance.selectSlot;
        }
    }

    protected EquipmentItem currentEquip
    {
        get
        {
            return lastSlot.item;
        }
    }
}
