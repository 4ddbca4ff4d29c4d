/*
 * Runs a pickup that cycles through five effect states every 1.5 seconds and, when the player
 * touches it, grants the reward of the state currently shown and then destroys itself. Awake
 * builds hidden child copies of the fxs prefabs. RandItem_CB advances the shared index m_curIdx
 * and SetFxActive shows only that copy. OnTriggerEnter reads the same index to choose the reward.
 */
using UnityEngine;

public class RandomItem : MonoBehaviour
{
    public Transform[] fxs;

    public Transform[] fxs_b;

    public int m_hpVal = 10;

    public int m_spVal = 30;

    public float m_spaceTime;

    private SphereCollider m_collider;

    private int m_curIdx = -1;

    /// <summary>
    /// Sized to five slots to match the indices 0 to 4 that RandItem_CB cycles through.
    /// </summary>
    private Transform[] m_fxs = new Transform[5];

    private void Awake()
    {
        m_collider = GetComponent<SphereCollider>();
        for (int i = 0; i < fxs.Length; i++)
        {
            m_fxs[i] = Object.Instantiate(fxs[i], base.transform.position, Quaternion.identity) as Transform;
            m_fxs[i].parent = base.transform;
            // Each copy sits 0.01 above the pickup's origin and starts hidden until its turn
            // comes.
            m_fxs[i].localPosition = new Vector3(0f, 0.01f, 0f);
            SafeGameObject.SetActiveSafe(m_fxs[i].gameObject, false);
        }
        m_curIdx = -1;
        // The first switch comes after 1.5 seconds, so until then m_curIdx stays -1 and no effect
        // is visible.
        InvokeRepeating("RandItem_CB", 1.5f, 1.5f);
    }

    private void OnDestory()
    {
        for (int i = 0; i < fxs.Length; i++)
        {
            Object.Destroy(m_fxs[i].gameObject);
        }
    }

    private void RandItem_CB()
    {
        // Wraps after index 4, so the sequence runs 0, 1, 2, 3, 4, 0 and so on.
        if (m_curIdx == 4)
        {
            m_curIdx = -1;
        }
        m_curIdx++;
        SetFxActive(m_curIdx);
    }

    private void SetFxActive(int idx)
    {
        for (int i = 0; i < m_fxs.Length; i++)
        {
            SafeGameObject.SetActiveSafe(m_fxs[i].gameObject, false);
        }
        SafeGameObject.SetActiveSafe(m_fxs[idx].gameObject, true);
    }

    /// <summary>
    /// Only objects on the player layer that carry a MyPlayer component count; anything else passes
    /// through without using up the pickup.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerManager.indexPlayer)
        {
            return;
        }
        MyPlayer myPlayer = other.transform.GetComponent<MyPlayer>();
        if (myPlayer == null)
        {
            return;
        }
        Transform fx = null;
        Vector3 pos = myPlayer.GetCurPos();
        pos.y = myPlayer.GetModHeight();
        string circleFx = string.Empty;
        switch (m_curIdx)
        {
            case 0:
            {
                // Heals a fraction of max HP set by m_hpVal: with 2000 max HP and the default of
                // 10, the player gains 200.
                int maxHp = (int)myPlayer.m_data.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
                myPlayer.OnHp(maxHp / m_hpVal);
                fx = PrefabManager.Instance().Spawn("ef_other_jiaxue_01", pos, Quaternion.identity);
                circleFx = "ef_circle_green_b";
                break;
            }
            case 1:
                fx = PrefabManager.Instance().Spawn("ef_other_jialan_01", pos, Quaternion.identity);
                myPlayer.OnSp(m_spVal);
                circleFx = "ef_circle_blue_b";
                break;
            case 2:
            {
                // Cases 2 and 3 differ only in the buff ID. The effect named in that buff's
                // effectid column is spawned and bound to the player before the buff is added.
                string buffFxName = StaticBuff.Instance().getStr(450073, "effectid");
                Transform buffFx = PrefabManager.Instance().Spawn(buffFxName, myPlayer.GetCurPos(), myPlayer.GetCurRotation());
                Ef_base efBase = buffFx.GetComponent<Ef_base>();
                efBase.m_user = myPlayer.myTransform;
                myPlayer.AddBuffByID(450073, buffFx, null, 1, myPlayer);
                circleFx = "ef_circle_red_b";
                break;
            }
            case 3:
            {
                string buffFxName = StaticBuff.Instance().getStr(450074, "effectid");
                Transform buffFx = PrefabManager.Instance().Spawn(buffFxName, myPlayer.GetCurPos(), myPlayer.GetCurRotation());
                Ef_base efBase = buffFx.GetComponent<Ef_base>();
                efBase.m_user = myPlayer.myTransform;
                myPlayer.AddBuffByID(450074, buffFx, null, 1, myPlayer);
                circleFx = "ef_circle_yellow_b";
                break;
            }
            case 4:
                ComboCtrl.instance.AddCombo(1000);
                circleFx = "ef_circle_orange_b";
                break;
        }
        PrefabManager.Instance().Spawn(circleFx, myPlayer.GetCurPos(), myPlayer.GetCurRotation());
        // Only the heal and SP effects are parented to the player; the buff effects were already
        // bound through m_user.
        if (fx != null)
        {
            fx.parent = myPlayer.myTransform;
        }
        Object.Destroy(base.gameObject);
    }
}
