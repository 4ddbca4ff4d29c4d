/*
 * Holds game-wide level state: a singleton, start, win and lose callbacks, and a stack of saved
 * time scales. Pause and SetTimeScale push the current Time.timeScale before changing it, and
 * RecoverTimeScale or Continue pops the last saved value, falling back to 1 when the stack is
 * empty. Each push should be matched by one recover, or later recovers restore stale scales. Win
 * and lose callbacks run from coroutines after an optional delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

public class GameCtrl : MonoBehaviour
{
    private static GameCtrl mInstance;
    public static GameCtrl instance
    {
        get
        {
            if (mInstance == null)
            {
                // Searches the scene only while no instance is cached, and creates a new
                // GameObject carrying the component when none exists.
                mInstance = FindObjectOfType(typeof(GameCtrl)) as GameCtrl;
                if (mInstance == null)
                {
                    GameObject go = new GameObject("_GameCtrl");
                    mInstance = go.AddComponent<GameCtrl>();

                    Debug.Log ("----- hasn't gamectrl");
                }
            }
            return mInstance;
        }
    }
    /// <summary>
    /// Stack of earlier time scales, restored last-in first-out.
    /// </summary>
    private List<float> navTimeScale = new List<float>();
	bool mPau = false;
	private bool pause{
		set{ mPau = value;}
		get{ return mPau;}
	}
	public static bool isPause{
		get{
			// Reports false without creating a controller, unlike the instance getter.
			if (mInstance == null) {
				return false;	
			}
			return instance.pause;			
		}}

	void Start()
	{
		if(LevelSetting.instance)
			LevelSetting.instance.Init();
        TextDataManager.InitLanguage();
	}


    public delegate void DelGameState();
    DelGameState eventGameStart;
    DelGameState eventGameWin;
    DelGameState eventGameLose;

    public void GameStart()
    {

        AndroidScript.instance.onMissionBegin(LevelData.curDungeonId.ToString());
        LevelData.isInGame = true;
        if (eventGameStart != null)
            eventGameStart();
        // The start callbacks run before the time scale is reset to 1, and saved scales stay on
        // the stack.
        InitTimeScale();
        DailyTaskDataManager.instance.useGeneralSkillInOneGameCount = 0;
        if(LevelData.levelType== GlobalDef.LevelType.Endless){
            JsonObject jo = new JsonObject();

			jo.Add("start", 1);

			AndroidScript.instance.LogEvent("endless", jo.ToString());
        }
    }

    public void GameWin(float waitTime)
    {
        StartCoroutine(EventGameWin(waitTime));
    }
    IEnumerator EventGameWin(float waitTime)
    {
        // WaitForSeconds counts scaled time, so this delay stalls while Time.timeScale is 0.
        if (waitTime > 0)
            yield return new WaitForSeconds(waitTime);
        if (eventGameWin != null)
            eventGameWin();
    }

    public void GameLose(float waitTime)
    {
        StartCoroutine(EventGameLose(waitTime));
    }
    IEnumerator EventGameLose(float waitTime)
    {
        if (waitTime > 0)
            yield return new WaitForSeconds(waitTime);
        if (eventGameLose!=null)
            eventGameLose();
    }

    /// <summary>
    /// Null arguments are skipped, and a delegate added twice fires twice.
    /// </summary>
    public void ListenGameState(DelGameState start,DelGameState win, DelGameState lose)
    {
        if(start!=null)
            eventGameStart += start;
        if (win != null)
            eventGameWin += win;
        if (lose != null)
            eventGameLose += lose;
    }

    public static void Pause()
    {
        // Pausing again while paused is ignored, so only one scale is pushed.
        if (!isPause)
        {
			instance.navTimeScale.Add(Time.timeScale);
			instance.pause = true;
			Time.timeScale = 0;
			DataStatistics.instance.SaveLocalData();
        }
    }
    public static void Continue()
    {
        RecoverTimeScale();
        instance.pause = false;
    }

    public static void SetTimeScale(float value)
    {
        if (isPause){
			Debug.LogError(" game is pause ,but set timeScale now");
		}
        instance.navTimeScale.Add(Time.timeScale);
        Time.timeScale = value;
    }
    public static void RecoverTimeScale()
    {
		if (instance.pause) {
			instance.pause = false;
		}
        // Example: at scale 1, SetTimeScale(2) pushes 1 and Pause pushes 2. The first recover
        // restores 2, the next restores 1, and a third finds the stack empty and sets 1.
        int count = instance.navTimeScale.Count;
        if (count > 0)
        {
            Time.timeScale = instance.navTimeScale[count - 1];
            instance.navTimeScale.RemoveAt(count - 1);

        }
        else
        {
            InitTimeScale();
        }
    }
    public static void InitTimeScale()
    {
        Time.timeScale = 1;
    }
}
