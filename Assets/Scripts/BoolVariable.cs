/*
 * A single bool stored as an asset so several objects can share it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Primitives/Bool")]
public class BoolVariable : ScriptableObject
{
    public bool Value;
}
