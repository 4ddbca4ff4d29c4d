/*
 * Manages the 3D dungeon map. Children of m_root are stage icons named by dungeon ID; they are
 * registered once and refreshed whenever DungeonDataManager.isDirty is set. Each refresh picks a
 * target stage, lastDungeon, moves the map camera to it, and either places highlight effects and a
 * title mesh on it or parks them far away. Start registers this instance as the manager's uiMng,
 * and Awake stores it in the static instance used by MoveCamera. ShowMap and HideMap toggle the
 * map cover, the award layer and the tab bar together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDungeonMap3D : MonoBehaviour
{
    public Transform m_root;
    public UIDungeonInfo m_uiDungeonInfo;
    public CamScroll mapCamera;
    public Transform curDungeonBackEf;
    public Transform curDungeonFrontEf;
    public Transform curDungeonTxt;
    public Transform prfbFirstPassAward;
    public Transform prfbSpecialBase;

    /// <summary>
    /// The title mesh is offset from the back effect's position by this amount and scaled by
    /// txtScale.
    /// </summary>
    private Vector3 txtOff = new Vector3(0, 0, -1.56f);
    private Vector3 txtScale = new Vector3(1.3f, 1.4f, 1f);
    private List<Icon_Stage> stageLst = new List<Icon_Stage>();

    Icon_Stage lastDungeon;
    DungeonDataManager m_dataMng;
    /// <summary>
    /// Stage icons keyed by dungeon ID, filled once by InitAllDungeons.
    /// </summary>
    Dictionary<int, Icon_Stage> m_dict = new Dictionary<int, Icon_Stage>();

    [SerializeField]
    private UIDungeonManager uiDungeonMng;

    public static UIDungeonMap3D instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A y of 100000 puts a parked effect far outside the camera's view.
    /// </summary>
    Vector3 lastEffectHidePos = new Vector3(0f, 100000f, 0f);	// 最后一关的特效位置。

	void Start ()
    {
        m_dataMng = DungeonDataManager.instance;
        m_dataMng.uiMng = this;

    }
	
	void Update ()
    {
        // The map is rebuilt only when flagged, and the flag is cleared so each change triggers
        // one rebuild. The effects then follow the new target unless that target is already
        // passed.
        if (m_dataMng.isDirty)
        {
            m_dataMng.isDirty = false;

            CreateDungeons();
			ShowLast();
			if (lastDungeon != null && !lastDungeon.myData.IsPassed()) {
				ShowLastEffect();
			} else {
				HideLastEffect();
			}
        }
	}

    /// <summary>
    /// Re-centres the camera on the current target whenever the map is re-enabled.
    /// </summary>
    void OnEnable()
    {
        ShowLast();
    }

    public void ShowMap()
    {
        SafeGameObject.SetActiveSafe(mapCamera.uiMapCover.gameObject, true);
        SafeGameObject.SetActiveSafe(prfbFirstPassAward.parent.gameObject, true);

        if (uiDungeonMng)
        {
            uiDungeonMng.Show();
        }
    }

    public void HideMap()
    {
        SafeGameObject.SetActiveSafe(mapCamera.uiMapCover.gameObject, false);
        SafeGameObject.SetActiveSafe(prfbFirstPassAward.parent.gameObject, false);
        if (uiDungeonMng)
        {
            uiDungeonMng.Hide();
        }
    }

    public Vector3 GetDungeonPosInUI(int _id)
    {
        // Needs a child of m_root named with the ID, and returns that stage's screen position
        // under the map camera.
        Transform t = GetDungeonTransform(_id);

        return mapCamera.camera.WorldToScreenPoint(t.position);

    }

    private Transform GetDungeonTransform(int _id)
    { 
        return m_root.FindChild(""+_id);
    }

    public void OnClickDungeon(int _id)
    {
        Transform t = GetDungeonTransform(_id);
        t.GetComponent<Icon_Stage>().IconDown();
    }

    bool bPosReset = false;
    bool bInitAllDungeons = false;

    /// <summary>
    /// This body runs only once. Each child is lifted 0.1 on world y, because bPosReset is still
    /// false on the first call. Each child is also wired to the award prefab, camera and info
    /// panel, and added to m_dict. A non-numeric name makes int.Parse throw, and a duplicate name
    /// makes Add throw.
    /// </summary>
    private void InitAllDungeons()
    {
        if (!bInitAllDungeons)
        {
            bInitAllDungeons = true;
            Vector3 pos = Vector3.zero;
            foreach (Transform child in m_root)
            {
                if (!bPosReset)
                {
                    pos = child.position;
                    pos.y = pos.y + 0.1f;
                    child.position = pos;
                }

                int id = int.Parse(child.name);
                Icon_Stage icon = child.GetComponent<Icon_Stage>();
                icon.prfbFirstPassAward = prfbFirstPassAward;
                icon.mapCamera = mapCamera.myCamera;
                icon.uiInfo = m_uiDungeonInfo;
                m_dict.Add(id, icon);
            }
        }
    }

    void CreateDungeons()
    {
        stageLst.Clear();

        InitAllDungeons();

        int dgID = (int)m_dataMng.lastDungeonID;
        int nearestAwardDGID = m_dataMng.GetNearestFirstAwardDungeon();

        bool bNoral = DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.NORAML;

        DungeonData dg = null;
        lastDungeon = null;

        DungeonData lastSpecialDungeon = null;
        Icon_Stage iconSpecial = null;

        // A normal stage becomes lastDungeon when its ID equals lastDungeonID. An unlocked special
        // stage, or a hard stage whose linked normal dungeon is passed, becomes lastDungeon when
        // it is unpassed and its templateID is below the best so far in dg. Assignments overwrite
        // each other in loop order. For example, unpassed specials with templateIDs 5 and 3 leave
        // 3 as the target. Separately, iconSpecial keeps the highest templateID among unlocked
        // specials and hard stages with templateID above 0.
        foreach (KeyValuePair<int, Icon_Stage> pair in m_dict)
        {
            int id = pair.Key;
            Icon_Stage icon = pair.Value;
            icon.SetData(id, nearestAwardDGID == id);

            if (icon.myData.difficulty_type == (int)E_DungeonDifficulty.E_DD_Normal)
            {
                if (id == dgID)
                {
                    lastDungeon = icon;
                }
            }
            else if (icon.myData.difficulty_type == (int)E_DungeonDifficulty.E_DD_Special)
            {
                if (icon.myData.templateID > 0 && icon.myData.unlock)
                {
                    if (!icon.myData.IsPassed())
                    {
                        if (dg == null || icon.myData.templateID < dg.templateID)
                        {
                            dg = icon.myData;
                            lastDungeon = icon;
                        }
                    }

                    if (lastSpecialDungeon == null || icon.myData.templateID > lastSpecialDungeon.templateID)
                    {
                        lastSpecialDungeon = icon.myData;
                        iconSpecial = icon;
                    }
                }

            }
            else if (icon.myData.difficulty_type == (int)E_DungeonDifficulty.E_DD_Hard)
            {
                if (icon.myData.templateID > 0)
                {
                    DungeonData noralDG = DungeonDataManager.GetStaticData(icon.myData.linkeddg);
                    if (noralDG.IsPassed())
                    {
                        if (!icon.myData.IsPassed())
                        {
                            if (dg == null || icon.myData.templateID < dg.templateID)
                            {
                                dg = icon.myData;
                                lastDungeon = icon;
                            }
                        }
                    }
                    if (lastSpecialDungeon == null || icon.myData.templateID > lastSpecialDungeon.templateID)
                    {
                        lastSpecialDungeon = icon.myData;
                        iconSpecial = icon;
                    }
                }
            }

            stageLst.Add(icon);

            // First-pass award markers are enabled only on the normal difficulty.
            icon.SetEnableShowFirstPassAward(bNoral);
        }

        if (lastDungeon == null)
        {
            // 如果普通关卡的挑战都完成了去挑战最后一个特殊关卡
            lastDungeon = iconSpecial;
        }

        bPosReset = true;
    }

	/// <summary>
	/// Parks all three effects at lastEffectHidePos instead of deactivating them.
	/// </summary>
	void HideLastEffect() {
		if (curDungeonFrontEf) {
			curDungeonFrontEf.transform.localPosition = lastEffectHidePos;
		}

		if (curDungeonBackEf) {
			curDungeonBackEf.transform.localPosition = lastEffectHidePos;
		}
		
		if (curDungeonTxt) {
			curDungeonTxt.transform.localPosition = lastEffectHidePos;
		}
	}

	public void ShowLast()
    {
        // Without a target, the camera stays where it is.
        if (lastDungeon != null)
        {
            mapCamera.MoveTarget(lastDungeon.transform);
        }
    }
	
	// 移动摄像机对准th
	public static void MoveCamera(Transform t) {
		if (instance) {
			instance.mapCamera.MoveTarget(t);
		}
	}
	
    void ShowLastEffect()
    {
        if (lastDungeon != null)
        {
            // 特效的看似设计为XZ，实际上是在XY平面运行的，聪明才智呀
			float orginZ = curDungeonFrontEf.localPosition.z;
            // A stage at local y = 2.0 puts the front effect at y = 1.875 and the back effect at y
            // = 1.9. Each effect keeps its own z.
            Vector3 pos = lastDungeon.transform.localPosition;
            pos.y = pos.y - 0.125f;
            pos.z = orginZ;
            curDungeonFrontEf.localPosition = pos;

            orginZ = curDungeonBackEf.localPosition.z;
            pos.z = orginZ;
            pos.y = pos.y + 0.025f;
            curDungeonBackEf.localPosition = pos;

            if (curDungeonTxt)
            {
                // The title uses the target's static data, looked up by templateID. It stays
                // parked for special and hard stages, and when no material name exists for that
                // type and unlock state.
                int templateId = lastDungeon.myData.templateID;
                DungeonData dgData = DungeonDataManager.GetStaticData(templateId);
                string txtMaterial = GlobalFunc.GetDungeonTextMaterialByType(dgData.myType, dgData.unlock);
                if (string.IsNullOrEmpty(txtMaterial) || 
                    dgData.difficulty_type == (int)E_DungeonDifficulty.E_DD_Special ||
                    dgData.difficulty_type == (int)E_DungeonDifficulty.E_DD_Hard)
                {
                    curDungeonTxt.transform.localPosition = lastEffectHidePos;
                }
                else
                {
                    // The mesh gets this single material in place of any others. It sits at the
                    // back effect's position shifted by txtOff, which is z minus 1.56.
                    Material Mtxt = PrefabManager.Instance().GetMaterial("Materials", txtMaterial);
                    MeshRenderer mRenderer = curDungeonTxt.GetComponent<MeshRenderer>();
                    List<Material> tMtl = new List<Material>();
                    tMtl.Add(Mtxt);
                    mRenderer.materials = tMtl.ToArray();
                    curDungeonTxt.transform.localPosition = pos + txtOff;
                    curDungeonTxt.transform.localScale = txtScale;
                }



            }
            
        }
    }

    /// <summary>
    /// Only the stages gathered by the last CreateDungeons are refreshed, so the list is empty
    /// before the first rebuild.
    /// </summary>
    public void UpdateAllStage()
    {
        for (int i = 0; i < stageLst.Count; ++i)
        {
            stageLst[i].UpdateFirstPassAward();
        }
    }

}
