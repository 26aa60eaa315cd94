/*
 * Selects how sun shafts are blended, either as a screen blend or additively.
 */
using System;

[Serializable]
public enum ShaftsScreenBlendMode
{
    Screen,
    Add,
}
