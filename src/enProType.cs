//属性下标(同 NewHeroProperty)
public enum enProType
{
	pro_curHp = 2,
	pro_move_speed = 23,
	pro_walk_speed = 24,
}
