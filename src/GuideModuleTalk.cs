/*
 * Plays one dialog, chosen by dialogID, as a guide module. The module exits when the dialog
 * finishes, and checkNextModule is set on entry so that another module can follow.
 */
using UnityEngine;

#region 对话


public class GuideModuleTalk : GuiModuleBase
{

    public int dialogID;


    public override void onEnter(int module)
    {
        base.onEnter(module);

        checkNextModule = true;
        manager.hideTip();
        manager.hideCollider();
        continueStep();
    }

    public override void onUpdate()
    {
        base.onUpdate();
    }

    public override void onClick()
    {
        if (curEvent != null)
        {
            curEvent.onClick();
        }
    }

    public override void continueStep()
    {
        DialogManager.instance.Init(dialogID, true, new DialogManager.DelFinish(onExit));
    }
}

#endregion
