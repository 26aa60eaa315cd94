/*
 * Internal enum naming four screen quadrants plus a None value.
 */
using System;

[Serializable]
enum TouchRegion {
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    None,
}
