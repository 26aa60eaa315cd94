/*
 * Selects how bloom is blended, either as a screen blend or additively.
 */
using System;

[Serializable]
public enum BloomScreenBlendMode
{
    Screen,
    Add,
}
