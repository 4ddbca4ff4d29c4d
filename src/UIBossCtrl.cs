/*
 * Plays a boss introduction. It aims and zooms the camera, slows time, starts sounds and music,
 * and fills in portrait and name sprites. Intros are serialized by isPlaying: a later Show waits
 * until Finish clears it. Finish restores the time scale and returns the camera to the player.
 */
using UnityEngine;
using System.Collections;

public class UIBossCtrl : MonoBehaviour
{
    public UITexture texHero;
    public UISprite sprHero;
    public UISprite sprName;
    public UIPlayTween twnPlayAnim;

    private static UIBossCtrl mInstance;
    private bool isPlaying;

    /// <summary>
    /// The instance comes from the cached value first, then from a search of the scene, and last
    /// from a new copy of the prefab under the UI camera.
    /// </summary>
    public static UIBossCtrl instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = UnityEngine.Object.FindObjectOfType(typeof(UIBossCtrl)) as UIBossCtrl;
            }

            if(mInstance == null)
            {
                GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Battle/UIBossCtrl");  
                UIBossCtrl ctrl = prefab.GetComponent<UIBossCtrl>();

                mInstance = KMTools.AddChild<UIBossCtrl>(ObjectManager.uiCamera.gameObject, ctrl, true, false);
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Only the first instance to wake becomes the singleton.
    /// </summary>
    private void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    public void Show(Boss boss, BossTipTrigger tri)
    {
        // A null boss still calls Finish, so time scale, camera and isPlaying are restored.
        if(boss == null)
        {
            Finish();
            return;                                                                         
        }
        gameObject.SetActive(true);
        StartCoroutine(ShowBegin(boss, tri));
    }

    public float startTimeScale = 0.2f;
    IEnumerator ShowBegin(Boss boss, BossTipTrigger tri)
    {
        // This waits one frame at a time while another intro runs. Only Finish releases it, so a
        // missed Finish blocks every later intro.
        while(isPlaying)
        {
            yield return null;
        }

        isPlaying = true;

        CamMove.instance.SetSpeed(tri.camMoveSpeed);
        CamMove.instance.LookTarget(boss.transform, 0, 0f);
        CamMove.instance.ZoomIn(tri.camZoomSpeed, tri.camZoomFov, tri.camZoomDelay);

        // The UI tween and slow motion start only after the trigger's delay. A delay of 0 or less
        // starts them at once.
        if(tri.showUIDelay > 0)
            yield return new WaitForSeconds(tri.showUIDelay);

        twnPlayAnim.Play(true);

        GameCtrl.SetTimeScale(startTimeScale);

        BossSounds.Instance.PlayBornSound(boss);
        BackGroundSoundManager.PlayBossMusic();

        string resName = boss.m_data.GetTipPicResName();
        if (texHero)
        {
            Texture2D tex = GlobalFunc.GetDialogPic(resName);
            if (tex)
            {
                texHero.mainTexture = tex;
            }
            else
            {
                Debug.Log(" ------------ pic is null -------- " + resName);
            }
        }
        if (sprHero)
        {
            sprHero.spriteName = resName;
        }
        if (sprName)
        {
            // Adding 0 to a string appends the character "0", so a resName of "X" becomes the
            // sprite name "X0".
            sprName.spriteName = resName + 0;
        }
    }

    public void Finish()
    {
        GameCtrl.RecoverTimeScale();

        CamMove.instance.LookTarget(ObjectManager.myPlayer.transform, 0, 0f);
        CamMove.instance.ResetCam();
        isPlaying = false;
    }
}
