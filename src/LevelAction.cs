/*
 * Serializable wrapper holding the list of action strings given to its constructor.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelAction{
	[SerializeField] public List<string> action = new List<string>();
    public LevelAction(List<string> objs)
    {
        action = objs;
        if(action == null)
            Debuger.Log("action is null /??????????");
    }
}
