/*
 * A string stored as an asset so several objects can share one value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Primitives/String")]
public class StringVariable : ScriptableObject
{
    public string Value;
}
