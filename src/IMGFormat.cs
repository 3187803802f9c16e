/*
 * Lists two image format choices, Tga and Jpg.
 */
using UnityEngine;

    public enum IMGFormat
    {
        Tga,
        Jpg,
    }
