using UnityEngine;

/// <summary>
/// A building that fights on a side (barrack, tower): registers with BuildCtrl and the signs while it stands.
/// </summary>
public class EnemyDoor : Enemy
{
	protected override void Start()
	{
		base.Start();
		BuildCtrl.instance.Login(this);
	}

	public override void Init(object[] parm = null)
	{
		base.Init(parm);
		eventDead += EventDoorDead;
	}

	void EventDoorDead(Character c)
	{
		BuildCtrl.instance.Logout(this);
		if (LevelFlowCtrl.instance)
			LevelFlowCtrl.instance.OnBarrackDead(this);
	}
}
