/*
 * Enumerates falloff curves, volume shapes and effect axes for effector settings.
 */
using UnityEngine;

public enum MegaFallOff
{
    Gauss,
    Linear,
    Point
}

public enum MegaVolumeType
{
    Box,
    Sphere,
}

public enum MegaEffectAxis
{
    X,
    Y,
    XY,
}
