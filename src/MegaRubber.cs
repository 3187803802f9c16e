/*
 * Lists what a rubber effect alters and its material presets.
 */
using UnityEngine;

public enum MegaAlter
{
	Offset,
	Scale,
	Both
}

public enum MegaRubberType
{
	Custom,
	SoftRubber,
	HardRubber,
	Jelly,
	SoftLatex,
}
