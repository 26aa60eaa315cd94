/*
 * Two colour correction modes, Simple with value 0 and Advanced with value 1.
 */
using System;

[Serializable]
public enum ColorCorrectionMode
{
    Simple,
    Advanced,
}
