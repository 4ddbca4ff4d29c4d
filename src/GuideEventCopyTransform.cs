/*
 * Guides a click on a copy of the target. onEnter clones trans, moves the clone under the guide
 * manager with its collider off and places the effect on it. onClick forwards the click to the
 * original trans, advances or hides the tip, and destroys the clone. The original is never moved,
 * so there is nothing to restore.
 */
using UnityEngine;

public class GuideEventCopyTransform : GuideEventBase
{
    public Transform trans;
    public GuideManager manager;
    public string funcName = "OnClick";
    public bool autoNext = true;
    public bool noClick = false;

    Transform temp;


    public override void onEnter()
    {
        if (trans == null)
        {
            return;
        }
        copyNewObj();

        // Unity's parent setter keeps world position, so the clone stays where the original
        // appears while it moves under the manager.
        temp.parent = manager.transform;
        manager.setEffectFxPos(temp.localPosition);

        noClick = false;
        setBoxcollider(temp, false);

        UIButton btn = temp.GetComponent<UIButton>();
        if (btn)
            btn.isEnabled = true;
    }

    public override void onUpdate()
    {

    }

    public override void onClick()
    {
        if (noClick)
            return;
        base.onClick();
        manager.effectFx.gameObject.SetActive(false);

        // The trigger or message is sent to the original trans, not to the clone the player sees.
        UIEventTrigger et = trans.GetComponentInChildren<UIEventTrigger>();
        if (et != null)
        {
            UIEventTrigger.current = null;
            et.OnClick();
        }
        else
        {
            trans.SendMessage(funcName);
        }

        if (finish != null && autoNext)
        {
            finish();
        }
        else
        {
            manager.hideTip();
        }

        if (temp != null)
        {
            GameObject.Destroy(temp.gameObject);
        }
        temp = null;

        UICameraEventListener obj = GameObject.FindObjectOfType(typeof(UICameraEventListener)) as UICameraEventListener;
        if (obj)
            obj.PlaySound();
    }

    /// <summary>
    /// Any earlier clone is destroyed first, so at most one copy exists. The clone takes the
    /// original's parent, unit scale and local position, which places it on top of the original
    /// before onEnter moves it under the manager.
    /// </summary>
    public void copyNewObj()
    {
        if (temp != null)
        {
            GameObject.Destroy(temp.gameObject);
        }
        temp = GameObject.Instantiate(trans, trans.localPosition, trans.localRotation) as Transform;
        temp.parent = trans.parent;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = trans.localPosition;
    }

    /// <summary>
    /// Turns the clone's collider back on before destroying it, then clears the reference. It is
    /// harmless when no clone exists.
    /// </summary>
    public void reset()
    {
        if (temp != null)
            setBoxcollider(temp, true);

        if (temp != null)
        {
            GameObject.Destroy(temp.gameObject);
        }
        temp = null;
    }

    void setBoxcollider(Transform trans, bool state)
    {
        BoxCollider boxcollider = trans.GetComponentInChildren<BoxCollider>();
        if (boxcollider != null)
        {
            boxcollider.enabled = state;
            UIButton btn = trans.GetComponentInChildren<UIButton>();
            if (btn != null)
            {
                btn.defaultColor = Color.white;
                btn.disabledColor = Color.white;
            }
        }
    }
}
