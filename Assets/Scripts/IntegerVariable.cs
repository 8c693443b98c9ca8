/*
 * An int stored as an asset so several objects can share one value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Primitives/Integer")]
public class IntegerVariable : ScriptableObject
{
    public int Value;
}
