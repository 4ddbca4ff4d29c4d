namespace GlobalDef
{
	// 游戏运行时层级定义
	public enum GAME_LAYER
	{
		/// <summary>
		/// Values are Unity layer indices and must stay within 0 to 31; PUSHATK is 23 and
		/// SKILLATK_1 is 24.
		/// </summary>
		GAME_LAYER_NONE, //内置
		GAME_LAYER_UNIT = 8, //内置
		GAME_LAYER_LIGHTINFLUENCE=11,//    光影效果层 自定义
		GAME_LAYER_HIT_COLLIDER=15,					// 攻击碰撞层 自定义

		GAME_LAYER_ATK_COLLIDER=16,					// 防御碰撞层 自定义

		GAME_LAYER_NORMALATK=20,				// 普通攻击特效层 自定义
		GAME_LAYER_POWERATK,					// 重拳攻击特效层 自定义
		GAME_LAYER_SKILLATK,					// 特效层 自定义
		GAME_LAYER_PUSHATK,						// 推击特效层 自定义
		GAME_LAYER_SKILLATK_1,
		GAME_LAYER_GROUND = 29,
	};
}
