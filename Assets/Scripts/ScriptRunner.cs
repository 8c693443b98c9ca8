/*
 * Runs one timed script at a time. StartScript, reached from commands through OnReceiveCommand or
 * called directly, finds a script by Index, checks CanStartScript, resets the counter and stores
 * it in CurrentScript. While a script is stored, each Update lets the executor act on it and then
 * advances CurrentScriptTime; once the count passes Lifetime the script is cleared. Both tracking
 * values are ScriptableObject assets that other components can also reference.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.InputManagement.Command;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScriptRunner : MonoBehaviour, ICommandReceiver
{
    #region Constants

    /// <summary>
    /// Indices StartScript looks up; InputComponent's commands and PlrCtrl use the same values.
    /// </summary>
    public const int CSI_JUMP = 9;
    public const int CSI_DASH_FORWARD = 10;
    public const int CSI_DASH_BACK = 11;
    public const int CSI_INTRPT_TEST = 999;
    #endregion /Constants


    #region Fields - Current Script Tracking

    public GameScriptVariable CurrentScript;
    public IntegerVariable CurrentScriptTime;

    #endregion /Fields


    #region Fields - Script Setup

    public List<CommandScript> CommandScripts;
    /// <summary>
    /// Found with GetComponent on this object in Initialize; PlrCtrl implements it.
    /// </summary>
    public IScriptExecutor ScriptExecutor;

    #endregion /Fields


    #region MonoBehaviour

    private void Start()
    {
        Initialize();
    }

    private void Update()
    {
        if (null != CurrentScript.Value)
        {
            ExecuteScript(CurrentScript.Value);
        }
    }

    #endregion /MonoBehaviour


    #region Script Setup Functions

    public void Initialize()
    {
        // Missing assets are replaced with runtime instances so later code can use them, though no
        // other component references those instances.
        if (null == CurrentScript)
        {
            LogFunctions.LogNull(name, "CurrentScript", LogType.Warning);
            CurrentScript = ScriptableObject.CreateInstance<GameScriptVariable>();
        }

        if (null == CurrentScriptTime)
        {
            LogFunctions.LogNull(name, "CurrentScriptTime", LogType.Warning);
            CurrentScriptTime = ScriptableObject.CreateInstance<IntegerVariable>();
        }

        ScriptExecutor = GetComponent<IScriptExecutor>();
        if (null == ScriptExecutor)
        {
            LogFunctions.LogNull(name, "ScriptExecutor", LogType.Warning);
        }

        InitCommandScripts();
        // Clears any script the asset already held, so play starts idle.
        ResetCurrentScriptInfo();
    }

    // ICommandReceiver implementation
    public void OnReceiveCommand(int commandScriptIndex)
    {
        Debug.Log(String.Format("Received command script index: {0}", commandScriptIndex));
        StartScript(commandScriptIndex);
    }

    public bool CanStartScript(GameScript script)
    {
        if (null == script)
        {
            return false;
        }

        // Check if we aren't running anything
        if (null == CurrentScript.Value)
        {
            return true;
        }
        
        // Check for whether or not we can start a new command script
        else if (script is CommandScript)
        {
            // Current script cannot be interrupted
            if (CurrentScript.Value.InterruptFrame < 0)
            {
                // InterruptFrame defaults to -1, so JUMP and both dashes cannot be replaced by any
                // command while they run.
                return false;
            }

            // Interrupt frame not reached yet
            else if (CurrentScriptTime.Value < CurrentScript.Value.InterruptFrame)
            {
                // For INTRPT_TEST (interrupt 3), a new command is refused at counts 0 to 2 and
                // accepted from 3.
                return false;
            }
        }

        // Scripts that aren't CommandScripts skip the interrupt checks.
        return true;
    }

    public bool StartScript(int scriptIndex)
    {
        // Find returns the first script with that Index, or null.
        var script = CommandScripts.Find(s => s.Index == scriptIndex);

        if (null == script)
        {
            Debug.LogError(String.Format("Could not find script index! scriptIndex: {0}", scriptIndex));
        }

        // An unknown index reaches here as null, and CanStartScript returns false for null, so
        // nothing starts.
        if (!CanStartScript(script))
        {
            return false;
        }

        // A new script always starts from count 0.
        ResetCurrentScriptInfo();

        CurrentScript.Value = script;

        Debug.Log(String.Format("Started script. Script Name: \"{0}\"", script?.Name));
        return true;
    }

    /// <summary>
    /// PerformScript reads CurrentScript itself; the parameter only supplies Lifetime. With
    /// Lifetime 4, PerformScript runs at counts 0 to 4, and the increment to 5 clears the script,
    /// so it runs Lifetime + 1 times.
    /// </summary>
    public void ExecuteScript(GameScript script)
    {

        if (null != ScriptExecutor)
        {
            ScriptExecutor.PerformScript();
        }
        
        CurrentScriptTime.Value += 1;
        if (CurrentScriptTime.Value > script.Lifetime)
        {
            ResetCurrentScriptInfo();
        }
    }

    public void CancelCurrentScript()
    {
        Debug.Log(String.Format("{0} cancelled script called \"{1}\".", name, CurrentScript?.Value?.Name));
        ResetCurrentScriptInfo();
    }

    /// <summary>
    /// A non-empty inspector list is kept; otherwise the defaults replace it, with a warning only
    /// when the list was null.
    /// </summary>
    public void InitCommandScripts()
    {
        if (null != CommandScripts && CommandScripts.Count > 0)
        {
            return;
        }

        if (null == CommandScripts)
        {
            LogFunctions.LogNull(name, "CommandScripts", LogType.Warning);
        }

        CommandScripts = new List<CommandScript>()
        {
            new CommandScript(CSI_JUMP, "JUMP", 4)
            {
                // JUMP and the dashes keep the default interrupt -1; INTRPT_TEST's fourth argument
                // 3 allows interruption from count 3.
                IsVelocityModifier = CommandScript.VelModOptions.Y,
                VelocityModifier = new Vector2(0,4)
            },

            new CommandScript(CSI_DASH_FORWARD, "DASH_FORWARD", 10)
            {
                IsVelocityModifier = CommandScript.VelModOptions.Both,
                VelocityModifier = new Vector2(2, 0)

            },

            new CommandScript(CSI_DASH_BACK, "DASH_BACK", 10)
            {
                IsVelocityModifier = CommandScript.VelModOptions.Both,
                VelocityModifier = new Vector2(-2, 0)

            },


            new CommandScript(CSI_INTRPT_TEST, "INTRPT_TEST", 5, 3),
        };
    }

    private void ResetCurrentScriptInfo()
    {
        CurrentScript.Value = null;
        CurrentScriptTime.Value = 0;
    }

    #endregion /Script Setup Functions

}
