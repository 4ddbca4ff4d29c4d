/*
 * Static lazy lookups of shared scene objects: the player, the general, the skill config, the main
 * camera and the UI camera. Each property caches what it finds and searches again only while the
 * cache reads null, which under Unity's equality also happens after the cached object is
 * destroyed. The enemy fields have no lookup and hold whatever other code assigns.
 */
using UnityEngine;
public class ObjectManager {

    const string Name_General = "MyGeneral";
    const string Name_MAINCAMERA = "MainCamera";

    static MyPlayer mCharCtrl;
    static General mMyGeneral;
    static SkillConfigs mSkillConfigs;
    static UnityEngine.Camera mMainCamera;
    static UICamera mUICam;// uiCamera

    public static Player enemyPlayer;
    public static Player enemyGeneral;
    public static MyPlayer myPlayer {
        get {
            if(mCharCtrl == null) {
                mCharCtrl = GameObject.FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
            }

            return mCharCtrl;
        }
    }

    public static General myGeneral {
        get {
            // Falls back to a GameObject named by Name_General when no General is found by type.
            if(mMyGeneral == null) {
                mMyGeneral = GameObject.FindObjectOfType(typeof(General)) as General;
                if(mMyGeneral == null) {
                    GameObject go = GameObject.Find(Name_General);
                    if(go != null) {
                        mMyGeneral = go.GetComponent<General>();
                    }
                }
            }
            return mMyGeneral;
        }
    }

    public static SkillConfigs skillConfigs {
        get {
            if(mSkillConfigs == null){
                // The component is taken from whatever GlobalFunc.GetPrefab returns for this path
                // and reused after that.
                mSkillConfigs = GlobalFunc.GetPrefab("Prefab/SkillEdit/SkillConfigs").GetComponent<SkillConfigs>();
            }
            return mSkillConfigs;
        }
    }

	public static UnityEngine.Camera mainCamera{
        get{
            if (mMainCamera == null){
                mMainCamera = UnityEngine.Camera.main;
                if(mMainCamera == null){
                    GameObject go = GameObject.Find(Name_MAINCAMERA);
                    if(go){
                        mMainCamera = go.GetComponent<UnityEngine.Camera>();
                    }
                }
            }

            return mMainCamera;
        }
    }

    public static UICamera uiCamera{
        get{
            if (mUICam == null){
                // Re-reads UIBattleCam.uiCam on every call while nothing is cached, then tries the
                // children of the object tagged UICameraGame, and finally any UICamera in the
                // scene.
                mUICam = UIBattleCam.uiCam;
            }

            if(mUICam == null){
	            if (GameObject.FindGameObjectWithTag("UICameraGame") != null){
                   mUICam = GameObject.FindGameObjectWithTag("UICameraGame").GetComponentInChildren<UICamera>();
                }

                if(mUICam == null){
                    mUICam = GameObject.FindObjectOfType(typeof(UICamera)) as UICamera;
                }
            }

            return mUICam;
        }
    }
}
