/*
 * One float stored as an asset; FloatReference relies on its implicit conversion to float.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Primitives/Float")]
public class FloatVariable : ScriptableObject
{
    public float Value;

    public static implicit operator float(FloatVariable f)
    {
        return f.Value;
    }
}
