/*
 * Plays a combat-power change popup: the panel slides in from the right, a label counts from the
 * old value to the new one, a green up or red down delta slides in, and the panel slides out to
 * the left. beginAni starts the chain, and each step schedules the next by name through Invoke, so
 * startNumAni, showChangeValue, endAni and reset run in that order on timers. Counters and
 * positions are shared fields that reset clears between runs. Awake must capture the delta label
 * and arrow origins before its first reset moves anything.
 */
using UnityEngine;

public class FightChange : MonoBehaviour {

    public UILabel fightNum;
    public UILabel changeNum;
    public UISprite upSprite;
    public UISprite downSprite;
    public UISprite backGround;
    public Transform effect;
    public Transform effect2;

    /// <summary>
    /// Panel positions. reset puts startPos half the screen width right of center and endPos the
    /// same distance left, leaves centerPos.x at 0, and sets all three to z -230.
    /// </summary>
    Vector3 startPos = Vector3.zero;
    Vector3 centerPos = Vector3.zero;
    Vector3 endPos = Vector3.zero;

    /// <summary>
    /// Rest positions of the delta label and arrows, captured once in Awake so the 200-unit slide
    /// offset in showChangeValue never accumulates across runs.
    /// </summary>
    private Vector3 origin1;
    private Vector3 origin2;
    private Vector3 origin3;

    private int oldFightNum;
    private int newFightNum;
    private int changeFightNum;
    /// <summary>
    /// Per-tick step for an increase. beginAni sets it to the change divided by 50 with integer
    /// division, and never lower than 1.
    /// </summary>
    private int speed = 1;   
    /// <summary>
    /// Tick counter for startNumAni; once it passes 50 the display snaps to the final value.
    /// </summary>
    private int tempTimes;

    private bool isplaying;
    void Start()
    {

    }

    void Awake()
    {
        origin1 = changeNum.transform.localPosition;
        origin2 = upSprite.transform.localPosition;
        origin3 = downSprite.transform.localPosition;
        reset();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            beginAni(1000, 5040);
        }
    }

    public void beginAni(int oldFight, int newFight)
    {
        reset();
        isplaying = true;
        gameObject.SetActive(true);
        oldFightNum = oldFight;
        newFightNum = newFight;
        changeFightNum = newFight - oldFight;
        fightNum.text = "" + oldFightNum;
        changeNum.text = "" + Mathf.Abs(changeFightNum);
        if (UITweener.current != null) UITweener.current.ResetToBeginning();
        if (UITweener.current != null) UITweener.current.ResetToBeginning();
        TweenPosition.Begin(gameObject, 0.3f, centerPos);
        TweenAlpha.Begin(backGround.gameObject, 0.3f, 1f);
        // Cancels the pending steps of any earlier run, so a restart mid-animation doesn't have an
        // old endAni or reset fire into this one.
        CancelInvoke("startNumAni");
        CancelInvoke("showChangeValue");
        CancelInvoke("endAni");
        CancelInvoke("reset");
        // Example: 1000 to 5040 gives 4040 / 50 = 80 per tick. A decrease, or a change under 50,
        // yields 0 or less and falls back to 1.
        speed = changeFightNum / 50;
        if (speed <= 0) speed = 1;
        // Counting starts 0.5 s after the 0.3 s slide-in begins.
        InvokeRepeating("startNumAni", 0.5f,0.01f);
    }

    public void startNumAni()
    {
        if (effect != null)
        {
            // Toggling off then on re-runs the effect's enable logic on every tick.
            effect.gameObject.SetActive(false);
            effect.gameObject.SetActive(true);
        }
        tempTimes++;
        // Reached only if stepping hasn't finished. With speed 80, ticks 1 to 50 bring 1000 to
        // 5000, and tick 51 lands here and snaps to 5040.
        if (tempTimes > 50)
        {
            oldFightNum = newFightNum;
            fightNum.text = "" + oldFightNum;
            CancelInvoke("startNumAni");
            Invoke("showChangeValue", 0.1f); 
            return;
        }
        if (changeFightNum > 0)
        {
            // Clamped so the last step never overshoots the target.
            oldFightNum = oldFightNum + speed;
            if (oldFightNum > newFightNum)
            {
                oldFightNum = newFightNum;
            }
            fightNum.text = "" + oldFightNum;
            if (oldFightNum >= newFightNum)
            {
                CancelInvoke("startNumAni");
                Invoke("showChangeValue", 0.1f);
            }
        }
        else if (changeFightNum <= 0)
        {
            // Decreases always step by 1 regardless of speed, so a drop larger than 50 is finished
            // by the tick-51 snap.
            oldFightNum--;
            fightNum.text = "" + oldFightNum;
            if (oldFightNum <= newFightNum)
            {
                CancelInvoke("startNumAni");
                Invoke("showChangeValue", 0.1f);
            }
        }
    }

    public void showChangeValue()
    {
        // All three start transparent and only the sprite for the sign is activated, so fading all
        // three in shows just that one.
        changeNum.alpha = 0f;
        upSprite.alpha = 0f;
        downSprite.alpha = 0f;
        if (changeFightNum > 0)
        {
            changeNum.color = Color.green;
            changeNum.gameObject.SetActive(true);
            upSprite.gameObject.SetActive(true);            
        }
        else if (changeFightNum <= 0)
        {
            changeNum.color = Color.red;
            changeNum.gameObject.SetActive(true);
            downSprite.gameObject.SetActive(true);            
        }
        TweenAlpha.Begin(changeNum.gameObject, 0.2f, 1f);
        TweenAlpha.Begin(upSprite.gameObject, 0.2f, 1f);
        TweenAlpha.Begin(downSprite.gameObject, 0.2f, 1f);
        Vector3 point1 = changeNum.transform.localPosition;
        Vector3 point2 = upSprite.transform.localPosition;
        Vector3 point3 = downSprite.transform.localPosition;
        // Jumps each element 200 units right, then tweens it back to where it was, giving a
        // slide-in from the right.
        point1.x = point1.x + 200;
        point2.x = point2.x + 200;
        point3.x = point3.x + 200;
        
        changeNum.transform.localPosition = point1;
        upSprite.transform.localPosition = point2;
        downSprite.transform.localPosition = point3;
        point1.x = point1.x - 200;
        point2.x = point2.x - 200;
        point3.x = point3.x - 200;

        TweenPosition.Begin(changeNum.gameObject, 0.2f, point1);
        TweenPosition.Begin(upSprite.gameObject, 0.2f, point2);
        TweenPosition.Begin(downSprite.gameObject, 0.2f, point3);

        // Holds the result for 1 s before the panel slides out.
        Invoke("endAni", 1f);
    }

    public void endAni()
    {
        if (effect2 != null)
        {
            SafeGameObject.SetActiveSafe(effect2.gameObject, false);
            SafeGameObject.SetActiveSafe(effect2.gameObject, true);
        }
        TweenPosition.Begin(gameObject, 0.3f, endPos);
        TweenAlpha.Begin(backGround.gameObject, 0.3f, 0f);
        // Waits for the 0.3 s exit tween to finish before reset jumps the panel back to the right.
        Invoke("reset", 0.3f);
    }

    public void reset()
    {
        isplaying = false;
        tempTimes = 0;
        oldFightNum = 0;
        newFightNum = 0;
        changeFightNum = 0;
        startPos.z = -230;
        centerPos.z = -230;
        endPos.z = -230;
        backGround.alpha = 0f;

          
        startPos.x = Screen.width/2;
        endPos.x = -1 * Screen.width/2;
      
        transform.localPosition = startPos;

        changeNum.gameObject.SetActive(false);
        upSprite.gameObject.SetActive(false);
        downSprite.gameObject.SetActive(false);

        changeNum.transform.localPosition = origin1;
        upSprite.transform.localPosition = origin2;
        downSprite.transform.localPosition = origin3;

        if (effect != null)
        {
            effect.gameObject.SetActive(false);
        }
        if (effect2 != null)
        {            
            SafeGameObject.SetActiveSafe(effect2.gameObject, false);
        }
    }
}
