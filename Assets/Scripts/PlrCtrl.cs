/*
 * Drives a Rigidbody2D player. FixedUpdate builds a new velocity from Movement's held flags, the
 * jump button, a pending velocity modifier, a dead band around zero and ground friction.
 * ScriptRunner calls PerformScript once per Update while a script runs; it reads the running
 * script, applies a jump or overrides velocity at once, or adds to _velocityModifier. That
 * modifier is shared between both paths and is consumed and zeroed at the end of each physics
 * step.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.InputManagement;
using UnityEngine;

public class PlrCtrl : MonoBehaviour, IScriptExecutor
{
    #region Constants

    public const float COLLISION_PADDING = 0.1f;
    /// <summary>
    /// Must equal ScriptRunner's indices: UpdateMovement starts CSI_JUMP, and PerformScript
    /// compares the running script's Index with it.
    /// </summary>
    public const int CSI_JUMP = 9;
    public const int CSI_DASH_FORWARD = 10;
    public const int CSI_DASH_BACK = 11;

    public const float DASH_SPEED_FORWARD = 10f;
    public const float DASH_SPEED_BACK = 10f;

    #endregion /Constants


    #region Fields - Components

    public LayerMask GroundLayer;
    public Rigidbody2D rb2d;

    public CircleCollider2D ColliderBody;
    public CapsuleCollider2D ColliderFeet;

    /// <summary>
    /// Set by PerformScript on a jump and cleared in UpdateMovement on landing; FixedUpdate tints
    /// the sprite magenta while it is set.
    /// </summary>
    public bool IsJumping;
    public bool IsJumpBuffered;

    public ScriptRunner ScriptRunner;
    public GameScriptVariable CurrentScript;

    private SpriteRenderer _sprite;
    /// <summary>
    /// Start overwrites this with the sprite's colour, which is restored whenever IsJumping is
    /// false.
    /// </summary>
    [SerializeField]
    private Color _color;

    public SpeedLimiter LimiterForward;
    public SpeedLimiter LimiterBackward;

    public List<Ability> Abilities;
    public AbilityBasicMovement Movement;

    public FloatVariable SpeedX;
    
    /// <summary>
    /// MoveAccelBack is negative and is added just like MoveAccelFore, so each pushes lateralForce
    /// in its own direction.
    /// </summary>
    public float MoveAccelFore = 1f;
    public float MoveAccelBack = -1f;
    public float JumpImpulse = 8f;

    private float _newVelocityX;
    private float _newVelocityY;

    /// <summary>
    /// Filled per Update by PerformScript and used per physics step, so several frames of modifiers
    /// can build up before one step applies them.
    /// </summary>
    private Vector2 _velocityModifier;

    /// <summary>
    /// Horizontal speeds strictly between minus and plus this value snap to zero.
    /// </summary>
    public float ReduceSpeedToZeroWhenBelowThisNumber = 0.5f;

    /// <summary>
    /// Each read tests the feet collider afresh, so a single step can query contact several times.
    /// </summary>
    public bool IsGrounded
    {
        get { return CheckGrounded(); }
    }

    public bool IsAirborne
    {
        get { return !IsGrounded; }
    }

    #endregion /Fields


    #region Functions - MonoBehaviour

    /// <summary>
    /// The SpriteRenderer must be on this object, since its colour is read at once.
    /// </summary>
    private void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _color = _sprite.color;

        if (null == ColliderFeet)
        {
            Debug.LogError(string.Format("{0} has no feet!", name));
        }

        if (null == Abilities)
        {
            Abilities = new List<Ability>();
        }

        if (null == Movement)
        {
            LogFunctions.LogNull(name, "Movement", LogType.Warning);
        }
        else if (!Movement.IsEnabled)
        {
            Debug.LogWarning(string.Format("Movement is not enabled for {0}.", name));
        }
        else if (null == Movement.IsMovingForward || null == Movement.IsMovingBackward)
        {
            Debug.LogError(string.Format("Movement has no assigned BoolVariable for either forward or backward (for {0}).", name));
        }

        if (null == ScriptRunner)
        {
            LogFunctions.LogNull(name, "ScriptRunner");
        }

        if (null == CurrentScript)
        {
            LogFunctions.LogNull(name, "CurrentScript");
        }
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        UpdateMovement();

        // Publishes the horizontal velocity just written, through the FloatVariable.
        SpeedX.Value = rb2d.velocity.x;
        _sprite.color = IsJumping ? Color.magenta : _color;
    }

    

    #endregion /Functions


    #region Functions - Helper

    private void UpdateMovement()
    {
        // Velocities: local copies
        _newVelocityX = rb2d.velocity.x;
        _newVelocityY = rb2d.velocity.y;

        /////// Things to do if input not modified

        // Landed
        if (IsJumping && IsGrounded)
        {
            IsJumping = false;
        }

        /////// Act on input; there is a modified velocity to apply

        float lateralForce;

        // Input, jump and velocity modifiers apply only when Movement passes this check; otherwise
        // only the dead band and deceleration run.
        if (Movement && Movement.IsEnabled) // enabled & assigned
        {
            lateralForce = 0;

            // Player presses move (left/right)
            if (Movement.IsMovingForward.Value)
            {
                // Reversing on the ground adds the acceleration twice: at -3 with forward held,
                // lateralForce becomes 2 * MoveAccelFore = 2.
                if (_newVelocityX < 0 && IsGrounded) // changing direction
                {
                    lateralForce += MoveAccelFore;
                }
                lateralForce += MoveAccelFore; // give forward movement
            }
            else if (Movement.IsMovingBackward.Value)
            {
                if (_newVelocityX > 0 && IsGrounded) // changing direction
                {
                    lateralForce += MoveAccelBack;
                }
                lateralForce += MoveAccelBack; // give backward movement
            }

            // Jump input
            if (Input.GetButton("Jump") && IsGrounded)
            {
                ScriptRunner.StartScript(CSI_JUMP);
            }

            // Apply movement
            _newVelocityX = Movement.ApplyLimitedMovement(_newVelocityX, lateralForce);
            // The X modifier goes through ApplyUnlimitedMovement after the limited lateral step;
            // the Y modifier goes through ApplyLimitedMovement.
            if (_velocityModifier.x != 0)
            {
                _newVelocityX = Movement.ApplyUnlimitedMovement(_newVelocityX, _velocityModifier.x);
            }

            if (_velocityModifier.y != 0)
            {
                _newVelocityY = Movement.ApplyLimitedMovement(_newVelocityY, _velocityModifier.y);
            }
        }

        // The dead band runs before deceleration: 0.5 is not zeroed, decays to 0.45, and is zeroed
        // on the next step.
        if (-ReduceSpeedToZeroWhenBelowThisNumber < _newVelocityX && _newVelocityX < ReduceSpeedToZeroWhenBelowThisNumber)
        {
            _newVelocityX = 0;
        }

        // Deceleration
        if (IsGrounded && (!Movement || !Movement.IsMovingForward.Value && !Movement.IsMovingBackward.Value))
        {
            // Friction applies only on the ground with neither direction held, cutting speed by a
            // tenth per step.
            _newVelocityX *= 0.9f;
        }

        /////// Apply velocity modification

        rb2d.velocity = new Vector2(_newVelocityX, _newVelocityY);

        // Clearing here makes each accumulated modifier apply to one physics step only.
        _velocityModifier = new Vector2(0, 0);
    }

    public bool CheckGrounded()
    {
        // Grounded means the feet collider touches any collider on GroundLayer.
        return ColliderFeet.IsTouchingLayers(GroundLayer);
    }

    /// <summary>
    /// The running script comes from the CurrentScript asset, which must hold a CommandScript for
    /// the cast.
    /// </summary>
    public void PerformScript()
    {
        var script = (CommandScript)CurrentScript.Value;

        if (script.Index == CSI_JUMP)
        {
            IsJumping = true;
            // JUMP also carries the Y modifier flag, so each call both sets Y velocity here and
            // adds VelocityModifier.y (4) to the pending modifier below.
            rb2d.velocity = new Vector2(rb2d.velocity.x, Movement.ApplyLimitedMovement(rb2d.velocity.y, script.VelocityModifier.y, 0, JumpImpulse));
        }

        if (null != rb2d)
        {
            // HasFlag is true for Both as well as the single axis, so a dash's Both adds x 2 or
            // -2, and y 0, on every frame it runs.
            if (script.IsVelocityModifier.HasFlag(CommandScript.VelModOptions.X))
            {
                _velocityModifier.x += script.VelocityModifier.x;
            }

            if (script.IsVelocityModifier.HasFlag(CommandScript.VelModOptions.Y))
            {
                _velocityModifier.y += script.VelocityModifier.y;
            }

            // The switch matches exact values; an override writes the accumulated modifier
            // straight into velocity and clears that axis so UpdateMovement does not add it again.
            // Scripts built without an override hold None, the enum's zero.
            switch (script.IsOverride)
            {
                case CommandScript.VelModOptions.None:
                    break;
                case CommandScript.VelModOptions.Both:
                    rb2d.velocity = new Vector2(_velocityModifier.x, _velocityModifier.y);
                    _velocityModifier = new Vector2();
                    break;
                case CommandScript.VelModOptions.X:
                    rb2d.velocity = new Vector2(_velocityModifier.x, rb2d.velocity.y);
                    _velocityModifier.x = 0;
                    break;
                case CommandScript.VelModOptions.Y:
                    rb2d.velocity = new Vector2(rb2d.velocity.x, _velocityModifier.y);
                    _velocityModifier.y = 0;
                    break;
                default:
                    break;
            }
        }
    }
    #endregion /Functions
}
