/*
 * Blurriness levels valued 1, 2 and 4, each double the one before.
 */
using System;

[Serializable]
public enum DofBlurriness
{
    Low = 1,
    High = 2,
    VeryHigh = 4,
}
