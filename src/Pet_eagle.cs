using UnityEngine;

/// <summary>
/// The VIP eagle: hides until needed, then flies to a drop and brings it to the player.
/// </summary>
public class Pet_eagle : MonoBehaviour
{
	public float m_speed = 4f;
	private Transform m_item;
	private bool m_hide = true;

	public void Init()
	{
		m_item = null;
		m_hide = true;
		// Inactive, so Update does not run until Show.
		gameObject.SetActive(false);
	}

	public bool IsHide()
	{
		return m_hide;
	}

	public void Show()
	{
		m_hide = false;
		gameObject.SetActive(true);
		if (Game.myPlayer != null)
		{
			// Appears half a unit above the player.
			transform.position = Game.myPlayer.GetCurPos() + Vector3.up * 0.5f;
		}
	}

	//正在取物时不接新的
	public bool GetItem(Transform item)
	{
		// Fetches one item at a time. A new request is refused until the current item is reached.
		if (m_item != null || item == null)
		{
			return false;
		}
		m_item = item;
		return true;
	}

	void Update()
	{
		// Unity's == also counts a destroyed Transform as null, so the eagle stops if the drop
		// disappears.
		if (m_item == null)
		{
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, m_item.position, m_speed * Time.deltaTime);
		// Arrival means being within 0.05 units. At the default speed of 4, the eagle covers 4
		// units a second.
		if (Vector3.Distance(transform.position, m_item.position) < 0.05f)
		{
			ItemBox box = m_item.GetComponent<ItemBox>();
			// Cleared before PickUp, so the eagle is free for the next item whatever PickUp does.
			m_item = null;
			if (box != null && Game.myPlayer != null)
			{
				box.PickUp(Game.myPlayer);
			}
		}
	}

	public void ReleaseData()
	{
		// Unlike Init, this leaves the GameObject active.
		m_item = null;
		m_hide = true;
	}
}
