/*
 * Weapon item adding nothing beyond BaseItem.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class WeaponItem : BaseItem
{
    public WeaponItem()
    {

    }
}
