using UnityEngine;
using System.Collections;

// LoadingBar 场景：打开 UserData.redirectSceneName；战斗场景叠加在 LoadingBar 上加载，加载完移除自己
public class LoadingScene : MonoBehaviour
{
	IEnumerator Start()
	{
		UserData userData = MonoInstancePool.getInstance<UserData>(true);
		userData.finishLoadScene = false;
		// 先显示一帧加载界面
		yield return null;

		string sceneName = userData.redirectSceneName;
		if (string.Compare(sceneName, "Game") == 0 || string.Compare(sceneName, "Game_NetNewScene") == 0)
		{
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
			userData.finishLoadScene = true;
		}
	}
}
