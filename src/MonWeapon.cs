using UnityEngine;

//武器模型: fx 为武器上的技能特效, current_blade 为刀身(刀尖朝 forward)
public class MonWeapon : MonoBehaviour
{
	public Transform fx;
	public Transform current_blade;
}
