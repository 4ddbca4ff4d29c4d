using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("PlayerPrefs")]
public class TutorialTests
{
	[Fact]
	public void Probe()
	{
		string folder = Path.Combine(Path.GetTempPath(), "tut_" + Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder;
		Program.Boot(false);
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		var o = new StringWriter();
		PlayerLoop.Output = o;
		foreach (var line in File.ReadAllLines("/tmp/c1.txt"))
		{
			if (line == "quit") break;
			if (line == "probe")
			{
				var g = GuideManager._instance;
				var m = g == null ? null : g.getCurEvent();
				o.WriteLine("PROBE step=" + (m == null ? -1 : m.curStep) + " ts=" + Time.timeScale + " pos=" + (Game.myPlayer ? Game.myPlayer.transform.position.ToString() : "-")
					+ " cam=" + (Camera.main ? Camera.main.transform.position + " " + Camera.main.transform.forward : "-") + " enemies=" + (LevelFlowCtrl.instance && LevelFlowCtrl.instance.curFlowContinue ? LevelFlowCtrl.instance.curFlowContinue.enemies.Count + "/" + LevelFlowCtrl.instance.curFlowContinue.enemies.FindAll(e => e.IsDead()).Count : "-") + " flow=" + (LevelFlowCtrl.instance ? LevelFlowCtrl.instance.curConfig.events.IndexOf(LevelFlowCtrl.instance.curFlowContinue).ToString() : "-"));
				continue;
			}
			PlayerLoop.Execute(line);
			PlayerLoop.Step(3);
		}
		File.WriteAllText("/tmp/probe_out.txt", o.ToString());
	}
}
