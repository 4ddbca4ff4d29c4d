using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's road: way points in the order escorts and patrolling bosses walk them.
/// </summary>
public class LevelWayCtrl : MonoBehaviour
{
	public List<LevelWayPoint> wayPoints = new List<LevelWayPoint>();
}
