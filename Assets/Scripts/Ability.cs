using UnityEngine;

/// <summary>
///     Base class for an ability's state. Can be used to store toggle state of an ability.
/// </summary>
public abstract class Ability : ScriptableObject
{
    /// <summary>
    /// When false, every movement method in AbilityBasicMovement falls back to limited movement or
    /// passes velocity through unchanged.
    /// </summary>
    public bool IsEnabled;
}
