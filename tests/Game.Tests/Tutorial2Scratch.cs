using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("PlayerPrefs")]
public class Tutorial2Scratch
{
	static void P(string s) { File.AppendAllText("/tmp/t2/log.txt", s + "\n"); }
	static void State(string tag)
	{
		var g = GuideManager._instance; var m = g == null ? null : g.getCurEvent();
		var pl = Game.myPlayer;
		string s = tag + " lvl=" + Application.loadedLevelName + " step=" + (m == null ? -1 : m.curStep) + " ts=" + Time.timeScale;
		if (pl) s += " player=" + pl.transform.position + " act=" + pl.GetCurActionState() + " hp=" + pl.m_data.getCurPro((int)GlobalDef.NewHeroProperty.PRO_HP);
		if (Camera.main) s += " cam=" + Camera.main.transform.position + " fwd=" + Camera.main.transform.forward;
		if (LevelFlowCtrl.instance && LevelFlowCtrl.instance.curConfig)
		{
			var ev = LevelFlowCtrl.instance.curConfig.events;
			for (int i = 0; i < ev.Count; i++)
			{
				s += "\n  ev" + i + " at " + ev[i].transform.position + " on=" + ev[i].trigger.collider.enabled + " init=" + ev[i].isInit;
				foreach (var e in ev[i].enemies) s += "\n    enemy " + e.templateID + " " + e.transform.position + " dead=" + e.IsDead() + " act=" + e.GetCurActionState();
			}
		}
		P(s);
	}
	[Fact]
	public void Scratch()
	{
		string folder = Path.Combine(Path.GetTempPath(), "t2_" + Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder;
		Program.Boot(false);
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		foreach (var line in File.ReadAllLines("/tmp/t2/cmds.txt"))
		{
			PlayerLoop.Execute(line);
			PlayerLoop.Step(PlayerLoop.FramesPerCommand);
			State(line);
		}
	}
}
