using UnityEngine;

/// <summary>
/// Arena reward window; it takes turns with the shop window on the arena screen.
/// </summary>
public class PVPUIAwardWnd : MonoBehaviour
{
    public void BtnToShop()
    {
        PVPUIManager._instance.showShopWnd();
    }
}
