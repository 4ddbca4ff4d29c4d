using UnityEngine;

//界面特效: 重新播放子物体上的粒子
public class Ef_Particle : MonoBehaviour
{
	public void Play()
	{
		// The object is activated first, because particles on an inactive object do not play.
		gameObject.SetActive(true);
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
		{
			ps.Play();
		}
	}
}
