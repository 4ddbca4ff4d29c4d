/// <summary>
/// A boss's data: a monster row plus its StaticMonster_boss row (tip picture).
/// </summary>
public class BossData : MonsterData
{
	private int bossId;

	public override void parseData(int templateId)
	{
		bossId = templateId;
		base.parseData(templateId);
	}

	public override string GetTipPicResName()
	{
		string res = StaticMonster_boss.Instance().getStr(bossId, "tip_res");
		return res != "-1" ? res : base.GetTipPicResName();
	}
}
