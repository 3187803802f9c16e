/*
 * Defines bit flags for mesh channels and the context a modifier runs with.
 */
using UnityEngine;

public enum MegaModChannel
{
    None        = 0,
    /// <summary>
    /// Each channel is its own power of two, so channels combine with bitwise OR, for example Verts
    /// | Normals is 1 + 16 = 17.
    /// </summary>
    Verts       = (1 << 0),
    UV          = (1 << 1),
    UV1         = (1 << 2),
    UV2         = (1 << 3),
    Normals     = (1 << 4),
    Tris        = (1 << 5),
    Col         = (1 << 6),
    Selection   = (1 << 7),
    /// <summary>
    /// (1 &lt;&lt; 15) - 1 is 32767, with bits 0 to 14 set, so it includes every named channel bit.
    /// </summary>
    All         = (1 << 15) - 1,
}

public struct MegaModContext
{
    public MegaBox3 bbox;
	public Vector3 Offset;
    public MegaModifiers mod;
    public GameObject go;
}
