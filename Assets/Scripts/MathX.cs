using UnityEngine;

public static class MathX
{
    /// <summary>
    /// Rounds a float to an int.<br/>
    /// For example, a median of 0.5 will round 0.5 and higher values up, and will round less than+ 0.5 values down.<br/>
    /// Negative values work like positive values, but just on the negative scale. So a median of 0.7 will round -0.7 and lower values down,
    /// and -0.69 and higher values up.
    /// </summary>
    /// <param name="value">Value to round.</param>
    /// <param name="median">Median towards rounding up or down specified value.</param>
    public static int RoundToInt(float value, float median = 0.5f)
    {
        if (value > 0)
        {
            // value % 1f is the fractional part here, so with median 0.7, 2.7 becomes 3 and 2.69
            // becomes 2.
            if (value % 1f >= median)
                return Mathf.CeilToInt(value);

            return Mathf.FloorToInt(value);
        }
        if (value < 0)
        {
            // Mirrors the positive branch away from zero: with median 0.7, -2.7 becomes -3, -2.69
            // becomes -2.
            if (Mathf.Abs(value) % 1f >= median)
                return Mathf.FloorToInt(value);

            return Mathf.CeilToInt(value);
        }
        // Only exact zero reaches here.
        return 0;
    }
}
