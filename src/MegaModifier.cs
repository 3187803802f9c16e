/*
 * Declares option enums shared by modifiers: affected axes, link sources, single axes, colour and
 * weight channels, handle types, interpolation methods and melt material presets.
 */
using UnityEngine;

public enum MegaAffect
{
    X,
    Y,
    Z,
    XY,
    XZ,
    YZ,
    XYZ,
    None,
}

public enum MegaLinkSrc
{
    Position,
    LocalPosition,
    Rotation,
    LocalRotation,
    Scale,
    DotRotation,
    Angle,
    RotationXY,
    RotationXZ,
    RotationYZ,
}

public enum MegaAxis
{
    X,
    Y,
    Z,
}

public enum MegaChannel
{
	/// <summary>
	/// Explicit values 0 to 3 give each colour channel's component index in RGBA order.
	/// </summary>
	Red     = 0,
	Green   = 1,
	Blue    = 2,
	Alpha   = 3,
}


public enum MegaWeightChannel
{
	Red     = 0,
	Green   = 1,
	Blue    = 2,
	Alpha   = 3,
    /// <summary>
    /// None takes 4, after Alpha, so the values 0 to 3 name the same channels as in MegaChannel.
    /// </summary>
    None    = 4,
}

public enum MegaHandleType
{
    Position,
    Free,
}

public enum MegaInterpMethod
{
    None,
    Linear,
    Bez
}

public enum MegaMeltMat
{
    Ice,
    Glass,
    Jelly,
    Plastic,
    Custom
}
