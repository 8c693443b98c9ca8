using UnityEngine;

namespace Assets.Scripts.InputManagement
{
    /// <summary>
    /// Each direction you can press on the joystick.
    /// <br/>
    /// If updated, be sure to update InputManager's dictionary to reflect these updates.
    /// </summary>
    [System.Flags]
    public enum InputEnum : int
    {
        NEUTRAL = 0b_0000_0,
        /// <summary>
        /// Each direction is one bit, so diagonals combine: DOWN | FORWARD is 0b01001, 9. NEUTRAL
        /// has no bits.
        /// </summary>
        FORWARD = 0b_0000_1,
        BACK = 0b_0001_0,
        UP = 0b_0010_0,
        DOWN = 0b_0100_0,
    }
}
