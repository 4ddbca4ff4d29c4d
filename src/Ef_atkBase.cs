/*
 * Holds only a rising-attack flag and an attacker transform, with no behaviour.
 */
using UnityEngine;

public class Ef_atkBase : MonoBehaviour
{
	public bool m_attackRising = false;
	public Transform m_attker;
}
