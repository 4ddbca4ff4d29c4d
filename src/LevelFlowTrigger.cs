using UnityEngine;

/// <summary>
/// Area of a flow event: tells the event when my player stands in it. A disabled collider holds the event back.
/// </summary>
public class LevelFlowTrigger : MonoBehaviour
{
	public bool isInTrigger;
	public LevelFlowContinue owner;
	private SphereCollider area;

	void Awake()
	{
		area = gameObject.AddComponent<SphereCollider>();
		area.isTrigger = true;
		area.radius = 3f;
	}

	void Update()
	{
		MyPlayer player = ObjectManager.myPlayer;
		bool inside = player != null && collider.enabled && Vector3.Distance(player.transform.position, transform.position) <= area.radius;
		if (inside && !isInTrigger && owner)
			owner.OnPlayerEnter();
		isInTrigger = inside;
	}
}
