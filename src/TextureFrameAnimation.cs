/*
 * Plays a texture frame animation on a UITexture. Play stores a format string such as "Name{0}"
 * and schedules PlayOneFrame with InvokeRepeating. Frames load from Resources lazily and are
 * cached in txtPool. Stop, also run on disable, cancels playback, restores the default texture,
 * clears the name and unloads the cached textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureFrameAnimation : MonoBehaviour
{

    [SerializeField]
    UITexture myTexture;


    [SerializeField]
    Texture mDefaultTexture;

    string mFrameName = string.Empty; //Name{0}

    int mFrameStep = 1;
    int mFrameCount;
    float mInterval;
    int mStartFrame;
    int mCurFrame;
    bool bPlay;

    List<Texture> txtPool = new List<Texture>();

    void OnDisable()
    {
        Stop();
    }

    //////////////////////////////////////////////////////////////////////////
    public void Play(string frameName, int frameCount, float interval = 0.1f, int startFrame = 1, int frameStep = 1)
    {
        // Calling Play again with the current name is ignored and does not restart. Stop clears
        // the name, so after a stop any name plays.
        if (string.Compare(frameName, mFrameName) != 0)
        {
            Stop();

            mFrameName = frameName;
            mFrameCount = frameCount;
            mInterval = interval;
            mStartFrame = startFrame;
            mFrameStep = frameStep;
            mCurFrame = 0;
            bPlay = true;

            InvokeRepeating("PlayOneFrame", 0, mInterval);
        }
    }

    Texture loadTexture(int iFrame)
    {
        Texture rtTxt = null;
        // An index at or past the cache size loads the file and appends it. The file number is
        // mStartFrame + iFrame × mFrameStep; for example, start 1, step 2 and frame 3 load number
        // 7.
        if (txtPool.Count <= iFrame)
        {
            string fileName = string.Format(mFrameName, mStartFrame + iFrame * mFrameStep);
            Object obj = Resources.Load(fileName);
            if (obj != null)
            {
                rtTxt = obj as Texture;
                if (rtTxt != null)
                {
                    txtPool.Add(rtTxt);
                }

            }
        }
        else
        {
            rtTxt = txtPool[iFrame];
        }

        return rtTxt;
    }

    void PlayOneFrame()
    {
        if (bPlay)
        {
            Texture tex = loadTexture(mCurFrame);
            if (tex != null)
            {
                myTexture.mainTexture = tex;
            }
            
            mCurFrame++;
            // Wraps back to frame 0 after the last frame, so playback loops until stopped.
            mCurFrame %= mFrameCount;
        }
    }

    void Stop()
    {
        bPlay = false;
        mCurFrame = 0;
        myTexture.mainTexture = mDefaultTexture;
        mFrameName = string.Empty;
        CancelInvoke("PlayOneFrame");

        UnloadTexture();
    }

    void UnloadTexture()
    {
        for (int n = 0; n < txtPool.Count; n++)
        {
            Resources.UnloadAsset(txtPool[n]);
        }

        txtPool.Clear();
    }
}
