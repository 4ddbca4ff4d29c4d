/*
 * Gives one shared AnimPrefab holding animation roots and a material: the getter first reuses any
 * instance already in the scene, and only when none exists instantiates the Resources prefab.
 */
using UnityEngine;

public class AnimPrefab : MonoBehaviour
{
	private static AnimPrefab mInstance;

	public Transform m_aniManMBasic;

	public Transform m_aniWomenWBasic;

	public Transform m_aniBigMLBasic;

	public Material matEnemyUnderATKTip;

	public static AnimPrefab instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (UnityEngine.Object.FindObjectOfType(typeof(AnimPrefab)) as AnimPrefab);
			}
			if (mInstance == null)
			{
				GameObject original = Resources.Load("Prefab/Common/AnimPrefab") as GameObject;
				GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
				mInstance = gameObject.GetComponent<AnimPrefab>();
			}
			return mInstance;
		}
	}
}
