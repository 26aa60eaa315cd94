/*
 * Sun shaft resolution levels with explicit values 0, 1 and 2.
 */
using System;

[Serializable]
public enum SunShaftsResolution
{
    Low = 0,
    Normal = 1,
    High = 2,
}
