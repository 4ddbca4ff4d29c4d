using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// <summary>
// 剧情，引导 数据结构
// </summary>
public class StroyStruct
{
	/// <summary>
	/// heroPic and des stay null until assigned; name starts empty.
	/// </summary>
	public string name = string.Empty;							//人名
	public string heroPic;												//人头像
    public string des;													//剧情文本
	public int speed = 40;										//文字输出速度
}
