/*
 * Three choices with explicit values; DoNothing is 0, so it is the default value.
 */
#region

using System;

#endregion

namespace AnimationOrTween
{
    [Serializable]
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2
    }
}
