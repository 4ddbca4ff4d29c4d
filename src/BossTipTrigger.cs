/*
 * A trigger sphere placed under a boss. The first contact in non-Endless levels shows the boss UI
 * after showUIDelay and disables the collider. In Endless levels, contact plays the boss's born
 * sound once instead. The static Show lets other code open the UI for the last started trigger.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class BossTipTrigger : MonoBehaviour
{
    public float camZoomDelay = 0f;
    public int camZoomSpeed = 10;
    public int camZoomFov = 30;

    public short camMoveSpeed = 3;
    public float showUIDelay = 1f;

    private bool isInit = false;

    private Boss mBoss = null;

    private bool isPlaySound = false;

    /// <summary>
    /// Holds the most recently started trigger; Show acts only on it.
    /// </summary>
    private static BossTipTrigger current = null;

    private Boss boss
    {
        get
        {
			if(mBoss == null)
			{
                // The boss is looked up lazily in the parent objects and cached once found.
                mBoss = KMTools.FindInParents<Boss>(gameObject);
			}
            return mBoss;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (LevelData.levelType != GlobalDef.LevelType.Endless)
        {
            if (!isInit)
            {
                Init();
            }
        }
        else
        {
            PlaySound();
        }
    }

    void Init()
    {
        isInit = true;
        SetCamera();
        Invoke("ShowUI", showUIDelay);
        // Disabling the collider stops further OnTriggerStay calls, so the UI is shown once.
        collider.enabled = false;
    }

    void PlaySound()
    {
        if (!isPlaySound)
        {
            isPlaySound = true;
            if (boss)
            {
                BossSounds.Instance.PlayBornSound(boss);
            }
        }
    }

    void SetCamera()
    {
    }

    void ShowUI()
    {
        UIBossCtrl.instance.Show(boss ,this);
    }

	// Use this for initialization
	void Start () {

        collider.isTrigger = true;
        // Forces layer 30 here and again in Update whenever something changes it.
        gameObject.layer = 30;

        current = this;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.layer != 30)
        {
            gameObject.layer = 30;
        }
	}

    public static void Show()
    {
        if (current)
        {
            current.InitAtOnce();
        }
    }

    /// <summary>
    /// Skips the delay: the UI appears immediately and the trigger is turned off.
    /// </summary>
    private void InitAtOnce()
    {
        isInit = true;
        ShowUI();
        collider.enabled = false;
    }
}
