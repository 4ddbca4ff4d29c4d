using UnityEngine;

/// <summary>
/// Shortcuts to the battle's main objects; the lookups themselves live in ObjectManager.
/// </summary>
public static class Game
{
	public static Convoy myConvoy;

	public static MyPlayer myPlayer { get { return ObjectManager.myPlayer; } }

	public static General myGeneral { get { return ObjectManager.myGeneral; } }

	public static SkillConfigs skillConfigs { get { return ObjectManager.skillConfigs; } }

	public static Camera mainCamera { get { return ObjectManager.mainCamera; } }
}
