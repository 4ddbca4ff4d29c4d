/*
 * Base for guide steps: subclasses override the enter, update and exit hooks, and onClick runs the
 * registered click callback once and then clears it.
 */
using UnityEngine;

public class GuideEventBase {
    public delegate void Finished();
    public delegate void OnClickEvent();
    public Finished finish;

    public OnClickEvent eventOnClick;

    public GuideEventBase()
    {

    }

    public virtual void onEnter()
    {

    }

    public virtual void onUpdate()
    {

    }

    public virtual void onClick()
    {
        // The callback is cleared after it runs, so a second click does nothing until a new
        // callback is assigned.
        if( eventOnClick != null )
        {
            eventOnClick();
            eventOnClick = null;
        }
    }

    public virtual void onExit()
    {

    }
}
