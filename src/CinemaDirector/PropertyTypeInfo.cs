/*
 * Property value kinds, numbered implicitly in declaration order, so None sits at 5 rather than 0.
 */
using System;

namespace CinemaDirector
{
    public enum PropertyTypeInfo
    {
        Color,
        Double,
        Float,
        Int,
        Long,
        None,
        Quaternion,
        Vector2,
        Vector3,
        Vector4,
    }
}
