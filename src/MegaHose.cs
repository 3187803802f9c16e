/*
 * Lists hose cross-section shapes and which hose edges are smoothed.
 */
using UnityEngine;

    public enum MegaHoseType
    {
        Round,
        Rectangle,
        DSection,
    }

    public enum MegaHoseSmooth
    {
        SMOOTHALL,
        SMOOTHNONE,
        SMOOTHSIDES,
        SMOOTHSEGS,
    }
