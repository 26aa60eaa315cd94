/*
 * Two edge detection modes, Thin with value 0 and Thick with value 1.
 */
using System;

[Serializable]
public enum EdgeDetectMode
{
    Thin,
    Thick,
}
