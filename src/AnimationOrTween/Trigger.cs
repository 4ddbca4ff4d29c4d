/*
 * Event kinds used as triggers, numbered implicitly from 0 in declaration order, so inserting a
 * member renumbers every later one, including values already serialized.
 */
#region

using System;

#endregion

namespace AnimationOrTween
{
    [Serializable]
    public enum Trigger
    {
        OnClick,

        OnHover,

        OnPress,

        OnHoverTrue,

        OnHoverFalse,

        OnPressTrue,

        OnPressFalse,

        OnActivate,

        OnActivateTrue,

        OnActivateFalse,

        OnDoubleClick,

        OnSelect,

        OnSelectTrue,

        OnSelectFalse
    }
}
