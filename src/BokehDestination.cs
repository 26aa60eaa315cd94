/*
 * Bit flags in which BackgroundAndForeground equals Background | Foreground, value 3.
 */
using System;

[Serializable]
public enum BokehDestination
{
    Background = (1 << 0),
    Foreground = (1 << 1),
    BackgroundAndForeground = (1 << 0) | (1 << 1),
}
