namespace Assets.Scripts.InputManagement
{
    /// <summary>
    /// For command input leniency tracking. Have the command input record
    /// close inputs or exact inputs. For example, your command input might require
    /// a "down" input before a "down forward" input. If your CommandEntry uses
    /// a leniency of "close", then it won't matter what order the inputs happen in.
    /// If it uses "exact", the order will be important.
    /// </summary>
    public enum LeniencyEnum : int { CLOSE, EXACT }
}
