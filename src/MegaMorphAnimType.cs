/*
 * Names two morph animation curve types, Bezier and Hermite.
 */
using UnityEngine;

public enum MegaMorphAnimType
{
	Bezier,
	Hermite
}
