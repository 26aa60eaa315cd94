/*
 * Two quality levels numbered from 1, so BackgroundAndForeground has value 2.
 */
using System;

[Serializable]
public enum Dof34QualitySetting
{
    OnlyBackground = 1,
    BackgroundAndForeground,
}
