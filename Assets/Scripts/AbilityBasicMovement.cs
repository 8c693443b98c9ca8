/*
 * Adds a force to a velocity and keeps the result between the negative and positive speed limits
 * taken from its FloatReferences; whenever the ability is disabled, every path returns the
 * velocity unchanged.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Basic Movement")]
public class AbilityBasicMovement : Ability
{
    public FloatReference MaxMoveSpeedPositive;

    public FloatReference MaxMoveSpeedNegative;

    public FloatReference SpeedLimitDecelerator;
    
    public BoolVariable IsMovingForward;

    public BoolVariable IsMovingBackward;
    
    public float ApplyLimitedMovement(float velocity, float force, float negLimit, float posLimit)
    {
        if (!IsEnabled)
        {
            return velocity;
        }

        // Once a limit is already passed, the force is ignored and the speed decays: limits -5..5,
        // velocity 7 and decelerator 0.9 give 6.3.
        if (velocity > posLimit || velocity < negLimit)
        {
            return velocity * SpeedLimitDecelerator;
        }
        if (velocity + force > posLimit)
        {
            return posLimit;
        }
        if (velocity + force < negLimit)
        {
            return negLimit;
        }
        return velocity + force;
    }

    public float ApplyLimitedMovement(float velocity, float force)
    {
        return ApplyLimitedMovement(velocity, force, MaxMoveSpeedNegative, MaxMoveSpeedPositive);
    }

    public float ApplyUnlimitedMovement(float velocity, float force, bool ignoreLimit = true)
    {
        // A disabled ability also takes this path, which then hands back the velocity unchanged.
        if (!IsEnabled || !ignoreLimit)
        {
            return ApplyLimitedMovement(velocity, force);
        }
        return velocity + force;
    }
}
