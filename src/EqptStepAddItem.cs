/*
 * Slot variant that lists step bonuses instead of base properties. Up to two rows take their names
 * from the step dictionary and their values from the two percentage fields, for example 0.25 shown
 * as "+25%". The name suffix ignores labStepLevel.
 */
using System;
using System.Linq;
using UnityEngine;

public class EqptStepAddItem : EqptSlot
{
	protected override void EventRefresh()
	{
		if (props != null && props.Length > 0)
		{
			var propDic = item.proptys.stepProp;
			int st = Mathf.Min(propDic.Count, props.Length);
			for (int i = 0; i < 2; i++)
			{
				if (props[i] == null)
					continue;

				bool actv = (i < st);
				props[i].gameObject.SetActiveSafe(actv);
				if (actv)
				{
					int key = propDic.ElementAt(i).Key;

					float value = (float)item.proptys.addPercentStepValue1;
					if (i == 1)
						value = (float)item.proptys.addPercentStepValue2;
					// 数据处理
					// 百分比转换
					value *= 100;
					string v = value + "%";

					props[i].SetProp(GlobalFunc.GetNewHeroPropertyName(key) + "：", "+" + v);
				}
			}
		}

		// 装备名字显示
		if (labName != null)
		{
			bool setID = item.equipmentSetId != 0;
			labName.enabled = true;
			var color = "[" + NGUIText.EncodeColor(setID ? UnityEngine.Color.green : UnityEngine.Color.white) + "]";
			labName.text = color + item.name + "[-]";
			if (showStepLevelAfterName && item.stepLevel > 0)
			{
				labName.text += ColorCodeForStepLevel + " +" + item.stepLevel;
			}
		}
	}
}
