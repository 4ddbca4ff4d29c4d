/*
 * Plays a three-part grab attack. Enter validates "grab_animation_id", turns the character to face
 * away from the "grab_enemy" position, resets and sleeps the rigidbody, disables the sphere and
 * grab colliders, makes it invincible, and idles the general with its AI ended. SetAnimationName
 * fills the three clip names for the attack type and zooms the player camera. The first clip plays
 * and the other two are queued, with timers at their cumulative lengths for the hit effect and the
 * end. AnimationEnd_CB may heal, sets the finish flag and picks idle or move; ExitDelegate
 * re-enables the sphere collider, drops invincibility and restarts the general's AI.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_GrabAtkAction : Stat_BaseAction {
	
	private string[] aniName = new string[3];
	
	private bool m_isFinish;
	
	private int m_animationIndex = -1;
	
	
	public Stat_GrabAtkAction( Stat_StateManager statMgr) : base(statMgr) {
	}
	
	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		// A missing key or an id of -1 fails before base.Enter runs, leaving the character
		// untouched; "grab_enemy" is unboxed below without a check, so it must also be present.
		if( param == null || param.Count <=0 || !param.ContainsKey("grab_animation_id")  )
		{
			Debug.LogError("param is error");
			return false;
		}
		m_isFinish = false;
		m_animationIndex = -1;
		m_animationIndex =(int)param["grab_animation_id"];
		if(m_animationIndex == -1)
		{
			Debug.LogError("AnimationIndex is error");
			return false;
		}
		Vector3 enemyPos=(Vector3)param["grab_enemy"];
		// Points from the enemy to this character, so assigning it to forward turns the character
		// away from the enemy.
		Vector3 direction=m_char.transform.position-enemyPos;
		
		
		base.Enter(param,  clearDelegates);
		
		m_char.ResetRigidBody();
		m_char.rigidbody.Sleep();
		m_char.SetAtkCollision(false);
		m_char.SetAtkCollision(true);

		m_char.transform.forward = direction.normalized;
		m_char.GetComponent<SphereCollider>().enabled = false;
		
		m_char.invincible = true;
		
		m_char.SetGrabColliderEnabled(false);
		
		if( Game.myGeneral != null )
		{
			// The general's invincibility and AI are changed only when it has character data;
			// ExitDelegate uses the same check to undo them.
			CharacterData cd = (Game.myGeneral as Character).m_data;
			if( cd != null )
			{
				//副将也处于无敌状态
				Game.myGeneral.invincible = true; 
				
				if( Game.myGeneral.IsDead() == false)
				{
					Game.myGeneral.SetCurActionState(enStat.STAT_ACTION_IDLE, null, true, false);
				}
				Game.myGeneral.EndAI(true);
			}
		}
		
		SetAnimationName(m_animationIndex);
		AnimationState nextState=null;
		float tempAniLength=0;
		if(aniName[0]!=string.Empty){
			m_char.m_animation.Play(aniName[0]);
			// Clip length is divided by speed to give playback seconds: a 2 second clip at speed 2
			// adds 1 second.
			tempAniLength=tempAniLength+m_char.m_animation[aniName[0]].length/m_char.m_animation[aniName[0]].speed;
		}
		// Each later clip is queued with CompleteOthers so it starts after the previous one, and
		// the running sum makes each timer fire at a cumulative end. Example: clips of 1.0, 0.5
		// and 0.8 seconds at speed 1 put the hit timer at 1.5 and the end timer at 2.3 seconds.
		for(int i=1;i<aniName.Length;i++){
			nextState=m_char.m_animation.PlayQueued(aniName[i],QueueMode.CompleteOthers);
			nextState.speed = (m_char.m_animation[aniName[i]].speed);
			tempAniLength=tempAniLength+nextState.length/nextState.speed;
			
			if(i==1)
			{
				// Only HITBANG1_GRAB, COMBO_ATK_KILL and MONSTER_BLOODTAKE get the hit effect,
				// timed at the end of the second clip.
				if (m_animationIndex == (int)GlobalDef.AtkType.HITBANG1_GRAB || m_animationIndex == (int)GlobalDef.AtkType.COMBO_ATK_KILL || m_animationIndex == (int)GlobalDef.AtkType.MONSTER_BLOODTAKE)
				{
					//在第一帧调用会把第一帧的动作盖掉了
					m_statMgr.AddTimer( tempAniLength, PlayHitFx_CB);
				}
			}
			else
			{
				m_statMgr.AddTimer( tempAniLength, AnimationEnd_CB);
			}
		}
		
		
		
		return true;
	}
	
	public override bool CanTransition(enStat stat )
	{
		if( stat == enStat.STAT_ACTION_DEAD )
		{
			return true;
		}
		
		// m_isFinish is set only by AnimationEnd_CB, so until the last clip ends only death can
		// interrupt the grab.
		if( m_isFinish)
		{
			return true;
		}
		
		return false;
	}
	
	protected bool PlayHitFx_CB(params object[] param)
	{
		HitFx();
		return false;
	}
	protected bool AnimationEnd_CB(params object[] param)
	{
        // 如果抓取人能吸血做以下处理
        if (m_char.bNeedAddHpAfterGrab)
        {
            Transform ef_tran = PrefabManager.Instance().Spawn("ef_other_jiaxue_01", m_char.transform.position, Quaternion.identity);
            // With the buff, max HP is scaled by 1 plus the buff percent and then raised by its
            // truncated num: 1000 with 0.2 and 50 gives 1250. The heal is that value times the
            // global parameter float, truncated to int, and the spawned effect is parented to the
            // character.
            float maxHp = m_char.GetDataMaxPro(2);
            if (m_char.m_data.HasBuffState((int)Character.BufferState.Immunization_To_Lethality))
            {
                BufferParams bufferParam = m_char.m_data.getStateParam((int)Character.BufferState.Immunization_To_Lethality);
                maxHp = (int)(maxHp * (1 + bufferParam.percent) + (int)bufferParam.num);
            }
            m_char.OnHp((int)(maxHp * StaticGlobal_parameter.Instance().getFloat(850047, "parameter")));            
            ef_tran.parent = m_char.transform;
        }
        
        
		m_isFinish = true;
		m_char.StopAnimation(); 
		// In guide module 1 up to step 4 the grab always ends in idle; otherwise
		// normalAtkEnableMove chooses between move and idle.
		if(MonoInstancePool.getInstance<GuideLocalData>().curGuideModule==1 && MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep <= 4)
		{
			SetCurActionState(enStat.STAT_ACTION_IDLE , null, false, false);
		}
		else if( m_char.normalAtkEnableMove==true)
		{
			SetCurActionState(enStat.STAT_ACTION_MOVE , null, false, false);
		}
		else
		{
			SetCurActionState(enStat.STAT_ACTION_IDLE , null, false, false);
		}
		return false;
	}
	
	public override bool ExitDelegate()
	{
		m_char.GetComponent<SphereCollider>().enabled = true;
		m_char.invincible = false;
		m_char.SetGrabColliderEnabled(false);

		Debug.Log("退出GrabAtk状态");
		
		if( Game.myGeneral != null )
		{
			CharacterData cd = (Game.myGeneral as Character).m_data;
			if( cd != null )
			{
				Game.myGeneral.invincible = false; 
				Game.myGeneral.StartAI();
			}
		}
		
		return true;
	}
	
	
	private void SetAnimationName( int aniIndex )
	{
		// disCalTime is the third argument of the camera zoom. An unmatched index only logs an
		// error, leaving disCalTime at 0 and aniName holding whatever names it had before.
		float disCalTime=0;
		switch(aniIndex)
		{
			case (int)GlobalDef.AtkType.COMBO_ATK_BATCK:
				{
				disCalTime=1.6f;
			
				aniName[0] = "grab10"; 
				aniName[1] = "grab10_finish";
				aniName[2] = "grab10_finish2";
				}
				break;
			case (int)GlobalDef.AtkType.MONSTER_BLOODTAKE:
				{
				disCalTime=1.6f;
			
				aniName[0] = "grab11"; 
				aniName[1] = "grab11_finish";
				aniName[2] = "grab11_finish2";
				}
			break;
			
			case (int)GlobalDef.AtkType.COMBO_ATK_KILL:
				{
				disCalTime=2.0f;
			
				aniName[0] = "grab12";  
				aniName[1] = "grab12_finish"; 
				aniName[2] = "grab12_finish2";
				}
				break;
				
			case (int)GlobalDef.AtkType.COMBO_ATK_NORMAL:
				{
				disCalTime=1.6f;
			
				aniName[0] = "grab20";  
				aniName[1] = "grab20_finish";
				aniName[2] = "grab20_finish2";
				}
				break;
			case (int)GlobalDef.AtkType.HITBANG1_GRAB:
				{
				disCalTime=1.6f;
			
				aniName[0] = "grab21";  
				aniName[1] = "grab21_finish";
				aniName[2] = "grab21_finish2";
				}
				break;
			case (int)GlobalDef.AtkType.HITBANG2_GRAB:
				{
				disCalTime=3.0f;
			
				aniName[0] = "grab22";  
				aniName[1] = "grab22_finish";
				aniName[2] = "grab22_finish2";
				}
				break;
			case 6: {
					disCalTime=1.2f;
				
					aniName[0] = "grab30";  
					aniName[1] = "grab30_finish";
					aniName[2] = "grab30_finish2";

					break;
					}
			default:
				{
					Debug.LogError("进入了奇怪的地方 = = 查bug吧骚年");
				}
				break;
		}
		
		// The zoom applies only when the grabbing character is a MyPlayer; HitFx makes the same
		// check before calling SuperSkillHit.
		MyPlayer tempPlayer = this.m_char as MyPlayer;
		if( tempPlayer != null )
		{
			//屏幕扭曲
			tempPlayer.m_camScript.ZoomIn(5, 13, disCalTime);
		}
	}
	
	private void HitFx()
	{
		MyPlayer tempPlayer = this.m_char as MyPlayer;
		if( tempPlayer != null )
		{
			tempPlayer.SuperSkillHit();
		}
		
	}

}
