using UnityEngine;
using System.Collections;

// LoadingBar 场景：打开 UserData.redirectSceneName；战斗场景叠加在 LoadingBar 上加载，加载完移除自己
public class LoadingScene : MonoBehaviour
{
	IEnumerator Start()
	{
		UserData userData = MonoInstancePool.getInstance<UserData>(true);
		userData.finishLoadScene = false;
		// 场景缓存池里为上个场景创建的对象随场景切换一起销毁
		PrefabManager.Instance().DestroyScenePool();
		// 先显示一帧加载界面（池在帧末销毁），再为下个场景重建
		yield return null;
		PrefabManager.Instance().CreatePool();

		string sceneName = userData.redirectSceneName;
		if (string.Compare(sceneName, "Game") == 0 || string.Compare(sceneName, "Game_NetNewScene") == 0)
		{
			// Loaded on top of this scene. After one frame the flag is set and this object removes
			// itself.
			Application.LoadLevelAdditive(sceneName);
			yield return null;
			userData.finishLoadScene = true;
			Destroy(gameObject);
		}
		else
		{
			// 新场景里的关卡地图按数据重建(地图只在数据标脏时绑定关卡图标)
			DungeonDataManager.instance.isDirty = true;
			Application.LoadLevel(sceneName);
			// This replaces the current scene, so the flag is set straight after the call.
			userData.finishLoadScene = true;
		}
	}
}
