/*
 * Playback direction as a signed step: Reverse is -1, Forward is +1, and Toggle is 0.
 */
#region

using System;

#endregion

namespace AnimationOrTween
{
    [Serializable]
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }
}
