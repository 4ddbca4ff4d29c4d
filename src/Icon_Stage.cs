/*
 * Draws one stage marker on the dungeon map and lets it be tapped to open the stage info window.
 * SetData is the entry point: it reads the current difficulty mode from DungeonDataManager and
 * then builds or refreshes three lazily created child parts (icon, base and mask) plus a row of
 * pooled star objects. In normal mode it can also schedule a first-pass reward label, which Update
 * shows on a later frame. UpdateFirstPassAward can re-place that label by projecting a point near
 * the marker from the map camera into the UI camera. mapCamera and prfbFirstPassAward must be
 * assigned by the owner before the label can appear.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

// 关卡地图上的 icon
public class Icon_Stage : MonoBehaviour
{
    public int _index = 0;
    public int _kind = 0;
    public int _play = 0;
    string _name;
    bool _isclear = false;
    /// <summary>
    /// Dungeon id actually displayed and opened by IconDown; equals the map id in normal mode, but
    /// is the mapped special or hard dungeon id in those modes.
    /// </summary>
    int m_templateID;

    // 首通奖励的 icon
    Transform firstPassAward;
    /// <summary>
    /// Template the first-pass reward label is cloned from; the clone is created under the same
    /// parent as this template.
    /// </summary>
    public Transform prfbFirstPassAward { get; set; }
    public Camera mapCamera { get; set; } // 地图摄像机 就是那个mapcamera
    public Camera curUICamera { get; set; } // UI的相机 这个其实和嵌入是有关系的
    Vector3 referencePos; // 在周围建筑坐标系下的固定位置
    public UIDungeonInfo uiInfo { get; set; } // 信息窗口

    // 几个缓存的物体 关卡 设计了icon
    Transform myTransform;
    Transform myBase;
    Transform myIcon;
    Transform myMask;

    /// <summary>
    /// Data of the dungeon this marker currently stands for, following the same mode mapping as
    /// m_templateID.
    /// </summary>
    DungeonData m_data;

    // 层级的问题 碰撞的问题
    Vector3 NORMAL_COLLIDER_CENTER = new Vector3(0f, -0.05f, 0f);
    /// <summary>
    /// Boss stages move the sphere collider up; Awake applies the normal center, and SetData moves
    /// it only for boss stages.
    /// </summary>
    Vector3 BOSS_COLLIDER_CENTER = new Vector3(0f, 0.1f, 0f);
    float colliderRadius = 0.15f;
    /// <summary>
    /// Extra offset added to every star position in SetStar2; it stays at zero in this code.
    /// </summary>
    Vector3 parentOff = Vector3.zero;

    /// <summary>
    /// Local placements for the child parts; boss icons sit higher and further along z than plain
    /// icons.
    /// </summary>
    Vector3 ICON_POS = new Vector3(0f, 0f, 0.04f);
    Vector3 ICON_SCALE = new Vector3(1.5f, 1.5f, 1f);
    Vector3 ICON_POS_BOSS = new Vector3(0f, 0.1f, 0.6f);
    Vector3 ICON_SCALE_BOSS = new Vector3(1.3f, 1.573f, 1f);
    Vector3 BASE_SCALE = new Vector3(1.55f, 1f, 1f);
    Vector3 BASE_SCALE_HALF = new Vector3(0.93f, 0.6f, 1f);
    Vector3 BASE_POS = new Vector3(0f, -0.1f, 0f);
    Vector3 MASK_POS = new Vector3(0f, 0.1f, 0.8f);
    Vector3 MASK_POS_SPECIAL = new Vector3(0.03f, 0.1f, 0.8f);
    Vector3 MASK_SCALE = new Vector3(1.6f, 1.94f, 1f);
    Vector3 MASK_SCALE_SPECIAL = new Vector3(2f, 2.2f, 1f);


    /// <summary>
    /// Stars currently placed by the last SetStar or SetStar2 call.
    /// </summary>
    List<GameObject> starLst = new List<GameObject>();
    /// <summary>
    /// Filled-star objects reused across refreshes; starBgPool holds the empty-slot variants, so
    /// stars are shown and hidden rather than recreated.
    /// </summary>
    List<GameObject> starPool = new List<GameObject>();
    List<GameObject> starBgPool = new List<GameObject>();

    bool bEnableShowFirstPassAward = false; // 用于控制 首通奖励的显示
    /// <summary>
    /// Set by SetData in normal mode when the label should be considered; Update clears it after
    /// one attempt, so each SetData triggers at most one show.
    /// </summary>
    bool bNeedShowFirstPassAward = false;
    /// <summary>
    /// Countdown before the scheduled label appears; SetData sets it to 0, so it fires on the first
    /// Update where showing is enabled.
    /// </summary>
    float tmpTime = -1f;

    /// <summary>
    /// Opens the info window for m_templateID, so in special or hard mode the window gets the
    /// mapped dungeon, not the map slot id.
    /// </summary>
    public void IconDown()
    {
        if (uiInfo)
        {
            uiInfo.SetData(m_templateID);
            uiInfo.Show();
        }
    }

    // 自己的数据 data public
    public DungeonData myData
    {
        get { return m_data; }
    }

    // 设置数据
    public void SetData(int _id, bool bShowFirstAward = false)
    {
        // Cleared first so a refresh that lands in special or hard mode cannot reuse a pending
        // label request.
        bNeedShowFirstPassAward = false;

        // The boss check here uses the map id itself, even in special or hard mode.
        int bossId = StaticDungeon.Instance().getInt(_id, "boss_id");
        if (bossId > 0)
        {
            SphereCollider sc = collider as SphereCollider;
            sc.center = BOSS_COLLIDER_CENTER;
        }

        // Icon, base and mask each decide on their own whether to show, all from the same id and
        // mode.
        SetIcon(_id, bShowFirstAward);
        SetBase(_id, bShowFirstAward);
        SetMask(_id, bShowFirstAward);

        // no star
        if (firstPassAward)
        {
            // Any existing reward label is hidden; it only comes back through Update or
            // SetEnableShowFirstPassAward.
            SafeGameObject.SetActiveSafe(firstPassAward.gameObject, false);
        }

        collider.enabled = true;

        DungeonData dungeon = DungeonDataManager.GetStaticData(_id);
        // Special mode: stars and tapping are available only when the mapped dungeon has a boss
        // and the normal dungeon on this slot is passed; otherwise the collider is disabled and
        // SetStar2(0) hides every star.
        if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.SPECIAL)
        {
            m_templateID = DungeonDataManager.GetSpecialDungeonId(_id);

            int _sbossId = StaticDungeon.Instance().getInt(m_templateID, "boss_id");
            DungeonData _sdungeon = DungeonDataManager.GetStaticData(m_templateID);

            if (_sbossId > 0 && dungeon.IsPassed())
            {
                SetStar2((int)_sdungeon.star);
            }
            else
            {
                collider.enabled = false;
                SetStar2(0);
            }

            m_data = _sdungeon;
        }
        else if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.HARD)
        {
            // Hard mode works like special mode, except that the pass check uses the normal
            // dungeon linked from the hard dungeon data rather than the map slot's own dungeon.
            m_templateID = DungeonDataManager.GetHardDungeonId(_id);

            int _hbossId = StaticDungeon.Instance().getInt(m_templateID, "boss_id");
            DungeonData _hdungeon = DungeonDataManager.GetStaticData(m_templateID);
            DungeonData linkedNormalData = DungeonDataManager.GetStaticData(_hdungeon.linkeddg);

            if (_hbossId > 0 && linkedNormalData.IsPassed())
            {
                SetStar2((int)_hdungeon.star);
            }
            else
            {
                collider.enabled = false;
                SetStar2(0);
            }

            m_data = _hdungeon;
        }
        else
        {
            // Normal mode: tapping follows unlock alone, but stars and the label schedule also
            // apply when bShowFirstAward forces a locked stage to be drawn.
            m_templateID = _id;

            collider.enabled = (bool)dungeon.unlock; // 不开组件了 关掉双保险

            if (dungeon.unlock || bShowFirstAward)
            {
                SetStar2((int)dungeon.star);

                bNeedShowFirstPassAward = true;
                tmpTime = 0f;
            }

            m_data = dungeon;
        }
    }

    /// <summary>
    /// Replaces all of the renderer's materials with one shared material from PrefabManager; when a
    /// texture name is given, it is set through renderer.material, which in Unity gives this
    /// renderer its own copy, so the shared material keeps its texture.
    /// </summary>
    void ChangeMaterials(Transform trans, string materialName, string newTexture = null)
    {
        Material _material = PrefabManager.Instance().GetMaterial("Materials", materialName); // 共享的材质
        MeshRenderer _render = trans.GetComponent<MeshRenderer>();
        List<Material> _tmaterials = new List<Material>();
        _tmaterials.Add(_material);
        _render.materials = _tmaterials.ToArray();

        if (newTexture != null) // icon 应该还是要改的
        {
            Texture _texture = PrefabManager.Instance().GetTexture("Png/UIDungeon", newTexture);
            _render.material.SetTexture("_MainTex", _texture);
        }
    }

    // hide show render
    void ChangeMyRenderQueue(GameObject obj, int iValue)
    {
        // Adds the ChangeFxRenderQueue component on first use and then reapplies the value;
        // bOnEnableUpdate asks it to apply the value again when the object is re-enabled.
        ChangeFxRenderQueue fxRenderQueue = obj.GetComponent<ChangeFxRenderQueue>();
        if (fxRenderQueue == null)
        {
            fxRenderQueue = obj.AddComponent<ChangeFxRenderQueue>();
        }

        fxRenderQueue.Val = iValue;
        fxRenderQueue.bOnEnableUpdate = true;
        fxRenderQueue.setRenderQueue(iValue);
    }

    // set show hide
    void SetIcon(int _id, bool bShowFirstAward)
    {
        // Created once per marker and then reused; later calls only change placement, material and
        // visibility.
        if (myIcon == null)
        {
            GameObject _icon = PrefabManager.Instance().GetPrefab("Prefab/UI/MainCity", "dungeonIcon");
            GameObject _newIcon = Instantiate(_icon) as GameObject;
            myIcon = _newIcon.transform;
            myIcon.parent = myTransform;
            myIcon.localRotation = Quaternion.identity;
        }

        // icon
        bool bUseIcon = false;
        DungeonData dungeon = DungeonDataManager.GetStaticData(_id);
        // In special and hard mode only boss stages get an icon; any other stage, including one
        // whose mapped id is not positive, leaves bUseIcon false and the icon hidden.
        if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.SPECIAL)
        {
            int sId = DungeonDataManager.GetSpecialDungeonId(_id);
            if (sId > 0)
            {
                int bossId = StaticDungeon.Instance().getInt(sId, "boss_id");
                if (bossId > 0)
                {
                    myIcon.localPosition = ICON_POS_BOSS;
                    myIcon.localScale = ICON_SCALE_BOSS;
                    SafeGameObject.SetActiveSafe(myIcon.gameObject, true);

                    bUseIcon = true;

                    string bossRes = StaticMonster_boss.Instance().getStr(bossId, "tip_res");
                    // With a tip_res of 12, a passed stage shows texture BOSS_TX_12 and an
                    // unpassed one shows BOSS_HTX_12_1.
                    string pngName = dungeon.IsPassed() ? "BOSS_TX_{0}" : "BOSS_HTX_{0}_1";
                    string realPngName = string.Format(pngName, bossRes);

                    ChangeMaterials(myIcon, "dungeonIconBoss1", realPngName);
                }
            }
        }
        else if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.HARD)
        {
            int hId = DungeonDataManager.GetHardDungeonId(_id);
            if (hId > 0)
            {
                int bossId = StaticDungeon.Instance().getInt(hId, "boss_id");
                if (bossId > 0)
                {
                    myIcon.localPosition = ICON_POS_BOSS;
                    myIcon.localScale = ICON_SCALE_BOSS;
                    SafeGameObject.SetActiveSafe(myIcon.gameObject, true);

                    bUseIcon = true;

                    string bossRes = StaticMonster_boss.Instance().getStr(bossId, "tip_res");

                    DungeonData hdungeon = DungeonDataManager.GetStaticData(hId);
                    DungeonData linkedNormalData = DungeonDataManager.GetStaticData(hdungeon.linkeddg);

                    string pngName = linkedNormalData.IsPassed() ? "BOSS_TX_{0}" : "BOSS_HTX_{0}_1";
                    string realPngName = string.Format(pngName, bossRes);

                    ChangeMaterials(myIcon, "dungeonIconBoss1", realPngName);
                }
            }
        }
        else if (dungeon.unlock || bShowFirstAward)
        {
            // Normal mode draws the icon when the stage is unlocked, or when it is locked but
            // forced by bShowFirstAward.
            SafeGameObject.SetActiveSafe(myIcon.gameObject, true);

            bUseIcon = true;

            int bossId = StaticDungeon.Instance().getInt(_id, "boss_id");
            if (bossId != 0)
            {
                myIcon.localPosition = ICON_POS_BOSS;
                myIcon.localScale = ICON_SCALE_BOSS;

                // BOSS_HTX_XXX_YYY 从静态表获得
                string bossRes = StaticMonster_boss.Instance().getStr(bossId, "tip_res");

                string pngName = "BOSS_TX_";
                // A locked but forced boss stage gets the grey variant: BOSS_HTX_ plus tip_res
                // plus _1, instead of BOSS_TX_ plus tip_res.
                if (!dungeon.unlock) // 灰白状态
                {
                    bossRes += "_1";
                    pngName = "BOSS_HTX_";
                }

                ChangeMaterials(myIcon, "dungeonIconBoss1", pngName + bossRes); // 整合 放shader
            }
            else
            {
                myIcon.localPosition = ICON_POS;
                myIcon.localScale = ICON_SCALE;

                // Non-boss stages take a material chosen by dungeon type and unlock state, and
                // keep that material's own texture.
                string mtlName = GlobalFunc.GetDungeonMaterialByType(dungeon.myType, (bool)dungeon.unlock);
                ChangeMaterials(myIcon, mtlName, null);
            }
        }

        // Base 750, icon 800 and mask 850 give the three parts rising render queue values.
        if (bUseIcon)
        {
            ChangeMyRenderQueue(myIcon.gameObject, 800);
        }
        else
        {
            SafeGameObject.SetActiveSafe(myIcon.gameObject, bUseIcon);
        }
    }
    // set show hide 大同小异
    void SetBase(int _id, bool bShowFirstAward)
    {
        // Same pattern as SetIcon, but in special and hard mode the base is shown for every stage.
        // The scale is reset to BASE_SCALE on every call so that the half size used for non-boss
        // special or hard stages does not carry over to the next refresh.
        if (myBase == null)
        {
            GameObject _base = PrefabManager.Instance().GetPrefab("Prefab/UI/MainCity", "dungeonNormalBase");
            GameObject _newBase = Instantiate(_base) as GameObject;
            myBase = _newBase.transform;
            myBase.parent = myTransform;
            myBase.localRotation = Quaternion.identity;
            myBase.localPosition = BASE_POS;
            myBase.localScale = Vector3.one;
        }

        bool bUseBase = false;

        // 缩放 初始
        myBase.localScale = BASE_SCALE;

        DungeonData dungeon = DungeonDataManager.GetStaticData(_id);
        if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.SPECIAL)
        {
            SafeGameObject.SetActiveSafe(myBase.gameObject, true);

            bUseBase = true;

            int sId = DungeonDataManager.GetSpecialDungeonId(_id);
            int bossId = StaticDungeon.Instance().getInt(sId, "boss_id");

            if (bossId > 0)
            {
                ChangeMaterials(myBase, "dungeonIcon7_1", null);
            }
            else
            {
                // 普通怪物的特殊关卡比较小
                myBase.localScale = BASE_SCALE_HALF;
                ChangeMaterials(myBase, "dungeonIcon7_2", null);
            }
        }
        else if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.HARD)
        {
            SafeGameObject.SetActiveSafe(myBase.gameObject, true);

            bUseBase = true;

            int hId = DungeonDataManager.GetHardDungeonId(_id);
            int bossId = StaticDungeon.Instance().getInt(hId, "boss_id");

            if (bossId > 0)
            {
                ChangeMaterials(myBase, "dungeonIcon7_1", null);
            }
            else
            {
                // 普通怪物的小关卡
                myBase.localScale = BASE_SCALE_HALF;
                ChangeMaterials(myBase, "dungeonIcon7_2", null);
            }
        }
        else if (dungeon.unlock || bShowFirstAward)
        {
            // Normal mode shows the base under the same unlock or forced condition as the icon,
            // always full size.
            SafeGameObject.SetActiveSafe(myBase.gameObject, true);

            bUseBase = true;

            ChangeMaterials(myBase, "dungeonIcon7_1", null);
        }

        // 750 is the lowest of the three part queues.
        if (bUseBase)
        {
            ChangeMyRenderQueue(myBase.gameObject, 750);
        }
        else
        {
            SafeGameObject.SetActiveSafe(myBase.gameObject, bUseBase);
        }
    }
    // set show hide
    void SetMask(int _id, bool bShowFirstAward)
    {
        // Unlike icon and base, the mask gets no rotation reset here; its position and scale are
        // set only in the branches that show it.
        if (myMask == null)
        {
            GameObject _mask = PrefabManager.Instance().GetPrefab("Prefab/UI/MainCity", "dungeonMask");
            GameObject _newMask = Instantiate(_mask) as GameObject;
            myMask = _newMask.transform;
            myMask.parent = myTransform;
        }

        // Only boss stages get a mask; every other case falls through and hides it.
        bool bUseMask = false;

        DungeonData dungeon = DungeonDataManager.GetStaticData(_id);
        if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.SPECIAL)
        {
            int sId = DungeonDataManager.GetSpecialDungeonId(_id);
            int bossId = StaticDungeon.Instance().getInt(sId, "boss_id");
            if (bossId > 0)
            {
                myMask.localPosition = MASK_POS_SPECIAL;
                myMask.localScale = MASK_SCALE_SPECIAL;
                SafeGameObject.SetActiveSafe(myMask.gameObject, true);

                bUseMask = true;

                MeshRenderer render = myMask.GetComponent<MeshRenderer>();
                // The texture is swapped on the existing material instead of through
                // ChangeMaterials; the _1 variant marks the stage as not passed.
                string pngName = dungeon.IsPassed() ? "mk_stage14" : "mk_stage14_1";
                Texture txtr = PrefabManager.Instance().GetTexture("Png/UIDungeon", pngName);
                render.material.SetTexture("_MainTex", txtr);
            }
        }
        else if (DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.HARD)
        {
            int hId = DungeonDataManager.GetHardDungeonId(_id);
            int bossId = StaticDungeon.Instance().getInt(hId, "boss_id");
            if (bossId > 0)
            {
                myMask.localPosition = MASK_POS_SPECIAL;
                myMask.localScale = MASK_SCALE_SPECIAL;
                SafeGameObject.SetActiveSafe(myMask.gameObject, true);

                bUseMask = true;

                MeshRenderer render = myMask.GetComponent<MeshRenderer>();

                DungeonData hdungeon = DungeonDataManager.GetStaticData(hId);
                DungeonData linkedNormalData = DungeonDataManager.GetStaticData(hdungeon.linkeddg);

                // Hard mode uses the stage15 textures and judges "passed" by the linked normal
                // dungeon, the same check SetData uses.
                string pngName = linkedNormalData.IsPassed() ? "mk_stage15" : "mk_stage15_1";
                Texture txtr = PrefabManager.Instance().GetTexture("Png/UIDungeon", pngName);
                render.material.SetTexture("_MainTex", txtr);
            }
        }
        else if (dungeon.unlock || bShowFirstAward)
        {
            // Normal-mode bosses use MASK_POS and MASK_SCALE rather than the special variants.
            int bossId = StaticDungeon.Instance().getInt(_id, "boss_id");
            if (bossId > 0)
            {
                myMask.localPosition = MASK_POS;
                myMask.localScale = MASK_SCALE;
                SafeGameObject.SetActiveSafe(myMask.gameObject, true);

                bUseMask = true;

                MeshRenderer render = myMask.GetComponent<MeshRenderer>();

                // Unlocked gives mk_stage13; a locked stage forced by bShowFirstAward gives
                // mk_stage13_1.
                string pngName = "mk_stage13";
                if (!dungeon.unlock) // 未解锁状态
                {
                    pngName += "_1";
                }

                Texture txtr = PrefabManager.Instance().GetTexture("Png/UIDungeon", pngName);
                render.material.SetTexture("_MainTex", txtr);
            }
        }

        // 850 is the highest of the three part queues.
        if (bUseMask)
        {
            ChangeMyRenderQueue(myMask.gameObject, 850);
        }
        else
        {
            SafeGameObject.SetActiveSafe(myMask.gameObject, bUseMask);
        }
    }

    /// <summary>
    /// Visibility is toggled by scale rather than SetActive, so the object stays active and Update
    /// keeps running while hidden.
    /// </summary>
    public void Show()
    {
        myTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// A zero scale collapses the marker and its children on screen, but the GameObject stays
    /// active.
    /// </summary>
    public void Hide()
    {
        myTransform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Older star layout: it destroys the previous stars and instantiates nStar fresh ones, instead
    /// of using the pools.
    /// </summary>
    void SetStar(int nStar)
    {
        // clear the gameobject and creat new starlst
        for (int i=0; i<starLst.Count; ++i)
        {
            GameObject tmpObj = starLst[i];
            if (tmpObj != null)
            {
                Destroy(tmpObj);
                tmpObj = null;
            }


        }
        starLst.Clear();

        GameObject star = PrefabManager.Instance().GetPrefab("Prefab/UI/MainCity", "dungeonStar");
        float startPosX = 0f;
        float starspaceX = 0.08f;
        // Centers the row on x; with 3 stars the first one starts at 0.08 and each next one moves
        // 0.08 to the left.
        startPosX = starspaceX * (nStar - 1) / 2f;

        float startPosY = -0.15f;
        float starspaceY = 0.03f;
        // (nStar - 1) / 2 is integer division, so for 2 stars this step is 0 while startPosY still
        // rises by 0.015.
        float tmpspaceY = -starspaceY * ((nStar - 1) / 2);
        startPosY += starspaceY * (nStar - 1) / 2f;

        float startPosZ = 0.1f;
        float starspaceZ = 0.1f; // 拉开层次最好了

        Vector3 tmpV3 = Vector3.zero;
        // Each star goes 0.1 further along z and the y step grows by 0.06 per star, which bends
        // the row into a shallow arc.
        for (int i = 0; i < nStar; ++i)
        {
            GameObject _tmpS = Instantiate(star) as GameObject;
            Transform _tmpTrf = _tmpS.transform;
            _tmpTrf.parent = myTransform;
            _tmpTrf.localRotation = Quaternion.identity;
            tmpV3.Set(startPosX, startPosY, startPosZ);
            _tmpTrf.localPosition = tmpV3;

            startPosX -= starspaceX;
            startPosZ += starspaceZ;
            startPosY += tmpspaceY;
            tmpspaceY += starspaceY * 2f;

            starLst.Add(_tmpS);
        }


    }
    /// <summary>
    /// Deactivates every pooled filled and empty star; it does not clear starLst.
    /// </summary>
    void HideAllStars()
    {
        for (int i = 0; i < starPool.Count; ++i)
        {
            GameObject tmpObj = starPool[i];
            if (tmpObj != null)
            {
                SafeGameObject.SetActiveSafe(tmpObj, false);
            }
        }

        for (int i = 0; i < starBgPool.Count; ++i)
        {
            GameObject tmpObj = starBgPool[i];
            if (tmpObj != null)
            {
                SafeGameObject.SetActiveSafe(tmpObj, false);
            }
        }
    }

    // true has star so show on otherwise bg
    GameObject GetStarFromPool(int _idx, bool bHas)
    {
        // Returns slot _idx from the filled pool when bHas is true, and from the empty-slot pool
        // otherwise, activating it before returning. An index past the end of that pool creates a
        // new instance and appends it.
        GameObject tmpObj = null;

        List<GameObject> curPool = bHas ? starPool : starBgPool;
        if (_idx < curPool.Count)
        {
            tmpObj = curPool[_idx];
        }
        else
        {
            GameObject star = PrefabManager.Instance().GetPrefab("Prefab/UI/MainCity", bHas ? "dungeonStar" : "dungeonStar2");
            tmpObj = Instantiate(star) as GameObject;
            Transform _tmpTrf = tmpObj.transform;
            _tmpTrf.parent = myTransform;
            _tmpTrf.localRotation = Quaternion.identity;

            // New pooled stars are made at 70% scale and parented to the marker.
            _tmpTrf.localScale = Vector3.one * 0.7f;

            curPool.Add(tmpObj);
        }

        if (tmpObj != null)
        {
            SafeGameObject.SetActiveSafe(tmpObj, true);
        }

        curPool = null;

        return tmpObj;
    }

    /// <summary>
    /// Pooled layout driven by per-star flags: lst[i] picks filled or empty for each of the three
    /// slots, so when starCount is above 0, lst must have at least three entries.
    /// </summary>
    void SetStar(List<ObscuredBool> lst, int starCount)
    {
        // All pooled stars are hidden first, so only the ones fetched below stay visible.
        HideAllStars();
        starLst.Clear();

        if (starCount > 0)
        {
            int nTotalStar = 3;

            float startPosX = 0f;
            float starspaceX = 0.08f;
            startPosX = starspaceX * (nTotalStar - 1) / 2f;

            float startPosY = -0.15f;
            float starspaceY = 0.03f;
            float tmpspaceY = -starspaceY * ((nTotalStar - 1) / 2);
            startPosY += starspaceY * (nTotalStar - 1) / 2f;

            float startPosZ = 0.1f;
            float starspaceZ = 0.1f; // 拉开层次最好了

            Vector3 tmpV3 = Vector3.zero;

            for (int i = 0; i < nTotalStar; ++i)
            {
                GameObject tmpStar = GetStarFromPool(i, lst[i]);
                Transform _tmpTrf = tmpStar.transform;
                tmpV3.Set(startPosX, startPosY, startPosZ);
                _tmpTrf.localPosition = tmpV3;

                startPosX -= starspaceX;
                startPosZ += starspaceZ;
                startPosY += tmpspaceY;
                tmpspaceY += starspaceY * 2f;

                starLst.Add(tmpStar);
            }
        }
    }

    /// <summary>
    /// Current star layout: when starCount &gt; 0 it always shows three slots, the first starCount
    /// of them filled and the rest empty. A value of 0 or less just hides every star.
    /// </summary>
    void SetStar2(int starCount)
    {
        HideAllStars();
        starLst.Clear();

        if (starCount > 0)
        {
            // 最多三星 即 0 ~ 3
            int nTotalStar = 3;

            float startPosX = 0f;
            float starspaceX = 0.11f;
            // Trace for 3 slots: startPosX is 0.11, startPosY is -0.18 + 0.04 = -0.14 and
            // tmpspaceY is -0.04. The slots land at (0.11, -0.14, 0.1), (0, -0.18, 0.2) and
            // (-0.11, -0.14, 0.3), so the middle star sits lowest.
            startPosX = starspaceX * (nTotalStar - 1) / 2f;

            float startPosY = -0.18f;
            float starspaceY = 0.04f;
            float tmpspaceY = -starspaceY * ((nTotalStar - 1) / 2);
            startPosY += starspaceY * (nTotalStar - 1) / 2f;

            float startPosZ = 0.1f;
            float starspaceZ = 0.1f; // 拉开层次最好了

            Vector3 tmpV3 = Vector3.zero;

            for (int i = 0; i < nTotalStar; ++i)
            {
                // For starCount 2, slots 0 and 1 come from the filled pool and slot 2 from the
                // empty pool; a starCount above 3 fills all three.
                GameObject tmpStar = GetStarFromPool(i, (i < starCount));
                Transform _tmpTrf = tmpStar.transform;
                tmpV3.Set(startPosX, startPosY, startPosZ);
                _tmpTrf.localPosition = tmpV3 + parentOff;

                startPosX -= starspaceX;
                startPosZ += starspaceZ;
                startPosY += tmpspaceY;
                tmpspaceY += starspaceY * 2f;

                starLst.Add(tmpStar);
            }
        }
    }

    /// <summary>
    /// Caches the transform used as parent for every child part and star, and hides the marker's
    /// own mesh so only the children draw.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr != null)
        {
            mr.enabled = false;
        }
        // The cast assumes the attached collider is a SphereCollider; SetData also relies on it to
        // move the center for boss stages.
        SphereCollider sc = collider as SphereCollider;
        sc.center = NORMAL_COLLIDER_CENTER;
        sc.radius = colliderRadius;
    }
    /// <summary>
    /// Shows the scheduled reward label once both flags are set and the countdown has passed below
    /// zero.
    /// </summary>
    void Update()
    {
        if (bEnableShowFirstPassAward && bNeedShowFirstPassAward)
        {
            tmpTime -= Time.deltaTime;
            if (tmpTime < 0)
            {
                bNeedShowFirstPassAward = false;

                // The UI camera is found lazily from the first NGUI UICamera in the scene when
                // none was assigned.
                if (curUICamera == null)
                {
                    UICamera uiCam = FindObjectOfType(typeof(UICamera)) as UICamera;
                    curUICamera = uiCam.gameObject.GetComponent<Camera>();
                }

                ShowFirstPassAward(m_templateID);
            }
        }
    }

    /// <summary>
    /// True only for a dungeon with zero stars whose first-pass award exists and whose content text
    /// is not "0"; ShowFirstPassAward repeats the same test.
    /// </summary>
    bool NeedShowFirstPassAward(int dungeonID)
    {
        bool bCan = false;

        DungeonData data = DungeonDataManager.GetStaticData(dungeonID);
        if ((int)data.star == 0)
        {
            FirstPassAward award = DungeonDataManager.GetFirstPassAward(dungeonID);

            if (award != null && award.contentTxt != "0")
            {
                bCan = true;
            }
        }

        return bCan;
    }

    // 控制首通奖励的显示
    public void SetEnableShowFirstPassAward(bool bEnable)
    {
        // Also shows or hides a label that already exists right away; a pending request waits in
        // Update until this flag is true.
        bEnableShowFirstPassAward = bEnable;
        
        if (firstPassAward)
        {
            SafeGameObject.SetActiveSafe(firstPassAward.gameObject, bEnable);
        }
    }

    /// <summary>
    /// Records the anchor point 0.14 below the marker's world position, then creates the label on
    /// first use, fills its text and places it on screen. Nothing is shown if the dungeon already
    /// has stars or no prefab is set.
    /// </summary>
    void ShowFirstPassAward(int dungeonID)
    {
        referencePos = myTransform.position;
        referencePos.y -= 0.14f;

        DungeonData data = DungeonDataManager.GetStaticData(dungeonID);
        if ((int)data.star == 0)
        {
            FirstPassAward award = DungeonDataManager.GetFirstPassAward(dungeonID);
            if (award != null && prfbFirstPassAward != null && award.contentTxt != "0")
            {
                if (firstPassAward == null)
                {
                    // Cloned once per marker; later shows reuse the same label.
                    firstPassAward = KMTools.AddChild<Transform>(prfbFirstPassAward.parent.gameObject, prfbFirstPassAward, true, false);
                }

                SafeGameObject.SetActiveSafe(firstPassAward.gameObject, true);

                UIFirstPassAward uiFirstPassAward = firstPassAward.GetComponentInChildren<UIFirstPassAward>();
                if (uiFirstPassAward != null)
                {
                    uiFirstPassAward.SetText(award.contentTxt);
                }

                // Needs mapCamera and curUICamera to be set, because GetPosInScreen uses both.
                firstPassAward.position = GetPosInScreen();
            }
        }
    }

    /// <summary>
    /// Re-projects the anchor recorded by the last ShowFirstPassAward, so the label follows the
    /// marker when the cameras have moved; it does nothing before a label exists.
    /// </summary>
    public void UpdateFirstPassAward()
    {
        if (bEnableShowFirstPassAward && firstPassAward != null)
        {
            firstPassAward.position = GetPosInScreen();
        }
    }

    // 把threeD转换为twoD
    Vector3 GetPosInScreen()
    {
        // 地图摄像机转屏幕坐标 再转UI摄像机
        Vector3 posInScreen = mapCamera.WorldToScreenPoint(referencePos);
        // WorldToScreenPoint puts the map camera's depth in z, and ScreenToWorldPoint reads that z
        // as the distance from the UI camera, so the depth carries over between the two cameras.
        Vector3 posInUI = curUICamera.ScreenToWorldPoint(posInScreen);
        return posInUI;
    }
}
