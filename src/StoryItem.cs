using System.Collections.Generic;
using UnityEngine;

// <summary>
// 剧情数据：一段剧情的全部对话，行来自 Json/StaticStory（story_id 相同的行按表中顺序）
// </summary>
public class StoryItem
{
	/// <summary>
	/// Static, so the table is parsed once and shared by every StoryItem.
	/// </summary>
	private static csvDataParent table;
	private List<StroyStruct> steps = new List<StroyStruct>();

	public void parseData(int storyId)
	{
		if (table == null)
		{
			table = new csvDataParent();
			TextAsset asset = Resources.Load("Json/StaticStory", typeof(TextAsset)) as TextAsset;
			// A missing asset parses as an empty table, which leaves every story without steps.
			table.ParseData(asset != null ? asset.text : "{}");
		}
		// Each call replaces any earlier story's steps.
		steps.Clear();
		foreach (int id in table.allID)
		{
			if (table.getInt(id, "story_id") != storyId)
				continue;
			StroyStruct data = new StroyStruct();
			data.name = TextDataManager.GetText(table.getStr(id, "name"));
			data.heroPic = table.getStr(id, "heroPic");
			data.des = TextDataManager.GetText(table.getStr(id, "des"));
			int speed = table.getInt(id, "speed");
			// A speed of zero or less keeps the StroyStruct default.
			if (speed > 0)
				data.speed = speed;
			steps.Add(data);
		}
	}

	public StroyStruct GetDataByIdx(int idx)
	{
		// An index out of range gives null instead of throwing.
		if (idx < 0 || idx >= steps.Count)
			return null;
		return steps[idx];
	}
}
