/// <summary>
/// Base for scripts run by ScriptRunner. Lifetime and InterruptFrame count Update frames.
/// </summary>
[System.Serializable]
public abstract class GameScript
{
    public int Index;
    public string Name;
    public int Lifetime; // length of script

    // InterruptFrame is how long the script can run for before allowing interruption. Used to prevent animation cancelling, etc.
    public int InterruptFrame;
}
