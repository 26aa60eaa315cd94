/*
 * Internal steering direction with the values Left, Right and None.
 */
using System;

[Serializable]
enum SteeringDir {
    Left,
    Right,
    None,
}
