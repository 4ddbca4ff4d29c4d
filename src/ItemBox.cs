using UnityEngine;

/// <summary>
/// A drop on the ground: 0 food, 1 gold, 2 diamond, 3-6 boxes, 7 skill stone. Drops fan out
/// around the dead enemy; the player picks one up by walking onto it (or the pet brings it).
/// </summary>
public class ItemBox : MonoBehaviour
{
	public const float PICK_DIS = 0.3f;

	public int myType;
	public int myId;
	public int myNum;
	private Transform m_transform;

	public Transform myTransform
	{
		get
		{
			if (m_transform == null)
			{
				m_transform = transform;
			}
			return m_transform;
		}
	}

	public bool IsFood()
	{
		return myType == 0;
	}

	public Vector3 SetGold(int id, int num, Vector3 preDir)
	{
		return Set(1, id, num, preDir);
	}

	public Vector3 SetDiamond(int id, int num, Vector3 preDir)
	{
		return Set(2, id, num, preDir);
	}

	public Vector3 SetFood(Vector3 preDir)
	{
		return Set(0, 0, 1, preDir);
	}

	public Vector3 SetSp(Vector3 preDir)
	{
		return Set(7, 0, 1, preDir);
	}

	public Vector3 SetBox(int type, int id, Vector3 preDir)
	{
		return Set(type, id, 1, preDir);
	}

	//落在 preDir 方向, 下一个掉落转 60 度
	private Vector3 Set(int type, int id, int num, Vector3 preDir)
	{
		myType = type;
		myId = id;
		myNum = num;
		if (preDir == Vector3.zero)
		{
			preDir = Vector3.forward;
		}
		myTransform.position += preDir.normalized * 0.25f;
		return Quaternion.AngleAxis(60f, Vector3.up) * preDir;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		DropItemManager.instance.Add2Dict(this);
	}

	void Update()
	{
		MyPlayer player = Game.myPlayer;
		if (player == null || player.IsDead())
		{
			return;
		}
		Vector3 dis = player.GetCurPos() - myTransform.position;
		dis.y = 0;
		if (dis.magnitude < PICK_DIS)
		{
			PickUp(player);
		}
	}

	public void PickUp(Character picker)
	{
		DropItemManager.instance.RemoveFromDict(this);
		picker.GetDropItem(myType, myId, myNum);
		PrefabManager.Instance().Despawn(myTransform);
	}
}
