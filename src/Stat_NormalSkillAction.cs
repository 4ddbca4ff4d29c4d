/*
 * Enters the base skill behaviour with its default clearDelegates and always reports success.
 */
using System.Collections.Generic;

public class Stat_NormalSkillAction : Stat_SkillAction
{
	public Stat_NormalSkillAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param);
		return true;
	}
}
