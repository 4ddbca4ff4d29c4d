using UnityEngine;

public class EqptHeroSlot : EqptSlot
{
    [SerializeField]
    UISprite Arrow;
    [SerializeField]
    UISprite GrayIcon;
    //" E_HEAD  E_SHOULDER E_CHEST E_REGLET E_HAND E_LEG E_WEAPON"  E_WEAPON剑 E_LEG脚靴子 E_HAND手衣服
    public GlobalDef.EquipmentTpye equipType;
    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Clicking a hero slot makes it the equipped slot and selects it through the controller.
    /// </summary>
    void OnClick()
    {
        EqptCtrl.instance.BtnEquipForHero(this, equipType);
    }

    /// <summary>
    /// An empty slot shows the grey placeholder in place of its icon.
    /// </summary>
    public void HideIcon()
    {
        if (sprIcon)
        {
            sprIcon.enabled = false;
        }
        if (GrayIcon != null)
        {
            GrayIcon.enabled = true;
        }
    }

    /// <summary>
    /// A slot refreshed with an item takes down the grey placeholder that HideIcon put up.
    /// </summary>
    public override void Refresh(EquipmentItem data)
    {
        base.Refresh(data);
        if (data != null && GrayIcon != null)
        {
            GrayIcon.enabled = false;
        }
    }

    [SerializeField]
    UISprite sprEnhanceIcon;

    public void SetEnhanceIcon(bool state)
    {
        if (sprEnhanceIcon)
        {
            sprEnhanceIcon.enabled = state;
        }
    }
}
