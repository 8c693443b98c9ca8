/*
 * Shows the running script as "Index: Name" and its progress as "count / Lifetime" each frame,
 * from the assigned GameScriptVariable and IntegerVariable. The count never reads above Lifetime,
 * because ScriptRunner clears the script in the same call that passes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptDisplay : MonoBehaviour
{
    #region Fields - Components

    public GameScriptVariable CurrentScript;
    public IntegerVariable CurrentScriptTime;

    public Text TxtCurrentScript;
    public Text TxtCurrentScriptTime;

    #endregion /Fields


    #region Functions - MonoBehaviour

    /// <summary>
    /// Any missing reference disables the component, so Update can use all four without checks.
    /// </summary>
    private void Start()
    {
        if (CurrentScript == null)
        {
            LogFunctions.LogNull(name, "CurrentScript", LogType.Warning);
            enabled = false;
        }

        if (CurrentScriptTime == null)
        {
            LogFunctions.LogNull(name, "CurrentScriptTime", LogType.Warning);
            enabled = false;
        }

        if (TxtCurrentScript == null || TxtCurrentScriptTime == null)
        {
            LogFunctions.LogNull(name, "Command Script Display Fields");
            enabled = false;
        }
    }

    private void Update()
    {
        // With no script running, placeholder text and "0 / 0" are shown.
        if (CurrentScript.Value == null)
        {
            // Current Script
            TxtCurrentScript.text = "Current Script";

            // Current Script Time
            TxtCurrentScriptTime.text = "0 / 0";
            return;
        }

        // Current Script
        TxtCurrentScript.text = string.Format("{0}: {1}",
                CurrentScript.Value.Index,
                CurrentScript.Value.Name
            );

        // Curernt Script Time
        TxtCurrentScriptTime.text = string.Format("{0} / {1}",
                CurrentScriptTime.Value,
                CurrentScript.Value.Lifetime
            );
    }

    #endregion /Functions
}
