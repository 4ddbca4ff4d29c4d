// Stand-in for the Behavior Designer runtime: the task base classes, their status and attributes, and the shared variables.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus { Inactive, Failure, Success, Running }

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskDescriptionAttribute : Attribute
	{
		public readonly string Description;
		public TaskDescriptionAttribute(string description) { Description = description; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskCategoryAttribute : Attribute
	{
		public readonly string Category;
		public TaskCategoryAttribute(string category) { Category = category; }
	}

	// One node of a tree; the BehaviorTree binds it to its GameObject before OnAwake.
	public abstract class Task
	{
		protected GameObject gameObject;
		protected Transform transform;

		internal void Bind(Behavior owner)
		{
			gameObject = owner.gameObject;
			transform = owner.transform;
		}

		public virtual void OnAwake() { }
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
		public virtual void OnEnd() { }
		public virtual void OnCollisionEnter(Collision collision) { }

		protected T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public abstract class Action : Task { }

	public abstract class Conditional : Task { }
}

namespace BehaviorDesigner.Runtime
{
	public abstract class SharedVariable
	{
		public abstract void SetValue(object value);
	}

	public abstract class SharedVariable<T> : SharedVariable
	{
		protected T mValue;
		public T Value { get { return mValue; } set { mValue = value; } }
		public override void SetValue(object value) { mValue = (T)value; }
	}

	public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float v) { return new SharedFloat { mValue = v }; } }
	public class SharedBool : SharedVariable<bool> { public static implicit operator SharedBool(bool v) { return new SharedBool { mValue = v }; } }
	public class SharedVector3 : SharedVariable<Vector3> { public static implicit operator SharedVector3(Vector3 v) { return new SharedVector3 { mValue = v }; } }
	public class SharedTransform : SharedVariable<Transform> { public static implicit operator SharedTransform(Transform v) { return new SharedTransform { mValue = v }; } }
}
