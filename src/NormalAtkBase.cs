/*
 * Drives one character's basic attack combo and the effect instances that go with it. Awake caches
 * the owning Character. LoadEffect must run before any attack or fog call, because it spawns,
 * parents and wires every swing, thrust, punch, splash and fog instance that later code uses.
 * DoAtk first checks that the target lies roughly in front of the unit; if it does not, it sends
 * the unit back to moving and returns 0. Otherwise it advances the combo step cyclically and
 * passes it to UpdateStep, which subclasses override to play that step and return its duration.
 * OnFog reuses small rotating pools of fog effects.
 */
using System;
using UnityEngine;
public class NormalAtkBase : MonoBehaviour
{

    protected Character m_unit;
    protected Character m_target;
    /// <summary>
    /// There are five names, one per step for the default m_totalStep of 5. The last extra name is
    /// empty.
    /// </summary>
    protected string[] ANIM_NAME = { "attack1", "attack2", "attack3", "attack4", "attack5" };
    protected string[] EX_ANIM_NAME = { "1t", "2t", "3t", "4t", string.Empty };
    /// <summary>
    /// -1 means no step has been played yet, so the first DoAtk after a Reset advances to step 0.
    /// </summary>
    private int m_step = -1;
    protected int m_totalStep = 5;
    protected Transform m_transform;
    protected int m_weaponType = 0;

    protected AnimationState m_tmpAttack;
    protected Transform m_efSwing1;
    protected Transform m_efSwingEx1;
    protected Transform m_efSwing2;
    protected Transform m_efThrust;
    protected Transform m_efPlash;
    protected Transform m_efpunch;
    protected Transform m_efRotFog;

    protected Ef_swing1 m_swingScript;
    protected Ef_swing1 m_swingEx1Script;
    protected Ef_swing1 m_swingScript2;
    protected Ef_swing1 m_thrustScript;
    protected Bullet_punch m_punchScript;
    public Ef_splash m_splashScript;
    public Ef_rotfog m_rotfogScript;
    /// <summary>
    /// LoadEffect fills only slots 0 to 2 of each fog array, and OnFog cycles only through those
    /// slots.
    /// </summary>
    protected Transform[] m_aryStepfog = new Transform[4];
    protected Transform[] m_aryChongfog = new Transform[4];
    protected Transform[] m_aryThrustfog = new Transform[4];
    /// <summary>
    /// This is the next slot to use. OnFog kinds 0 and 4 share it, each in its own array, and it
    /// wraps with %3.
    /// </summary>
    private int m_curStepFogCount;
    private int m_curThrustFogCount;
    public enCharacterType m_chaType;

    public int myStep
    {
        set { m_step = value; }
    }

    public void Reset()
    {
        m_step = -1;
    }

    public bool IsStepEnd()
    {
        // True once the last combo index has been played. With m_totalStep 5 that is step 4; with
        // m_step at -1 it is false.
        return m_step >= m_totalStep -1;
    }

    void Awake()
    {
        m_transform = transform;
        m_unit = GetComponent<Character>();
    }


    /// <summary>
    /// Swing and thrust effects are parented to this character so they follow it. Punch, splash and
    /// rotfog stay unparented.
    /// </summary>
    public void LoadEffect(string swingName)
    {
        m_efSwing1 = PrefabManager.Instance().Spawn("ef_swing");
        m_efSwing1.parent = m_transform;

        m_efSwingEx1 = PrefabManager.Instance().Spawn("ef_swing_ex1");
        m_efSwingEx1.parent = m_transform;


        m_efSwing2 = PrefabManager.Instance().Spawn("ef_swing1");
        m_efSwing2.parent = m_transform;
        m_efSwing2.localScale = new Vector3(1.3f, 1.7f, 1.7f);
        
        m_efThrust = PrefabManager.Instance().Spawn("ef_thrust");
        m_efThrust.parent = m_transform;
        m_efThrust.localPosition = new Vector3(0, 0.05f, 0.08f);
        m_efThrust.localRotation = m_transform.rotation;

        m_efpunch = PrefabManager.Instance().Spawn("ef_punch");
        m_efPlash = PrefabManager.Instance().Spawn("ef_splash");
        m_efRotFog = PrefabManager.Instance().Spawn("ef_rotfog");

        // Three instances of each fog type are spawned at (4,4,4). OnFog moves an instance to the
        // character when it is shown.
        for (int i = 0; i < 3; i++)
        {
            m_aryStepfog[i] = PrefabManager.Instance().Spawn("ef_stepfog", Vector3.one*4, this.transform.root.rotation);
            m_aryThrustfog[i] = PrefabManager.Instance().Spawn("ef_thrustfog", Vector3.one*4, Quaternion.identity);
            m_aryChongfog[i] = PrefabManager.Instance().Spawn("ef_stepfog_3", Vector3.one*4, this.transform.root.rotation);
        }

        // One texture from Resources is shared by the two plain swing scripts. The ex swing and
        // the thrust get none here.
        Texture tex = UnityEngine.Resources.Load("Png/Effect/" + swingName) as Texture;

        m_swingScript = m_efSwing1.GetComponent<Ef_swing1>();
        m_swingScript.m_attker = m_transform;
        m_swingScript.SetTexture(tex);

        m_swingScript2 = m_efSwing2.GetComponent<Ef_swing1>();
        m_swingScript2.m_attker = m_transform;
        m_swingScript2.SetTexture(tex);

        m_swingEx1Script = m_efSwingEx1.GetComponent<Ef_swing1>();
        m_swingEx1Script.m_attker = m_transform;

        m_thrustScript = m_efThrust.GetComponent<Ef_swing1>();
        m_thrustScript.m_attker = m_transform;

        m_splashScript = m_efPlash.GetComponent<Ef_splash>();
        m_splashScript.cha1 = m_transform;
        m_splashScript.m_attker = m_transform;

        m_punchScript = m_efpunch.GetComponent<Bullet_punch>();
        m_punchScript.m_attker = m_transform;

        m_rotfogScript = m_efRotFog.GetComponent<Ef_rotfog>();

    }

    /// <summary>
    /// Returns the duration of the step that was started, or 0 if nothing was started. A 0 result
    /// comes from a missing target or unit, or from a target outside the allowed facing, in which
    /// case the unit is switched to STAT_ACTION_MOVE.
    /// </summary>
    public float DoAtk(Character target)
    {
        float dur = 0;
        if(target == null || m_unit == null)        
        {
            return dur;
        }

        m_target = target;
        // Attack collision is turned off before the facing test. Each bail-out path turns it back
        // on, and CancelAtk does so as well.
        m_unit.SetAtkCollision(false);

        // The y component is dropped so the facing test works on the ground plane only, whatever
        // the height difference.
        Vector3 toTargetDir = m_target.GetCurPos() - m_unit.GetCurPos();
        toTargetDir.y = 0;
        float distance = toTargetDir.magnitude;
        toTargetDir.Normalize();

        Vector3 forward = m_unit.GetCurDir();
        if (forward != Vector3.zero)
        {
            float dot = Vector3.Dot(toTargetDir, forward);
            // When the target is farther than 0.2, the dot product must be at least 0.5 (within
            // about 60 degrees of forward). When it is closer, the attack is refused only if dot
            // is below -0.2, meaning the target is clearly behind. Example: at distance 1 a dot of
            // 0.4 is rejected, but at distance 0.1 the same dot is accepted.
            if (distance > 0.2f)
            {
                if (dot < 0.5f)
                {
                    m_unit.SetAtkCollision(true);
                    m_unit.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
                    return 0;
                }
            }
            else if (dot < -0.2f)
            {
                m_unit.SetAtkCollision(true);
                m_unit.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
                return 0;
            }
        }

        // The step cycles through 0 to m_totalStep-1. With 5 steps, the call after step 4 plays
        // step 0.
        m_step = (m_step + 1) % m_totalStep;
        // Random.Range on ints excludes the upper bound, so this yields 0 to 3. The whoosh sound
        // therefore plays about half the time, with variant 0 or 1.
        int randIndex = UnityEngine.Random.Range(0,4);
        if(randIndex<2)
        {
            HeroSounds.Instance.NormalAtkWhoopSound((Player)m_unit, randIndex);
        }
        dur = UpdateStep(m_step);
        return dur;
    }

    /// <summary>
    /// The base implementation plays nothing and reports zero duration.
    /// </summary>
    protected virtual float UpdateStep(int nStep)
    {
        return 0;
    }

    public virtual void CancelAtk()
    {
        m_unit.SetAtkCollision(true);
    }


    /// <summary>
    /// Kind 0 drops a step fog at the character. Kinds 1 and 2 place a thrust fog 0.2 ahead of and
    /// 0.15 above the character's transform or its m_bip01 bone. Kind 4 uses the other step-fog
    /// pool. Any other value does nothing.
    /// </summary>
    public void OnFog(int _kind = 0)
    {
        switch(_kind)
        {
            case 0:
                m_aryStepfog[m_curStepFogCount].gameObject.active = true;
                m_aryStepfog[m_curStepFogCount].position = m_transform.position;
                m_aryStepfog[m_curStepFogCount].rotation = m_transform.rotation;
                m_curStepFogCount = (m_curStepFogCount + 1)%3;
                break;
            case 1:
                m_aryThrustfog[m_curThrustFogCount].gameObject.active = true;
                m_aryThrustfog[m_curThrustFogCount].position = m_transform.position+m_transform.forward*0.2f + Vector3.up*0.15f;
                // Aligning the fog's up axis with forward and then spinning it by a random angle
                // around forward gives each puff a different roll.
                m_aryThrustfog[m_curThrustFogCount].up = m_transform.forward;
                m_aryThrustfog[m_curThrustFogCount].RotateAround(m_transform.forward, UnityEngine.Random.Range(0, 360));

                m_curThrustFogCount = (m_curThrustFogCount + 1)%3;
                break;
            case 2:
                m_aryThrustfog[m_curThrustFogCount].gameObject.active = true;
                m_aryThrustfog[m_curThrustFogCount].position = m_unit.m_bip01.position + m_unit.m_bip01.forward * 0.2f + Vector3.up * 0.15f;
                m_aryThrustfog[m_curThrustFogCount].up = m_unit.m_bip01.forward;
                m_aryThrustfog[m_curThrustFogCount].RotateAround(m_unit.m_bip01.forward, UnityEngine.Random.Range(0, 360));

                m_curThrustFogCount = (m_curThrustFogCount + 1) % 3;
                break;
            case 4:
                m_aryChongfog[m_curStepFogCount].gameObject.active = true;
                m_aryChongfog[m_curStepFogCount].position = m_transform.position;
                m_aryChongfog[m_curStepFogCount].rotation = m_transform.rotation;
                m_curStepFogCount = (m_curStepFogCount + 1)%3;
                break;
        }
    }
}
