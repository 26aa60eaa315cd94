/*
 * Names seven antialiasing modes: four FXAA variants, plus NFAA, SSAA and DLAA.
 */
using System;

[Serializable]
public enum AAMode
{
    FXAA2,
    FXAA3Console,
    FXAA1PresetA,
    FXAA1PresetB,
    NFAA,
    SSAA,
    DLAA,
}
