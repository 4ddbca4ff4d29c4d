/*
 * Shows the player's dressed hero model in a UI scene and exposes itself as a static singleton set
 * in Awake. SetRes spawns or reuses a cached model for each resource name and keeps only that one
 * active. It then zeroes the model's transform, moves the platform under it, wires ShowSkill and
 * equips the main hero's weapon. Last, it swaps the skinned material for an unlit double-sided
 * shader that keeps the same texture. OnEnable shows the platform and restarts the stand
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUI : MonoBehaviour {

    private static PlayerUI _instance;
    
    public static PlayerUI Instance {
        get {
            return _instance;
        }
    }
    public Transform platform;
    public Transform light;

    Hero player;
    public Hero myPlayer
    {
        get { return player; }
    }
    Transform myTransform;
    GameObject curModelObj;
    Dictionary<string, GameObject> m_modelDict = new Dictionary<string, GameObject>();

    Vector3 mScale = Vector3.zero;

    void Awake() {
        _instance = this;
        myTransform = transform;
        // Captured once so that ResetScale can undo later SetScale calls.
        mScale = myTransform.localScale;
    }
    void Start() {
        light.gameObject.SetActive(false);
    }
    public void initRes(){
        FashionData curFashion = FashionManager.instance.GetCurDressedFashion();
        SetRes(curFashion, true);
    }

    GameObject GetModel(string resName)
    {
        // Each resource name is spawned at most once; later requests return the same object, even
        // if it is inactive now.
        if (m_modelDict.ContainsKey(resName))
        {
            return m_modelDict[resName];
        }

        // Spawned names carry a g_ prefix, the same form HasModel checks in PrefabManager.
        Transform objModel = PrefabManager.Instance().Spawn("g_" + resName);
        
        objModel.parent = myTransform;

        m_modelDict.Add(resName, objModel.gameObject);
        return objModel.gameObject;
    }

    public bool HasModel(FashionData data)
    {
        string resName = "g_" + data.resname;
        return PrefabManager.Instance().ContainsByScene(resName) ||
            PrefabManager.Instance().ContainsByCommon(resName);
    }

    public void SetRes(FashionData data,bool bNeedAtt = true)
    {   
        GameObject modelObj = null;
       
            if(data != null)
            {
                modelObj = GetModel(data.resname);
            }
            else {
                // A null fashion falls back to a fixed default model name.
                modelObj = GetModel("xiahoudun_1");
            }
        

        // Cached models stay parented here, so the previous one is deactivated first to leave only
        // one visible.
        if (curModelObj != null)
        {
            SafeGameObject.SetActiveSafe(curModelObj, false);
        }
        curModelObj = modelObj;

        SafeGameObject.SetActiveSafe(curModelObj, true);

        Transform trans = modelObj.transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
        player = modelObj.GetComponentInChildren<Hero>();
        player.templateID = 100001; //模型都一样啊
        player.setStandAni();

        // The platform is reparented to the new model so it follows it, and ShowSkill is
        // initialized with the same transform.
        platform.transform.parent = trans;
        GetComponent<ShowSkill>().Init(trans);

        HeroData heroData = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();
        player.setWeapon(heroData, 8, bNeedAtt);

        GetComponent<ShowSkill>().m_hero = player;

        // Expects a child named mod with a SkinnedMeshRenderer; the texture is read before the
        // material is replaced so that the new shader shows the same image.
        Transform modTrans = modelObj.transform.FindChild("mod");
        Texture texture = modTrans.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture;
        modTrans.GetComponentInChildren<SkinnedMeshRenderer>().material = new Material(Shader.Find("Mobile/Unlit_DobuleSided"));
        modTrans.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = texture;
    }

    public void SetWeapon(HeroData hero,bool bNeedAtt)
    {   
        //设置武器
        player.setWeapon(hero, 8, bNeedAtt);
    }

    // Update is called once per frame
    void Update() {

    }

    void OnEnable() {
        showPlatform();
        resetAni();
    }
    void OnDisable() {
        // Stops any pending Invoke of resetAni while hidden.
        CancelInvoke("resetAni");
    }
    void OnDestroy() {
		m_modelDict.Clear();
        CancelInvoke("resetAni");
        platform = null;
        // Clearing the static reference keeps Instance from pointing at a destroyed component.
        _instance = null;

    }
    public void resetAni() {
        if (null == player)
        {
            // Finds the hero among the children when SetRes has not run yet.
            player = GetComponentInChildren<Hero>();
        }

        if (player != null)
        {
            player.setStandAni();
        }
    }

    public  void hidePlatform()
    {
        resetRotation();
        if (platform != null)
            SafeGameObject.SetActiveSafe(platform.gameObject, false);
        
        Transform fx_name = myTransform.Find("ef_UI_zhujiangshuxing");
        if (fx_name != null) {
            fx_name.gameObject.SetActive(false);
        }
    }
    public  void showPlatform()
    {
        resetRotation();
        if (platform != null)
            SafeGameObject.SetActiveSafe(platform.gameObject, true);

        Transform fx_name = myTransform.Find("ef_UI_zhujiangshuxing");
        if (fx_name != null )
        {
            fx_name.gameObject.SetActive(true);
        }
    }
    void resetRotation()
    {
        if (player == null) {
            return;
        }

        // Clears the hero's local turn by zeroing the x, y and z parts of its rotation; runs
        // before the platform is shown or hidden.
        Quaternion rt = player.transform.localRotation;
        rt.y     = 0;
        rt.x = 0;
        rt.z = 0;
        player.transform.localRotation = rt;
    }

    public void ResetScale ( ) { 
        myTransform.localScale = mScale;
    }

    public void SetScale (Vector3 newScale) {
        myTransform.localScale = newScale;
    }
    public  Vector3 GetScale ()
    {
        return myTransform.localScale;
    }
}
