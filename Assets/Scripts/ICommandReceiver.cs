using UnityEngine.EventSystems;

/// <summary>
/// Interface adapted for Command usage
/// which allows you to handle command events on the chosen GameObject.<br/>
/// </summary>
public interface ICommandReceiver : IEventSystemHandler
{
    /// <summary>
    /// When a Command successfully runs, the Command will call this function on your GameObject,
    /// which is being watched by your InputComponent as an ICommandReceiver.
    /// </summary>
    /// <param name="commandScriptIndex">The command that was done and successfully ran.</param>
    void OnReceiveCommand(int commandScriptIndex);
}
