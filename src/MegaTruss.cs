/*
 * Lists integration methods for truss simulation, blend modes for animation, and the types of job
 * work.
 */
using UnityEngine;

public enum MegaIntegrator
{
    Euler,
    Verlet,
    VerletTimeCorrected,
    MidPoint,
}

public enum MegaBlendAnimMode
{
	Replace,
	Additive,
}

public enum MegaJobType
{
	Modifier,
	FaceNormalCalc,
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc
}
