/// <summary>
/// Receives the kind of skill data that changed.
/// </summary>
public interface ISkillUpgradeDataListener
{
	void DataUpdate(SkillUpgradeDataSource.SkillDataType type);
}
