/*
 * Names three deformation modes: old, ray cast and near point.
 */
using UnityEngine;

public enum MegaDeformType
{
	Old,
	RayCast,
	NearPoint
}
