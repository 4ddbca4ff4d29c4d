/*
 * Caches the AIPrefab component of a Resources prefab on first access, so the three assigned
 * behavior-tree assets can be read from anywhere.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class AIPrefab : MonoBehaviour
{
	public ExternalBehavior pvpHeroAI;

	public ExternalBehavior pvpGeneralAI;

	public ExternalBehavior patrolBossAI;

	private static AIPrefab aiPrefab;

	public static AIPrefab Get
	{
		get
		{
			if (aiPrefab == null)
			{
				// The loaded prefab is not instantiated, so the cached component belongs to the
				// prefab asset itself.
				GameObject gameObject = Resources.Load("Prefab/Common/AIPrefab") as GameObject;
				aiPrefab = gameObject.GetComponent<AIPrefab>();
			}
			return aiPrefab;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
