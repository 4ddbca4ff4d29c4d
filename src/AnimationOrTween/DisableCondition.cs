/*
 * Signed like Direction: -1 pairs with reverse, 1 with forward, and 0 with no disabling.
 */
#region

using System;

#endregion

namespace AnimationOrTween
{
    [Serializable]
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
