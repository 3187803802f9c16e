/*
 * Chooses between Unity and Mega for normal calculation.
 */
using UnityEngine;

public enum MegaNormalMethod
{
    Unity,
    Mega,
}
