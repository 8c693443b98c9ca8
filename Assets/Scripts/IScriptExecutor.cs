/// <summary>
/// Some default way to run a script via interface.
/// </summary>
public interface IScriptExecutor
{
    /// <summary>
    /// Takes nothing and returns nothing, so implementers hold whatever state they need.
    /// </summary>
    void PerformScript();
}
