/*
 * When an attackable enemy Character enters this trigger, the owning Player locks it as target and
 * starts a dash attack or a normal attack. It does nothing while that Player is casting a skill,
 * has a grab pending or is already attacking.
 */
using UnityEngine;

public class PlayerAtkCollider : MonoBehaviour
{
	public Player m_player
    { get; set; }

    private void Awake()
    {
        m_player = GetComponentInParent<Player>();
    }

    void Start()
    {
    }

	void Update()
	{
	}
    
    private void OnTriggerEnter(Collider other)
	{
		if (m_player && !m_player.IsSkilling)
		{
            // The cast assumes IsPlayer() is true only for MyPlayer instances.
            if (m_player.IsPlayer() && ((MyPlayer)m_player).GrabStart)
            {
                return;
            }
            Character pCtrl = other.GetComponent<Character>();
			if (pCtrl && m_player.IsEnemy(pCtrl) && pCtrl.CanBeAtk()) 
			{
                if (m_player.GetCurActionState() == enStat.STAT_ACTION_ATK)
                {
                    return;
                }
				m_player.ChangeTarget(pCtrl);

                // The dash attack is used only when the MyPlayer allows it.
                if (m_player.IsPlayer() && ((MyPlayer)m_player).m_canDashAttack == true)
                {
                    m_player.SetCurActionState(enStat.STAT_ACTION_DASHATTACK);
                }
                else
                {
                    m_player.SetCurActionState(enStat.STAT_ACTION_ATK);
                }
			}
		}
    }
}
