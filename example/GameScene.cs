/*
 * Builds one playable scene from shared assets and runs it frame by frame without Unity's own
 * loop. The constructor makes the assets first, then the input, player and readout objects, and
 * hands the same variable instances to several components so that what one writes another reads:
 * the current script and its time go to ScriptRunner, PlrCtrl and ScriptDisplay, and the move
 * flags go to both InputComponent and Movement. Callers construct the scene, call Start once, then
 * call Frame for each tick.
 */
using System.Collections.Generic;
using Assets.Scripts.InputManagement;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene Unity would load: creates the player, the input and the three readouts, shares the
/// assets between them, and runs their frames with a plain physics step.
/// </summary>
public class GameScene
{
    #region Constants

    /// <summary>
    /// Seconds of physics a frame.
    /// </summary>
    public const float FRAME_TIME = 0.1f;
    public const float GRAVITY = 9.81f;
    /// <summary>
    /// Layer 8 as a one-bit mask, value 256; the feet's touched layers and PlrCtrl.GroundLayer get
    /// this same value, so masking one with the other finds the ground.
    /// </summary>
    public const int GROUND_LAYER = 1 << 8;

    #endregion /Constants


    #region Fields

    public InputComponent InputComponent;
    public InputDisplay InputDisplay;

    public Rigidbody2D Body;
    public SpriteRenderer Sprite;
    public CapsuleCollider2D ColliderFeet;
    public ScriptRunner ScriptRunner;
    public PlrCtrl PlrCtrl;
    public AbilityBasicMovement Movement;

    public ScriptDisplay ScriptDisplay;
    public LimiterIndicatorBehaviour LimiterIndicator;

    public GameScriptVariable CurrentScript;
    public IntegerVariable CurrentScriptTime;

    #endregion /Fields


    #region Constructor(s)

    public GameScene()
    {
        // Must come first: every GameObject adds itself to the engine's static list when built, so
        // without clearing it the objects of an earlier scene would also get Start and the frame
        // messages.
        Engine.NewScene();

        CurrentScript = ScriptableObject.CreateInstance<GameScriptVariable>();
        CurrentScriptTime = ScriptableObject.CreateInstance<IntegerVariable>();

        Movement = ScriptableObject.CreateInstance<AbilityBasicMovement>();
        Movement.IsEnabled = true;
        Movement.MaxMoveSpeedPositive = new FloatReference { UseConstant = true, ConstantValue = 5f };
        Movement.MaxMoveSpeedNegative = new FloatReference { UseConstant = true, ConstantValue = -5f };
        Movement.SpeedLimitDecelerator = new FloatReference { UseConstant = true, ConstantValue = 0.9f };
        Movement.IsMovingForward = ScriptableObject.CreateInstance<BoolVariable>();
        Movement.IsMovingBackward = ScriptableObject.CreateInstance<BoolVariable>();

        // Input, read before the behaviours that act on it
        InputComponent = new GameObject("Input").AddComponent<InputComponent>();
        // These are the same BoolVariable instances as Movement's flags, so the movement reads
        // what the input component sets.
        InputComponent.IsMovingRight = Movement.IsMovingForward;
        InputComponent.IsMovingLeft = Movement.IsMovingBackward;

        InputDisplay = new GameObject("InputDisplay").AddComponent<InputDisplay>();
        InputDisplay.TextHeader = NewText("TextHeader");
        InputDisplay.TextInputHistory = NewText("TextInputHistory");
        InputDisplay.TextGap = NewText("TextGap");
        // The chained assignment gives both the same IntegerVariable, so the display reads the gap
        // that the component writes.
        InputDisplay.Gap = InputComponent.Gap = ScriptableObject.CreateInstance<IntegerVariable>();
        InputComponent.InputDisplay = InputDisplay;

        // Player
        var player = new GameObject("Player");
        Body = player.AddComponent<Rigidbody2D>();
        Sprite = player.AddComponent<SpriteRenderer>();
        ColliderFeet = player.AddComponent<CapsuleCollider2D>();
        // The body starts at height 0, so the feet begin on the ground before the first physics
        // step sets this.
        ColliderFeet.TouchedLayers = GROUND_LAYER;

        ScriptRunner = player.AddComponent<ScriptRunner>();
        ScriptRunner.CurrentScript = CurrentScript;
        ScriptRunner.CurrentScriptTime = CurrentScriptTime;
        ScriptRunner.CommandScripts = new List<CommandScript>();

        PlrCtrl = player.AddComponent<PlrCtrl>();
        PlrCtrl.rb2d = Body;
        PlrCtrl.ColliderFeet = ColliderFeet;
        PlrCtrl.ColliderBody = player.AddComponent<CircleCollider2D>();
        PlrCtrl.GroundLayer = GROUND_LAYER;
        PlrCtrl.ScriptRunner = ScriptRunner;
        PlrCtrl.CurrentScript = CurrentScript;
        PlrCtrl.Movement = Movement;
        PlrCtrl.SpeedX = ScriptableObject.CreateInstance<FloatVariable>();

        // Readouts
        ScriptDisplay = new GameObject("ScriptDisplay").AddComponent<ScriptDisplay>();
        ScriptDisplay.CurrentScript = CurrentScript;
        ScriptDisplay.CurrentScriptTime = CurrentScriptTime;
        ScriptDisplay.TxtCurrentScript = NewText("TxtCurrentScript");
        ScriptDisplay.TxtCurrentScriptTime = NewText("TxtCurrentScriptTime");

        LimiterIndicator = new GameObject("LimiterIndicator").AddComponent<LimiterIndicatorBehaviour>();
        // Speed follows PlrCtrl.SpeedX because UseConstant stays false, while the limit is the
        // very reference that holds Movement's positive maximum of 5.
        LimiterIndicator.Speed = new FloatReference { Variable = PlrCtrl.SpeedX };
        LimiterIndicator.SpeedLimit = Movement.MaxMoveSpeedPositive;
        LimiterIndicator.Text = NewText("TextSpeed");
    }

    #endregion /Constructor(s)


    #region Functions

    /// <summary>
    /// Sent once to every behaviour before the first frame.
    /// </summary>
    public void Start()
    {
        Engine.Send("Start");
    }

    /// <summary>
    /// One frame: the device's input, FixedUpdate, the physics step, then Update.
    /// </summary>
    public void Frame(float horizontal, float vertical, bool jump = false)
    {
        Input.SetAxisRaw("Horizontal", horizontal);
        Input.SetAxisRaw("Vertical", vertical);
        Input.SetButton("Jump", jump);

        // The behaviours get each message in the order their objects were created, then in the
        // order their components were added.
        Engine.Send("FixedUpdate");
        StepPhysics();
        Engine.Send("Update");
    }

    /// <summary>
    /// The velocity moves the body, gravity pulls it down and flat ground at height 0 stops it.
    /// The feet touch the ground layer while on it.
    /// </summary>
    private void StepPhysics()
    {
        // Gravity changes velocity before position, so the new velocity moves the body; standing
        // at 0 gives a y velocity of -0.981 and a height of -0.0981, which the clamp below resets
        // to 0 and 0.
        var velocity = new Vector2(Body.velocity.x, Body.velocity.y - GRAVITY * FRAME_TIME);
        var position = new Vector2(Body.position.x + velocity.x * FRAME_TIME, Body.position.y + velocity.y * FRAME_TIME);

        if (position.y <= 0)
        {
            position.y = 0;
            velocity.y = 0;
        }

        Body.velocity = velocity;
        Body.position = position;
        // Only a body at height 0 after the step reports the ground layer; in the air the feet
        // touch nothing.
        ColliderFeet.TouchedLayers = position.y <= 0 ? GROUND_LAYER : 0;
    }

    /// <summary>
    /// Each text gets its own GameObject; Text is a Component but not a Behaviour, so it receives
    /// no messages.
    /// </summary>
    private static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    #endregion /Functions
}
