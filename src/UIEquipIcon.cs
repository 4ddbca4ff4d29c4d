/*
 * Shows an EquipmentItem's icon and lights its first star sprites. It then offsets the star row
 * from x 0 by the same half-width rule used in UIEquipDesc.
 */
using UnityEngine;

public class UIEquipIcon : MonoBehaviour
{
	public UISprite Icon;
	public UISprite[] Stars;
	
	private void Start()
	{
	}

	private void Update()
	{
	}
	public void UpdateUI(EquipmentItem data)
	{
		Icon.spriteName = data.icon;
		SetStar(data.star);
	}

    void SetStar(int star)
    {
        if (Stars == null) return;
        if (Stars.Length < 1) return;

        for (int i = 0; i < Stars.Length; ++i)
        {
            if (Stars[i] == null)
            {
                break;
            }

            if (i < star)
            {
                Stars[i].enabled = true;
            }
            else
            {
                Stars[i].enabled = false;
            }
        }

        // Example: width 30 with 4 stars gives 30 * 1 / 2 = 15 in integer math, and times 0.5f
        // puts the row at x = 7.5.
        Vector3 pos = Stars[0].transform.parent.localPosition;
        pos.x = 0;
        pos.x += Stars[0].width * (5 - star) / 2 * 0.5f;
        Stars[0].transform.parent.localPosition = pos;
    }
}
