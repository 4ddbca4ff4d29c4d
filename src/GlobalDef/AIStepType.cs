namespace GlobalDef
{
	public enum AIStepType
	{
		/// <summary>
		/// Zero marks an invalid step; valid steps start at 1.
		/// </summary>
		NON=0,//非法
		IDLE=1,//休闲状态
		MOVE,//移动状态
		SKILL,//技能状态
		TURN_AROUND,//转身状态
		RANDOM //随机状态
	}

}
