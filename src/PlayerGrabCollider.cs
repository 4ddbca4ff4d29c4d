/*
 * While the owning MyPlayer has a grab pending, the first plain enemy entering this trigger that
 * can be grabbed and is accepted by GrabEnemyAtk ends the pending grab.
 */
using UnityEngine;

public class PlayerGrabCollider : MonoBehaviour
{
    private MyPlayer m_myPlayer;
    public Player m_player
    { get; set; }

    private void Awake()
    {
        m_player = GetComponentInParent<Player>();
        // Null when the parent Player is not a MyPlayer, and then triggers are ignored.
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
        if (m_myPlayer && m_myPlayer.GrabStart)
        {
            Enemy pEnemy = other.GetComponent<Enemy>();

            if (pEnemy && pEnemy.m_unitType == enCharacterType.CHAR_TYPE_ENEMY && pEnemy.CanBeGrabed() && m_myPlayer.GrabEnemyAtk(pEnemy))
            {
                m_myPlayer.GrabStart = false;
            }
        }
    }
}
