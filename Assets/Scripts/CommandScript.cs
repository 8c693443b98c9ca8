/*
 * Describes a command script that can add to or overwrite velocity per axis, chosen by the flag
 * enum; the constructor's interrupt frame defaults to -1, which blocks interruption.
 */
using UnityEngine;

[System.Serializable]
public class CommandScript : GameScript
{
    [System.Flags]
    [System.Serializable]
    public enum VelModOptions : byte { None = 0, X = 1, Y = 2, Both = X | Y }

    // Constructor
    public CommandScript(int index, string name, int lifetime, int interrupt = -1)
    {
        Index = index;
        Name = name;
        Lifetime = lifetime;
        InterruptFrame = interrupt;
    }

    // Properties
    public VelModOptions IsVelocityModifier; // apply velocity modifier
    public VelModOptions IsOverride; // cancel velocity / overwrite
    public Vector2 VelocityModifier;

}
