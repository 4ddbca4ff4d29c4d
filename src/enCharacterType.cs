//角色类型
public enum enCharacterType
{
	/// <summary>
	/// Zero is the unknown type; CHAT_TYPE_TRAP is implicitly 9.
	/// </summary>
	CHAR_TYPE_NONE = 0,			//未知类型
	CHAR_TYPE_MYPLAYER,			//我的角色
	CHAR_TYPE_ATTENDANT,		//我的随从
	CHAR_TYPE_ENEMY,			//敌人
	CHAR_TYPE_BOSS,				//BOSS
	CHAR_TYPE_BUILD,			//建筑
	CHAR_TYPE_CONVOY,			//护送
	CHAR_TYPE_ENEMY_PLAYER,		//敌方玩家角色
	CHAR_TYPE_ENEMY_ATTENDANT,	//敌方玩家随从
	CHAR_TYPE_TRAP,
}
