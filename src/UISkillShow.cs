/*
 * Plays a frame animation from numbered textures under Resources, using two overlapping UITextures
 * as a double buffer. SetSkillName resets the playback state, stops any load in progress, clears
 * the cache and starts loading one texture per rendered frame. Update waits delay seconds and
 * then, every timePerFrame, swaps which texture is drawn on top. The frame loaded behind on the
 * previous step comes forward while the next frame is loaded behind. Nothing plays until
 * SetSkillName has been called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISkillShow : MonoBehaviour
{
    [SerializeField]
	private UITexture mainTexture;
    [SerializeField]
    private UITexture buffTexture;
	private float tmpTime;
	private float tmpDelay;
	private int curFrame;

	private int loadIdx;
    public int nFrame = 8;
	public int iStartFrameIdx = 1;
	public float timePerFrame = 0.2f;
	public float delay = 0.5f;
    /// <summary>
    /// {0:D3} pads the file number to three digits; for example, 1 becomes "xhdskill1_001".
    /// </summary>
    public string fileName = "xhdskill1_{0:D3}";
    private string filePath = "Png/UISkill/";
    private string fileFullPathName = string.Empty;
	private List<Texture2D> gifTextureList = new List<Texture2D> ();
	private bool bEnable;
	private Coroutine loadRoutine;

	void Start() {
        fileFullPathName = filePath + fileName;
	}

	void OnEnable() {
		if (loadRoutine != null) {
			loadRoutine = StartCoroutine(loadGifTexture());
		}
	}

	void Update() {
		if (!bEnable) {
			return;
		}
		if (nFrame <= 0) {
			return;
		}
		if (tmpDelay < delay){
			tmpDelay += Time.deltaTime;
			return;
		}
		tmpTime += Time.deltaTime;
		if (tmpTime > timePerFrame) {
			// Subtracting the step rather than resetting keeps any overshoot; for example, 0.25
			// elapsed with a 0.2 step carries 0.05 into the next step.
			tmpTime -= timePerFrame;
            UITexture exchange = mainTexture;
            mainTexture = buffTexture;
            buffTexture = exchange;
            mainTexture.depth = 101;
            buffTexture.depth = 100;

			++curFrame;
			// After the last frame the pause before the next loop starts again; for example, with
			// nFrame 8, curFrame goes from 7 to 8, the delay is reset and the modulo wraps it to
			// 0.
			if(curFrame >= nFrame )
			{
                tmpDelay = 0;
			}
			curFrame = curFrame%nFrame;
            buffTexture.mainTexture = gifTextureList[curFrame];
		}
	}

    public void SetSkillName(string _fileName, int _nFrame)
    {
        bEnable = true;
        // A null or empty name still enables playback, but it keeps the current animation and does
        // not reload it.
        if (_fileName != null && _fileName.Length > 0)
        {
            fileName = _fileName;
            fileFullPathName = filePath + fileName;
            nFrame = _nFrame;
            curFrame = 0;
            tmpTime = 0;
            if (loadRoutine != null)
            {
                StopCoroutine(loadRoutine);
            }
            gifTextureList.Clear();
            loadRoutine = StartCoroutine(loadGifTexture());
        }
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    private IEnumerator loadGifTexture()
    {
        // Loading starts from the number of textures already cached. After SetSkillName clears the
        // cache, that means starting at frame 0.
        loadIdx = gifTextureList.Count;
        while (loadIdx < nFrame)
        {
            // The file numbers are shifted by iStartFrameIdx; with the default of 1, list index 0
            // loads file 001.
            int tmpFrame = loadIdx + iStartFrameIdx;
            string tmp = string.Format(fileFullPathName, tmpFrame);
            
            Texture2D txt2D = Resources.Load(tmp, typeof(Texture2D)) as Texture2D;
            if (txt2D == null)
            {
                Debuger.LogError("loadGifTexture out of range: " + fileFullPathName);
                // A missing file shortens the animation to the frames found; for example, if only
                // files 001 to 005 exist with nFrame 8, nFrame becomes 5.
                nFrame = loadIdx;
                break;
            }
            gifTextureList.Add(txt2D);
            if (loadIdx == 0)
            {
                // The first frame goes onto the back texture, so it is the image brought forward
                // by the first swap.
                buffTexture.mainTexture = txt2D;
            }
            yield return new WaitForEndOfFrame();
            ++loadIdx;
        }
        loadRoutine = null;
    }
}
