/*
 * Lists three normal options: normals, vertices or an average.
 */
using UnityEngine;

public enum MegaNormType
{
	Normals,
	Vertices,
	Average
}
