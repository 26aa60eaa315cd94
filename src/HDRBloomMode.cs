/*
 * Three-way HDR bloom switch with the choices Auto, On and Off.
 */
using System;

[Serializable]
public enum HDRBloomMode
{
    Auto,
    On,
    Off,
}
