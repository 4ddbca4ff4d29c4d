using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level's layout: hero start points, way points and the flow events (waves) in order.
/// The waves come from the dungeon's "waves" column: waves split by '|', monster ids by ','.
/// </summary>
public class LevelConfig : MonoBehaviour
{
	public Transform playerPos;
	public Transform enemyPlayerPos;
	public Transform endLessGoPoint;
	public LevelWayCtrl wayCtrl;
	public List<Transform> otherPos = new List<Transform>();
	public List<LevelFlowContinue> events = new List<LevelFlowContinue>();
	// 怪物围绕触发点出生的半径
	public float bornRadius = 2f;

	public void Init()
	{
		if (events.Count > 0)
			return;
		string waves = StaticDungeon.Instance().getStr(LevelData.curDungeonId, "waves");
		if (waves == "-1")
			return;
		string[] groups = waves.Split('|');
		// 表里填了 wave_space 的关卡，触发点沿 +z 依次排开；否则都在出生点
		float space = Mathf.Max(0f, StaticDungeon.Instance().getFloat(LevelData.curDungeonId, "wave_space"));
		for (int i = 0; i < groups.Length; i++)
		{
			GameObject go = new GameObject("event_" + i);
			go.transform.parent = transform;
			go.transform.position = playerPos.position + Vector3.forward * space * (i + 1);
			LevelFlowContinue lfc = go.AddComponent<LevelFlowContinue>();
			string[] ids = groups[i].Split(',');
			for (int j = 0; j < ids.Length; j++)
			{
				int id;
				if (!int.TryParse(ids[j], out id))
					continue;
				// 第一只怪站在触发点前方（镜头朝 +z）
				float angle = Mathf.PI * (0.5f + 2f * j / ids.Length);
				lfc.AddMonster(id, new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * bornRadius);
			}
			events.Add(lfc);
		}
	}
}
