/*
 * Resolution levels whose value rises from 2 to 4 as the named resolution drops.
 */
using System;

[Serializable]
public enum DofResolution
{
    High = 2,
    Medium = 3,
    Low = 4,
}
