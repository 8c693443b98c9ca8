/*
 * Drives the example scene through whole frames and checks what each job shows: the input history,
 * the readouts, the double-tap dash, the script lifetime, movement and the speed limiter. Every
 * test builds its own GameScene, which clears the static scene, and StartedScene sends Start
 * before any frame, as the program does. Frames repeats one stick position without jump, and
 * CaptureLog collects what the console-backed Debug prints.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene and input are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each through the example's scene as the start runs it.
/// </summary>
public class JobTests
{
    internal static GameScene StartedScene()
    {
        var scene = new GameScene();
        scene.Start();
        return scene;
    }

    internal static void Frames(GameScene scene, int count, float horizontal = 0, float vertical = 0)
    {
        for (var i = 0; i < count; i++)
        {
            scene.Frame(horizontal, vertical);
        }
    }

    /// <summary>
    /// Debug writes to Console, so swapping Console.Out catches the log; the finally restores the
    /// console even when the action throws.
    /// </summary>
    internal static string CaptureLog(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void StickInputRecordsEachEdgeNewestFirstAndMovesThePlayer()
    {
        var scene = StartedScene();

        scene.Frame(1, 0);
        Assert.True(scene.Movement.IsMovingForward.Value);

        scene.Frame(0.1f, 0); // inside the dead zone
        scene.Frame(-1, 0);
        Assert.True(scene.Movement.IsMovingBackward.Value);
        Assert.False(scene.Movement.IsMovingForward.Value);
        // The history is newest first, each entry with its gap: the first forward edge gets 0, the
        // 0.1 stick reads as neutral one frame later, and back comes one frame after that.
        Assert.Equal(new[] { "BACK (1)", "NEUTRAL (1)", "FORWARD (0)" },
            scene.InputComponent.InputHistory.Select(e => e.ToString()));

        for (var i = 0; i < 10; i++)
        {
            scene.Frame(0, i % 2);
        }
        // After ten more alternating frames on top of the three earlier entries, the count settles
        // at ten.
        Assert.Equal(10, scene.InputComponent.InputHistory.Count);
    }

    [Fact]
    public void InputReadoutShowsHeaderDirectionHistoryAndGap()
    {
        var scene = StartedScene();
        Assert.Equal("Input Display", scene.InputDisplay.TextHeader.text);

        Frames(scene, 7, 1);
        scene.Frame(0, 0);
        scene.Frame(1, 0);

        // Seven forward frames, one neutral, then one forward: NEUTRAL came after 7 frames and the
        // newest FORWARD after 1, while the oldest entry keeps gap 0.
        Assert.Equal("\nDirection: FORWARD\n\nInput History:\n\nFORWARD (1), NEUTRAL (7), FORWARD (0)",
            scene.InputDisplay.TextInputHistory.text);
        // The gap counts frames since the newest edge, including the frame of the edge itself: 1
        // now, then 2 after one more forward frame.
        Assert.Equal("Gap: 1", scene.InputDisplay.TextGap.text);
        scene.Frame(1, 0);
        Assert.Equal("Gap: 2", scene.InputDisplay.TextGap.text);
    }

    [Fact]
    public void DoubleTapStartsTheDashOnTheScriptRunner()
    {
        var scene = StartedScene();

        scene.Frame(1, 0);
        scene.Frame(0, 0);
        // Forward, neutral, forward on three consecutive frames is the tap pattern that starts the
        // forward dash.
        scene.Frame(1, 0);

        Assert.Equal(ScriptRunner.CSI_DASH_FORWARD, scene.CurrentScript.Value.Index);
    }

    [Fact]
    public void ScriptRunsItsLifetimeThenClearsAndJumpRefusesCommands()
    {
        var scene = StartedScene();

        scene.Frame(0, 0, jump: true);
        // While the jump runs, the runner refuses to start another script.
        Assert.False(scene.ScriptRunner.StartScript(ScriptRunner.CSI_DASH_FORWARD));
        // The jump lasts four frames: it is still running after the jump frame and three more, and
        // cleared on the fifth.
        Frames(scene, 3);
        Assert.Equal("JUMP", scene.CurrentScript.Value.Name);
        scene.Frame(0, 0);
        Assert.Null(scene.CurrentScript.Value);

        // With nothing running, the interrupt-test script starts, and cancelling it clears the
        // shared current script at once.
        Assert.True(scene.ScriptRunner.StartScript(ScriptRunner.CSI_INTRPT_TEST));
        scene.ScriptRunner.CancelCurrentScript();
        Assert.Null(scene.CurrentScript.Value);
    }

    [Fact]
    public void ScriptReadoutShowsTheRunningScriptOrPlaceholders()
    {
        var scene = StartedScene();

        scene.Frame(0, 0);
        Assert.Equal("Current Script", scene.ScriptDisplay.TxtCurrentScript.text);
        Assert.Equal("0 / 0", scene.ScriptDisplay.TxtCurrentScriptTime.text);

        scene.Frame(0, 0, jump: true);
        scene.Frame(0, 0);
        // One frame after the jump frame, the readout shows index and name, and time 2 of a
        // lifetime of 4; with nothing running it shows placeholder text and 0 / 0.
        Assert.Equal("9: JUMP", scene.ScriptDisplay.TxtCurrentScript.text);
        Assert.Equal("2 / 4", scene.ScriptDisplay.TxtCurrentScriptTime.text);
    }

    [Fact]
    public void PlayerAcceleratesToTheLimitReversesJumpsAndDecays()
    {
        var scene = StartedScene();

        Frames(scene, 7, 1);
        // Seven frames of full right stick reach Movement's maximum of 5 exactly, and SpeedX
        // mirrors the body's x velocity.
        Assert.Equal(5f, scene.Body.velocity.x);
        Assert.Equal(5f, scene.PlrCtrl.SpeedX.Value);

        Frames(scene, 2, -1);
        Assert.Equal(3f, scene.Body.velocity.x); // twice the push while reversing on the ground

        scene.Frame(0, 0, jump: true);
        Assert.Equal(4f, scene.Body.velocity.y); // the jump's first step lifts the body
        Frames(scene, 2);
        Assert.True(scene.Body.position.y > 0);
        Assert.Equal(Color.magenta, scene.Sprite.color);

        // Forty idle frames are enough to fall back to height 0, restore the white sprite and
        // decay the x speed to 0.
        Frames(scene, 40);
        Assert.Equal(0f, scene.Body.position.y);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), scene.Sprite.color);
        Assert.Equal(0f, scene.Body.velocity.x);

        // Without a Movement, Start only warns and the player still decays on the ground.
        scene = new GameScene();
        scene.PlrCtrl.Movement = null;
        scene.Start();
        scene.Body.velocity = new Vector2(3f, 0f);
        scene.Frame(0, 0);
        // One grounded idle frame scales 3 to 2.7, a factor of 0.9; the check allows three
        // decimals of float error.
        Assert.Equal(2.7f, scene.Body.velocity.x, 3);
    }

    [Fact]
    public void SpeedReadoutShowsSpeedRedOverTheLimit()
    {
        var scene = StartedScene();

        Frames(scene, 7, 1);
        Assert.Equal("5", scene.LimiterIndicator.Text.text);
        Assert.Equal(Color.green, scene.LimiterIndicator.Text.color);

        scene.Frame(0, 0);
        // The neutral frame and the two forward frames complete a forward, neutral, forward tap.
        Frames(scene, 2, 1); // the dash pushes past the limit

        // The readout prints SpeedX in invariant culture and turns red above the limit, against
        // green at exactly 5.
        Assert.Equal(scene.PlrCtrl.SpeedX.Value.ToString(CultureInfo.InvariantCulture), scene.LimiterIndicator.Text.text);
        Assert.True(scene.PlrCtrl.SpeedX.Value > 5f);
        Assert.Equal(Color.red, scene.LimiterIndicator.Text.color);
    }

    [Fact]
    public void SpeedLimiterCapsOrDampsTheSpeed()
    {
        var limiter = ScriptableObject.CreateInstance<SpeedLimiter>();
        limiter.SpeedLimitMax = new FloatReference { UseConstant = true, ConstantValue = 10f };
        limiter.Damping = new FloatReference { UseConstant = true, ConstantValue = 0.5f };

        // Without damping the sum is capped: 3 + 2 is 5, 9 + 3 is 12 and is capped to 10, and 14 +
        // 0 is capped to 10.
        Assert.Equal(5f, limiter.LimitSpeed(3f, 2f));
        Assert.Equal(10f, limiter.LimitSpeed(9f, 3f));
        Assert.Equal(10f, limiter.LimitSpeed(14f, 0f));

        limiter.UseDamping = true;
        // With damping on, the same 14 gives 8, below the cap, so damping does more than clamp.
        Assert.Equal(8f, limiter.LimitSpeed(14f, 0f));
    }
}
