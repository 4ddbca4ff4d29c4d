/*
 * Copies the SP slider's value, step count and foreground width onto sldTarget every frame. Once
 * the value reaches a threshold set in Start, it enables the tween and pulses the target
 * foreground's alpha up and down between 0 and 1. Below the threshold it hides that foreground and
 * stops the tween. Start disables the component when the SP slider, the tween or the SP foreground
 * is missing.
 */
using UnityEngine;

public class UIBattleSPSlider : MonoBehaviour {
    #region field
    [SerializeField]
    private UISlider sldTarget;

    [SerializeField]
    private UISlider sldSP;

    [SerializeField]
    private UITweener twn;

    [SerializeField]
    private float timeSpeed = 0.5f;

    private float timeParam;

    private UISprite sprForground;

    private bool isSwitch;

    private float percent = 1.0f;

    private bool isTimeAdd; 
    #endregion

	
	void Start () 
    {
        if (sldSP == null || twn == null)
        {
            this.enabled = false;
            return;
        }
        if (sldSP.foregroundWidget == null)
        {
            this.enabled = false;
            return;
        }
        int total = sldSP.numberOfSteps+1;
        sprForground = sldSP.foregroundWidget as UISprite;

        // The threshold is three steps' share minus 0.05: with numberOfSteps 9, total is 10 and
        // percent is 0.3 - 0.05 = 0.25.
        percent = 3.0f/total;
               percent -= 0.05f;
	}
	

	void Update () 
    {
        if (sldTarget)
        {
            sldTarget.foregroundWidget.width = sprForground.width;
            sldTarget.numberOfSteps = sldSP.numberOfSteps;

            if (sldTarget.value != sldSP.value)
            {
            	sldTarget.value = sldSP.value;
                if (twn)
                    twn.enabled = false;

                // isSwitch is recomputed only when the value changes, so the pulse keeps its on or
                // off state between changes.
                if (sldTarget.value >= percent)
                {
                    isSwitch = true;
                }
                else
                {
                    isSwitch = false;
                }
            }

            if (isSwitch)
            {
                if (twn)
                    twn.enabled = true;
                if (isTimeAdd)
                {
                    // At the default timeSpeed of 0.5, each rise or fall of the alpha takes about
                    // 2 seconds.
                    timeParam += Time.deltaTime * timeSpeed;
                    if (timeParam >= 1)
                    {
                        isTimeAdd = false;
                    }
                }
                else
                {
                    timeParam -= Time.deltaTime * timeSpeed;
                    if (timeParam <= 0)
                    {
                        isTimeAdd = true;
                    }
                }
                sldTarget.foregroundWidget.enabled = true;
                sldTarget.foregroundWidget.alpha = timeParam;
            }
            else
            {
                sldTarget.foregroundWidget.enabled = false;
                if (twn)
                    twn.enabled = false;
            }
        }
	}


}
