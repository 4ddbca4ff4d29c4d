using UnityEngine;

/// <summary>
/// My player's state corner: plays the kill sound.
/// </summary>
public class UIPlayerState : MonoBehaviour
{
	private static UIPlayerState self;
	public AudioClip enemyDeadSound;

	void Awake()
	{
		self = this;
	}

	public static void PlayEnemyDead()
	{
		if (self && self.enemyDeadSound)
			NGUITools.PlaySound(self.enemyDeadSound, UserData.instance.soundVolome);
	}
}
