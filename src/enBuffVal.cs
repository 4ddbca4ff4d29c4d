//buff状态
public enum enBuffVal
{
	BUFF_INVINCIBLE = 104,    //无敌, 伤害清零
}
