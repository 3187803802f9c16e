/*
 * Lists repeat modes (loop, clamp, ping-pong) and mesh shape types.
 */
using UnityEngine;

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong
}

public enum MeshShapeType
{
	Fill,
	Tube,
	Box,
    Ribbon,
}
