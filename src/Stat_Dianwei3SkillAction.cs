/*
 * Drives a timed charge skill that homes in on a target. Enter stores the target's unit type,
 * fixes the speeds and delays, and activates the weapon's fixed effect with its skill id and user.
 * Each UpdateDelegate adds the frame time to m_delay. Before 0.7 seconds nothing moves; between
 * 0.7 and 4.3 seconds the character turns toward its target and moves after it; at 4.3 seconds it
 * receives a single forward force of 1500 and the effect is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_Dianwei3SkillAction : Stat_SkillAction {
	
	private enCharacterType m_oldCharType;
	private Vector3 m_directionVector;
	private float m_speed;
	private float m_moveSpeed;
	private float m_startDelay;
	private float m_endDelay;
	private float m_delay;
	private Ef_fixed ef_fix;
	private bool m_onlyOne;
	 
	public Stat_Dianwei3SkillAction( Stat_StateManager statMgr) : base(statMgr)
	{
		
	}
	
	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		bool tempReslult = false;
		tempReslult = base.Enter(param,  clearDelegates);
		
		//set parameters
		m_oldCharType=m_char.target.m_unitType;
		m_speed=0.2f;
		m_moveSpeed=0.2f;
		m_startDelay=0.7f;
		m_endDelay=4.3f;
		m_delay=0;
		m_onlyOne=false;
		



		MonWeapon monWeapon=m_char.GetComponentInChildren<MonWeapon>();

		
		Transform fxTrans = monWeapon.fx;
		ef_fix = fxTrans.GetComponent<Ef_fixed>();
		ef_fix.m_skillId = 441103;
		ef_fix.m_user = m_char.transform;
		ef_fix.gameObject.SetActive(true);
		
		
		return tempReslult;
	}
	
	public override bool UpdateDelegate()
	{
		base.UpdateDelegate();
		
		m_delay=m_delay+Time.deltaTime;
		if(m_delay<m_startDelay){
			return true;
		}
		
		if(m_delay>=m_endDelay){
			// m_onlyOne makes the push and the effect deactivation happen once; every later update
			// just returns.
			if(!m_onlyOne){
				m_char.AddRigidBodyForce(m_char.myTransform.forward*1500);
				m_onlyOne=true;
				ef_fix.gameObject.SetActive(false);
			}
			return true;
		}
		
		
		// If the target is gone, dead or disabled, a skill that started against the player stops
		// steering but keeps counting time, and one that started against an attendant retargets
		// the player; other types fall through unchanged.
		if (m_char.target == null || m_char.target.IsDead() || m_char.target.enabled == false) 
		{
			if( m_oldCharType == enCharacterType.CHAR_TYPE_MYPLAYER  )
			{ 
				return true;
			}
			else if (  m_oldCharType == enCharacterType.CHAR_TYPE_ATTENDANT  ) {
				m_char.target=Game.myPlayer;
			}
			
			
		}
		
		m_directionVector = m_char.GetTargetPos() - m_char.GetCurPos();
		// Zeroing y before normalizing keeps both the turn and the movement on the horizontal
		// plane.
		m_directionVector[1] =0;
		m_directionVector.Normalize();
		
		//rotate
		Quaternion curRotationTo = Quaternion.LookRotation(m_directionVector);
		// The lerp factor is deltaTime times 0.2, so at 60 frames per second each frame closes
		// about 0.33 percent of the remaining angle.
		m_char.SetCurRotation( Quaternion.Lerp(m_char.GetCurRotation(), curRotationTo, Time.deltaTime *m_speed) );
		//move
		m_char.Move( m_directionVector, m_moveSpeed );
		return true;
	}
}
