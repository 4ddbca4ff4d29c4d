/*
 * Behavior-tree task that reports success on every update with no side effects. Placed as the last
 * child of a selector, it keeps that selector from failing when every earlier branch fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using LitJson;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("任意状态，直接返回成功，在selector子分支有可能全部返回失败的时候挂载这个状态放在最后就可以")]
class AnyState : BaseState
{
    public AnyState()
		: base(){
	}

    public AnyState(string name)
		: base(name){
	}

	public override void OnAwake ()
	{

	}
	
	public override void OnStart ()
	{
	}

	public override TaskStatus OnUpdate ()
	{
		return TaskStatus.Success;
	}
}
