using UnityEngine;

/// <summary>
/// Uniform messages for unassigned fields, logged at the requested severity.
/// </summary>
public static class LogFunctions
{
    /// <param name="objectName">Name of the object where the variable was null.</param>
    /// <param name="variableName">Name of the variable that is null.</param>
    /// <param name="logType">Severity for error in logging.</param>
    public static void LogNull(string objectName, string variableName, LogType logType = LogType.Error)
    {
        // LogNull has no Exception case: Exception and Assert fall through to a plain log.
        switch (logType)
        {
            case LogType.Error:
                Debug.LogError(string.Format("{0} was null for {1}!", variableName, objectName));
                break;
            case LogType.Warning:
                Debug.LogWarning(string.Format("{0} was null for {1}!", variableName, objectName));
                break;
            case LogType.Log:
            default:
                Debug.Log(string.Format("{0} was null for {1}!", variableName, objectName));
                break;
        }
    }

    /// <param name="objectName">Name of the object where the reference was null.</param>
    /// <param name="variableName">Name of the variable that is null.</param>
    /// <param name="logType">Severity for error in logging.</param>
    public static void LogNullReference(string objectName, string variableName, LogType logType = LogType.Error)
    {
        switch (logType)
        {
            case LogType.Error:
                Debug.LogError(string.Format("{0} reference not assigned to {1}!", variableName, objectName));
                break;
            case LogType.Warning:
                Debug.LogWarning(string.Format("{0} reference not assigned to {1}!", variableName, objectName));
                break;
            // The exception is logged, not thrown, so the caller keeps running.
            case LogType.Exception:
                Debug.LogException(new UnityException(string.Format("{0} reference not assigned to {1}!", variableName, objectName)));
                break;
            default:
                Debug.Log(string.Format("{0} reference not assigned to {1}!", variableName, objectName));
                break;
        }
    }
}
