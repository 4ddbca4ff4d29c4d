//技能释放方向(m_objType)
public enum enLaunchType
{
	LAUNCHTYPE_AROUND = 0,
	LAUNCHTYPE_TOUCH = 1,
	LAUNCHTYPE_MOVEDIR = 2,
}
