using System;
using UnityEngine;

/// <summary>
///     Slider element with configurable range.
/// </summary>
public class UISliderRange : UISlider
{

    /// <summary>
    ///     Minimum value of the range.
    /// </summary>
    public float min;
    
    /// <summary>
    ///     Maximum value of the range.
    /// </summary>
    public float max;

    /// <summary>
    ///     Sets and gets the slider value, where min is a value of 0.0 and max is a value of 1.0, and represents a float somewhere between.
    /// </summary>
    public float valueRange {
        get {
            // Maps slider position to range, e.g. min 10, max 20, value 0.5 gives 15.
            return RangeFrom01(value);
        }

        set {
            // Values outside min..max are clamped by InverseLerp, e.g. 25 with 10..20 becomes 1.0.
            this.value = RangeTo01(value);
        }
    }

    /// <summary>
    ///     Slider value in floating point valued 0.0-1.0.
    /// </summary>
    /// <see cref="valueRange"/>
    protected float RangeFrom01(float value01) {
        return Mathf.Lerp(this.min, this.max, value01);
    }

    /// <summary>
    ///     Range value in floating point provided by min and max.
    /// </summary>
    /// <see cref="valueRange"/>
    protected float RangeTo01(float range) {
      // If min equals max the result is always 0.
      return Mathf.InverseLerp(this.min, this.max, range);
    }
}
