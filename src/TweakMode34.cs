/*
 * Two tweak modes, Basic with value 0 and Complex with value 1.
 */
using System;

[Serializable]
public enum TweakMode34
{
    Basic,
    Complex,
}
