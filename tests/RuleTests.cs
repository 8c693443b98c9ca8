/*
 * Tests the single rules beneath the scene's jobs: command matching, rounding, leniency packing,
 * float references, movement limits, script interrupts, velocity overrides and how the readouts
 * handle unassigned fields. Pure helpers are called directly; the rest go through a GameScene,
 * started or not, depending on whether the rule needs Start to have run.
 */
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.InputManagement;
using Assets.Scripts.InputManagement.Command;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Builds the history in argument order, so the first tuple is the newest entry.
    /// </summary>
    private static List<InputHistoryEntry> History(params (InputEnum Input, int Gap)[] newestFirst)
    {
        var history = new List<InputHistoryEntry>();
        foreach (var entry in newestFirst)
        {
            history.Add(new InputHistoryEntry(entry.Input, entry.Gap));
        }
        return history;
    }

    [Fact]
    public void CommandMatcherPrefersEarlierCommandsAndHonoursBufferAndInputCount()
    {
        var tap = new List<InputEnum> { InputEnum.FORWARD, InputEnum.NEUTRAL, InputEnum.FORWARD };
        var commands = new List<CommandEntry> { new CommandEntry("A", 1, tap), new CommandEntry("B", 2, tap) };

        // Both commands share the same inputs, so the match returns index 0, the earlier one in
        // the list.
        Assert.Equal(0, CommandMatcher.GetMatchingCommand(
            History((InputEnum.FORWARD, 5), (InputEnum.NEUTRAL, 5), (InputEnum.FORWARD, 0)), commands));
        // The same inputs with gaps 1 and 9 match neither command.
        Assert.Equal(CommandMatcher.RETURN_CODE_MATCH_NOT_FOUND, CommandMatcher.GetMatchingCommand(
            History((InputEnum.FORWARD, 1), (InputEnum.NEUTRAL, 9), (InputEnum.FORWARD, 0)), commands));
        // A single entry holds fewer than the three inputs the commands need, which gives its own
        // code rather than not found.
        Assert.Equal(CommandMatcher.RETURN_CODE_NOT_ENOUGH_INPUTS, CommandMatcher.GetMatchingCommand(
            History((InputEnum.FORWARD, 1)), commands));
    }

    [Fact]
    public void RoundToIntRoundsAwayFromZeroFromTheMedian()
    {
        Assert.Equal(3, MathX.RoundToInt(2.5f));
        Assert.Equal(2, MathX.RoundToInt(2.49f));
        // The second argument moves the rounding point: with 0.7, -0.7 rounds to -1 and -0.69
        // rounds to 0.
        Assert.Equal(-1, MathX.RoundToInt(-0.7f, 0.7f));
        Assert.Equal(0, MathX.RoundToInt(-0.69f, 0.7f));
    }

    [Fact]
    public void CommandEntryPacksOneLeniencyBitEach()
    {
        var entry = new CommandEntry("X", 1, new List<InputEnum>(), LeniencyEnum.EXACT, LeniencyEnum.CLOSE, LeniencyEnum.EXACT);

        // EXACT, CLOSE, EXACT give binary 101, so EXACT sets its bit and CLOSE leaves it clear,
        // and each property reads its own bit back.
        Assert.Equal(5, entry.Leniency);
        Assert.Equal(LeniencyEnum.EXACT, entry.DirectionLeniency);
        Assert.Equal(LeniencyEnum.CLOSE, entry.ButtonLeniency);
        Assert.Equal(LeniencyEnum.EXACT, entry.PartsLeniency);
    }

    [Fact]
    public void FloatReferenceReadsConstantOrVariableAndPrintsAPoint()
    {
        var variable = ScriptableObject.CreateInstance<FloatVariable>();
        variable.Value = 2f;
        var reference = new FloatReference { Variable = variable, ConstantValue = 8.3f };
        // UseConstant defaults to false, so the cast reads the variable's 2, not the constant.
        Assert.Equal(2f, (float) reference);

        reference.UseConstant = true;
        var culture = CultureInfo.CurrentCulture;
        // German culture uses a comma as its decimal mark, so this checks that ToString still
        // prints 8.3 with a point.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("8.3", reference.ToString());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MovementDeceleratesOverTheLimitCapsAtItAndPassesThroughWhenDisabled()
    {
        var scene = new GameScene();
        var movement = scene.Movement;

        // With the scene's limit of 5: a speed of 10 with input 1 gives 9 rather than 5, while 4.5
        // plus 1 is capped at 5; the unlimited form just adds, 4 + 5 = 9.
        Assert.Equal(9f, movement.ApplyLimitedMovement(10f, 1f));
        Assert.Equal(5f, movement.ApplyLimitedMovement(4.5f, 1f));
        Assert.Equal(9f, movement.ApplyUnlimitedMovement(4f, 5f));

        movement.IsEnabled = false;
        // When disabled, both forms return the speed unchanged, and Start logs a warning that
        // names the player.
        Assert.Equal(10f, movement.ApplyLimitedMovement(10f, 1f));
        Assert.Equal(4f, movement.ApplyUnlimitedMovement(4f, 5f));
        Assert.Contains("Movement is not enabled for Player.", JobTests.CaptureLog(scene.Start));
    }

    [Fact]
    public void CommandScriptWaitsForTheInterruptFrame()
    {
        var scene = JobTests.StartedScene();
        var dash = scene.ScriptRunner.CommandScripts.Find(s => s.Index == ScriptRunner.CSI_DASH_FORWARD);

        scene.ScriptRunner.StartScript(ScriptRunner.CSI_INTRPT_TEST);
        // Time 2 is before the interrupt-test script's interrupt frame, so the dash is refused; at
        // 3 it may start.
        scene.CurrentScriptTime.Value = 2;
        Assert.False(scene.ScriptRunner.CanStartScript(dash));
        scene.CurrentScriptTime.Value = 3;
        Assert.True(scene.ScriptRunner.CanStartScript(dash));
    }

    [Theory]
    [InlineData(CommandScript.VelModOptions.X, 3f, 1f)]
    [InlineData(CommandScript.VelModOptions.Y, 1f, 4f)]
    [InlineData(CommandScript.VelModOptions.Both, 3f, 4f)]
    public void OverrideWritesTheModifierIntoTheChosenAxes(CommandScript.VelModOptions axes, float x, float y)
    {
        var scene = JobTests.StartedScene();
        scene.Body.velocity = new Vector2(1f, 1f);
        // Both axes are marked as modified, so the test isolates the override choice: overridden
        // axes take the modifier's 3 or 4, and the others keep the body's 1.
        scene.CurrentScript.Value = new CommandScript(50, "OVERRIDE", 1)
        {
            IsVelocityModifier = CommandScript.VelModOptions.Both,
            IsOverride = axes,
            VelocityModifier = new Vector2(3f, 4f)
        };

        scene.PlrCtrl.PerformScript();

        Assert.Equal(new Vector2(x, y), scene.Body.velocity);
    }

    [Fact]
    public void ReadoutsWithEmptyFieldsLogAndScriptReadoutTurnsOff()
    {
        var scene = new GameScene();
        scene.ScriptDisplay.TxtCurrentScript = null;
        scene.LimiterIndicator.Speed = null;

        var log = JobTests.CaptureLog(scene.Start);
        // It is disabled after Start has run with the null fields, so Send skips it during the
        // frame.
        scene.LimiterIndicator.enabled = false; // it dereferences Speed every frame
        scene.Frame(0, 0);

        // A missing text makes ScriptDisplay disable itself in Start, while the limiter only logs.
        Assert.False(scene.ScriptDisplay.enabled);
        Assert.Contains("Command Script Display Fields was null for ScriptDisplay!", log);
        Assert.Contains("Speed reference not assigned to LimiterIndicator!", log);
    }
}
