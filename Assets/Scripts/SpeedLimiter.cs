/*
 * Adds a force to a speed without passing a maximum; a speed already above it ignores the force
 * and is snapped to the maximum, or with damping is moved by its overshoot and rounded.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Physics/SpeedLimiter")]
public class SpeedLimiter : ScriptableObject
{
    public FloatReference SpeedLimitMax;
    public bool UseDamping;
    public FloatReference Damping;

    public float LimitSpeed(float speed, float force)
    {
        if (speed <= SpeedLimitMax)
        {
            return speed + force > SpeedLimitMax ? SpeedLimitMax : speed + force;
        }

        if (UseDamping && Damping != null)
        {
            // The overshoot is negative here: max 10, speed 14 and damping 0.5 give 10 + (-4 ×
            // 0.5) = 8.
            float overlimit = SpeedLimitMax - speed;
            speed = SpeedLimitMax + (overlimit * Damping);
            speed = (float) Math.Round(speed, 2);
        }
        else
        {
            speed = SpeedLimitMax;
        }
            
        return speed;
    }
}
