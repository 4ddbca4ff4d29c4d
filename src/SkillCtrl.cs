/*
 * Tracks a skill-stone count between 0 and 8, stored as an ObscuredInt, and notifies subscribers
 * whenever it changes. With isIncessant set, Awake fills the count, and checks and costs always
 * succeed without spending anything.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SkillCtrl : MonoBehaviour
{
	public delegate void DelOnSkillStone(int count);

	private const int maxStone = 8;

	private SkillCtrl.DelOnSkillStone eventOnSkillStone;

	private static SkillCtrl mInstance;

	public bool isIncessant = true;

	private ObscuredInt mSkillStone = 1;

	private ObscuredInt skillStone
	{
		get
		{
			return mSkillStone;
		}
		set
		{
			// Clamps to 0..8 and fires the event only on a real change: at 7, adding 3 stores 8
			// and notifies; at 8, adding more does nothing.
			if ((int)mSkillStone != Mathf.Clamp((int)value, 0, maxStone))
			{
				mSkillStone = value;
				mSkillStone = Mathf.Clamp((int)mSkillStone, 0, maxStone);
				if (eventOnSkillStone != null)
				{
					int count = (int)mSkillStone;
					eventOnSkillStone(count);
				}
			}
		}
	}

	public static SkillCtrl instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (UnityEngine.Object.FindObjectOfType(typeof(SkillCtrl)) as SkillCtrl);
				if (mInstance == null)
				{
					GameObject gameObject = new GameObject("Skill_Ctrl");
					mInstance = gameObject.AddComponent<SkillCtrl>();
				}
			}
			return mInstance;
		}
	}

	private void Awake()
	{
		if (isIncessant)
		{
			skillStone = maxStone;
		}
	}

	public void LoginEventOnSkillStone(SkillCtrl.DelOnSkillStone method)
	{
		if (method != null)
		{
			eventOnSkillStone += method;
			int count = (int)skillStone;
			// A new subscriber gets the current count at once, so it need not wait for a change.
			method(count);
		}
	}

	public bool HasStone(int count)
	{
		if (isIncessant)
		{
			return true;
		}
		return (int)skillStone >= count;
	}

	public bool CostStone(int count)
	{
		if (isIncessant)
		{
			return true;
		}
		if (HasStone(count))
		{
			// HasStone has already passed, so the result stays at or above zero.
			skillStone = (int)skillStone - count;
			return true;
		}
		return false;
	}

	public void AddStone(int count = 1)
	{
		if (!isIncessant)
		{
			skillStone = (int)skillStone + count;
		}
	}

	public bool IsFull()
	{
		return (int)skillStone >= maxStone;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void KMDebug()
	{
		Debug.Log(" skill stone ++");
		skillStone = (int)skillStone + 10;
	}
}
