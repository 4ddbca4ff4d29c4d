/*
 * Guides the player to press a real UI object. onEnter moves the target under the guide manager
 * and places the manager's effect on it. onClick then puts the target back under its old parent,
 * re-enables its collider, fires its click handler and either moves to the next step or hides the
 * tip. reset undoes the move without firing anything. A null trans makes onEnter and reset do
 * nothing.
 */
using UnityEngine;

public class GuideEventClickTransform : GuideEventBase
{
    public Transform trans;
    public GuideManager manager;
    public string funcName = "OnClick";
    public bool autoNext = true;
    protected Transform oldParent;
    public bool noClick = false;

    Transform temp;


    public override void onEnter()
    {
        if (trans == null)
        {
            return;
        }
        // The original parent is kept so that onClick and reset can put the target back.
        oldParent = trans.parent;

        trans.parent = manager.transform;
        manager.setEffectFxPos(trans.localPosition);

        noClick = false;
        // The child collider is turned off while the target sits under the manager, and onClick
        // turns it back on.
        setBoxcollider(trans, false);

        // Switching the object off and on makes Unity run its OnDisable and OnEnable again, so the
        // target refreshes under its new parent.
        trans.gameObject.SetActive(false);
        trans.gameObject.SetActive(true);

        UIButton btn = trans.GetComponent<UIButton>();
        if(btn)
            btn.isEnabled = true;
    }

    public override void onUpdate()
    {

    }

    public override void onClick()
    {
        // Guards the whole click path: while noClick is set, the click callback, the restore and
        // the step advance all wait.
        if( noClick )
            return;
        base.onClick();
        manager.effectFx.gameObject.SetActive(false);

        trans.parent = oldParent;
        setBoxcollider(trans, true);

        // An event trigger in the children takes priority. Its static current is cleared before
        // the call, and only if there is no trigger does the target get a SendMessage with
        // funcName.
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

        // The next step starts only when a finish handler exists and autoNext is on. In every
        // other case the tip is just hidden.
        if (finish != null && autoNext)
        {
            finish();
        }
        else
        {
            manager.hideTip();
        }

        if( temp != null )
        {
            GameObject.Destroy( temp.gameObject );
        }
        temp = null;

        // A double toggle that leaves the active state as it was but re-runs the enable and
        // disable callbacks. An active object goes off and then on, and an inactive one goes on
        // and then off.
        if (trans.gameObject.activeSelf)
        {
            trans.gameObject.SetActive(false);
            trans.gameObject.SetActive(true);
        }
        else
        {
            trans.gameObject.SetActive(true);
            trans.gameObject.SetActive(false);
        }

        UICameraEventListener obj = GameObject.FindObjectOfType(typeof(UICameraEventListener)) as UICameraEventListener;
        if (obj)
            obj.PlaySound();
    }

    public void copyNewObj()
    {
    }

    public void reset()
    {
        if(trans == null)
            return;
        // The parent is restored only if onEnter recorded one. If reset runs before onEnter, the
        // target stays where it is.
        if (trans != null && oldParent != null)
        {
            trans.parent = oldParent;
        }
        setBoxcollider(trans, true);

        if (temp != null)
        {
            GameObject.Destroy(temp.gameObject);
        }
        temp = null;

        if (trans.gameObject.activeSelf)
        {
            trans.gameObject.SetActive(false);
            trans.gameObject.SetActive(true);
        }
        else
        {
            trans.gameObject.SetActive(true);
            trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts on the first BoxCollider found in the children. The button colours are set to white
    /// only when such a collider exists.
    /// </summary>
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
