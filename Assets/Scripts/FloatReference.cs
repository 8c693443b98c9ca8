using System;
using System.Globalization;

/// <summary>
///     A class to store a float value. The value can be stored locally or as a reference.
///     This allows for more modularity and flexibility in how floats are used throughout the project.
///     When wanting to use a local value, simply check the UseConstant checkbox and change
///     the Constant Value property.
///
///     In order to reference another FloatVariable, instantiate a FloatVariable and add it to
///     the Variable slot so it can be used properly.
/// </summary>
[Serializable]
public class FloatReference
{
    public FloatVariable Variable;

    public bool UseConstant;

    public float ConstantValue;

    /// <summary>
    /// True when there is nothing to read: no reference, or no Variable and no constant in use.
    /// </summary>
    public static bool IsNull(FloatReference f)
    {
        return f == null || f.Variable == null && !f.UseConstant;
    }

    /// <summary>
    /// With UseConstant false and Variable null, this passes null to FloatVariable's operator,
    /// which then throws.
    /// </summary>
    public static implicit operator float(FloatReference f)
    {
        return f.UseConstant
            ? f.ConstantValue
            : f.Variable;
    }
    
    public override string ToString ()
    {
        // Invariant culture keeps the decimal point as "." whatever the player's locale.
        return ((float) this).ToString(CultureInfo.InvariantCulture);
    }
}
