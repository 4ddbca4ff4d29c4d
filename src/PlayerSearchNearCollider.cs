/*
 * Lets the local MyPlayer engage on its own. An attackable enemy entering this trigger becomes the
 * target, the player turns to it, takes that facing as its direction and attacks, unless it is
 * already attacking.
 */
using UnityEngine;

public class PlayerSearchNearCollider : MonoBehaviour
{
    private MyPlayer m_myPlayer;
	public Player m_player
    { get; set; }

    private void Awake()
    {
        m_player = GetComponentInParent<Player>();
        m_myPlayer = m_player as MyPlayer;
    }

    void Start()
    {
    }

	void Update()
	{
	}
    
    private void OnTriggerEnter(Collider other)
	{
        // Only a MyPlayer owner reacts.
        if (m_myPlayer)
		{
            Character pCtrl = other.GetComponent<Character>();
			if (pCtrl && m_player.IsEnemy(pCtrl) && pCtrl.CanBeAtk()) 
			{
                if (m_player.GetCurActionState() == enStat.STAT_ACTION_ATK)
                {
                    return;
                }
                // 先锁定，转身，发动攻击

                m_player.ChangeTarget(pCtrl);
                m_player.LookToTarget(pCtrl.transform);
                // The current direction is set after turning, so later movement follows the new
                // facing.
                m_player.SetCurDir(m_player.transform.forward);
                m_player.SetCurActionState(enStat.STAT_ACTION_ATK);
			}
		}
    }

}
