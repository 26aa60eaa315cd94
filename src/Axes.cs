/*
 * Chooses which mouse axes drive input: both axes, X only or Y only.
 */
using System;

[Serializable]
public enum Axes
{
    MouseXandY,
    MouseX,
    MouseY,
}
