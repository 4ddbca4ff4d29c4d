using UnityEngine;

// 界面文字工具
public class UITools
{
	/// <summary>
	/// 给文字加上 NGUI 颜色标记，如 [00ff00]text[-]
	/// </summary>
	public static string AddColorToText(Color color, string text)
	{
		return "[" + NGUIText.EncodeColor(color) + "]" + text + "[-]";
	}
}
