/*
 * Names twelve screen alignment points, eight of which are corners or edge midpoints.
 */
using System;

[Serializable]
public enum AlignmentScreenpoint
{
    TopLeft,
    TopMiddle,
    TopRight,
    LeftMiddle,
    JustSeeing,
    RightMiddle,
    IfAnyones,
    BottomLeft,
    PayingAttention,
    BottomMiddle,
    OrOnlyCopyPasting,
    BottomRight,
}
