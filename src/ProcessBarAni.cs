/*
 * Animates an experience bar: addExp queues an amount in targetValue, and each Update moves up to
 * speed of it into curValue, reports the new value through changeNotify and fires levelUpDelegate
 * while curValue is at or above maxValue. When the queue drains, finish runs once. setValue sets
 * the current value, the max and the step size.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ProcessBarAni : MonoBehaviour {

    public delegate void LevelUpDelegate();
    public delegate void finished();
    public delegate void valueChange(int num);

    public LevelUpDelegate levelUpDelegate;
    public finished finish;
    public valueChange changeNotify;

    UIProgressBar bar;
    /// <summary>
    /// True while a queue is draining, so finish fires once per drain.
    /// </summary>
    bool start;

    public ObscuredInt maxValue = 0;
    public ObscuredInt curValue = 0;
    public ObscuredInt targetValue = 0;

    int speed = 1;

    void Start () {
        bar = GetComponentInChildren<UIProgressBar>();
    }

    void Update () {
        if (targetValue > 0) {
            start = true;
            // The last step takes the remainder, e.g. speed 20 with 30 queued adds 20 and then 10.
            if (speed > targetValue) {
                int add = targetValue;
                curValue = curValue + add;
                targetValue = 0;
            }
            else {
                curValue = curValue + speed;
                targetValue = targetValue - speed;
            }

            if (changeNotify != null)
                changeNotify(curValue);

            setValue(curValue, maxValue);

            // HeroSysUIManager's levelUp handler resets the bar through setValue, which brings
            // curValue back under the max.
            if (curValue >= maxValue && levelUpDelegate != null)
                levelUpDelegate();
        }
        else if (start) {
            start = false;
            if (finish != null)
                finish();
        }
    }

    public void addExp(int num) {
        targetValue = targetValue + num;
    }

    public void setValue(int curNum, int maxNum) {
        curValue = curNum;
        maxValue = maxNum;
        // Step size is one fiftieth of the max, so a full bar fills in about 50 frames; a max
        // below 50 gives a step of 1.
        speed = Mathf.Max(1, maxNum / 50);

        // The caller must pass a positive max for the fill fraction to be meaningful.
        float percent = (float)curNum / (float)maxNum;
        if (bar == null)
            bar = GetComponentInChildren<UIProgressBar>();
        bar.value = percent;
    }
}
