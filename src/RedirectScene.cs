/*
 * Clicking this object sends the player to another scene by way of a loading scene. The target
 * name is stored on the shared UserData instance as redirectSceneName, and the "LoadingBar" level
 * is loaded instead of the target itself. Clicking while already in the target scene does nothing.
 */
using UnityEngine;

public class RedirectScene : MonoBehaviour {
    public string sceneName;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    //  交验完账号后再进入响应的场景
    void OnClick()
    {
        // 不自己害自己
        if (string.Compare(Application.loadedLevelName, sceneName) == 0)
            return;

        // Unreferenced assets are released and a garbage collection is forced before the current
        // scene is left.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if(string.Compare(sceneName,"Game_NetNewScene")==0)
        {
            MonoInstancePool.getInstance<UserData>(true).redirectSceneName = "Game_NetNewScene";
            Application.LoadLevel("LoadingBar");
        }
        else if( string.Compare(sceneName,"DemoMainScene")==0)
        {
            MonoInstancePool.getInstance<UserData>(true).redirectSceneName = "DemoMainScene";
            Application.LoadLevel("LoadingBar");
        }
        else if (string.Compare(sceneName, "Game") == 0)
        {
            MonoInstancePool.getInstance<UserData>(true).redirectSceneName = "Game";
            Application.LoadLevel("LoadingBar");
        }
        else
        {
            MonoInstancePool.getInstance<UserData>(true).redirectSceneName = sceneName;
            Application.LoadLevel("LoadingBar");
        }
    }
}
