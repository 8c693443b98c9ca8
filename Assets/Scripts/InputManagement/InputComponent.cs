/*
 * Turns raw horizontal and vertical axis values into held, just-pressed and just-released
 * direction flags each frame, records every change as a newest-first history entry carrying the
 * frames since the previous entry, and tests that history against its command list. A match is
 * sent as a script index through CmdEvent, which falls back to the scene's ScriptRunner. The Gap
 * asset is the frame counter behind the history: it is zeroed when an entry is added and raised by
 * one at the end of each frame. Two BoolVariables mirror left and right holding for other
 * components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.InputManagement.Command;

namespace Assets.Scripts.InputManagement
{
    public class InputComponent : MonoBehaviour
    {

        #region Constants

        public const float DEADZONE = 0.2f;

        /// <summary>
        /// Once an insert makes 11 entries, the one at index 10, the oldest, is dropped.
        /// </summary>
        private const int MAX_INPUT_BUFFER = 10;

        /// <summary>
        /// Fewest entries ReadInputs needs, and the matcher's default minimum, because the matcher
        /// reads the second entry right after the newest one matches.
        /// </summary>
        protected internal const int MINIMUM_INPUT_COUNT = 2;

        #endregion /Constants


        #region Fields

        // Event Command Invoke
        public CommandEvent CmdEvent;

        /// <summary>
        /// Written every frame from IsHoldingRight and IsHoldingLeft by UpdateMovementFlags.
        /// </summary>
        public BoolVariable IsMovingRight;
        public BoolVariable IsMovingLeft;

        /// <summary>
        /// Held flags persist across frames; every press and release is detected by comparing
        /// against them.
        /// </summary>
        public bool IsHoldingLeft = false;
        public bool IsHoldingRight = false;
        public bool IsHoldingUp = false;
        public bool IsHoldingDown = false;

        /// <summary>
        /// Just-pressed and just-released flags are true only inside UpdateInputInfo:
        /// ResetJustFrameFlags clears them before it returns, so code reading them after this
        /// Update sees false.
        /// </summary>
        public bool HasJustPressedLeft = false;
        public bool HasJustPressedRight = false;
        public bool HasJustPressedUp = false;
        public bool HasJustPressedDown = false;

        public bool HasJustReleasedLeft = false;
        public bool HasJustReleasedRight = false;
        public bool HasJustReleasedUp = false;
        public bool HasJustReleasedDown = false;

        /// <summary>
        /// IsNeutral holds while both rounded axes are zero; HasJustGoneNeutral marks only the
        /// frame it begins.
        /// </summary>
        public bool IsNeutral = false;
        public bool HasJustGoneNeutral = false;

        /// <summary>
        /// Bitwise OR of this frame's directions, or NEUTRAL; a diagonal such as down and forward
        /// holds DOWN | FORWARD.
        /// </summary>
        private InputEnum _inputs;

        /// <summary>
        /// Frames since the last history entry; each new entry stores its current value.
        /// </summary>
        public IntegerVariable Gap;

        public List<InputHistoryEntry> InputHistory;

        public InputDisplay InputDisplay;

        public List<CommandEntry> Commands;
        public bool CommandMatchingEnabled = true;

        #endregion /Fields


        #region Functions - Just pressed/released properties

        public bool HasJustPressedDirection
        {
            get
            {
                return HasJustPressedLeft || HasJustPressedRight || HasJustPressedUp || HasJustPressedDown;
            }
        }

        public bool HasJustReleasedDirection
        {
            get
            {
                return HasJustReleasedLeft || HasJustReleasedRight || HasJustReleasedUp || HasJustReleasedDown;
            }
        }

        #endregion /Functions


        #region Functions - MonoBehaviour

        /// <summary>
        /// The history list is created here, so UpdateInputInfo must not run before Start.
        /// </summary>
        private void Start()
        {
            InputHistory = new List<InputHistoryEntry>(MAX_INPUT_BUFFER);
            InitCommandEntries();

            if (null == IsMovingLeft || null == IsMovingRight)
            {
                LogFunctions.LogNullReference(name, "Movement", LogType.Warning);
            }

            if (null == InputDisplay)
            {
                LogFunctions.LogNull(name, "InputDisplay", LogType.Warning);
            }

            if (null == Gap)
            {
                LogFunctions.LogNullReference(name, "Gap", LogType.Exception);
                // The replacement instance keeps the counter working, though no other component
                // references it.
                Gap = ScriptableObject.CreateInstance<IntegerVariable>();
            }
        }

        private void Update()
        {

            // Raw axis values carry no smoothing; the deadzone alone decides what counts as a
            // press.
            UpdateInputInfo(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), DEADZONE);

            UpdateMovementFlags();
        }

        #endregion /Functions


        #region Functions - Helper

        /// <param name="fInputDirectionX">Value of input axis in the x direction (horizontal)</param>
        /// <param name="fInputDirectionY">Value of input axis in the y direction (vertical)</param>
        /// <param name="deadzone">Optional parameter to modify the deadzone threshold for the input axes</param>
        public void UpdateInputInfo(float fInputDirectionX, float fInputDirectionY, float deadzone = DEADZONE)
        {
            // Order matters: the flags must be set before the history reads them, the history must
            // be written before the just-frame flags are cleared, and Gap is raised last.
            UpdateDirectionalInputFlags(fInputDirectionX, fInputDirectionY, deadzone);
            UpdateInputHistory();
            ResetJustFrameFlags();

            // Raising Gap after the history step leaves it at 1 on an entry frame; two quiet
            // frames take it to 3, and a change on the next frame stores 3 in the new entry.
            Gap.Value = Gap.Value + 1;
        }

        /// <summary>
        /// Process input information for directional axes.
        /// </summary>
        /// <param name="fInputDirectionX">Value of the input axis in the x direction (horizontal)</param>
        /// <param name="fInputDirectionY">Value of the input axis in the y direction (vertical)</param>
        /// <param name="deadzone">Optional parameter to modify the deadzone threshold for the input axes</param>
        public void UpdateDirectionalInputFlags(float fInputDirectionX, float fInputDirectionY, float deadzone = DEADZONE)
        {
            // Only the sign of each rounded axis matters: x below zero is BACK, above is FORWARD;
            // y below zero is DOWN, above is UP.
            int intInputDirectionX = MathX.RoundToInt(fInputDirectionX, deadzone);
            int intInputDirectionY = MathX.RoundToInt(fInputDirectionY, deadzone);

            // Start with no inputs selected
            _inputs = InputEnum.NEUTRAL;

            // Left right
            if (intInputDirectionX < 0) // Left
            {
                // Pressed fires only on the first frame of a hold.
                if (!IsHoldingLeft)
                {
                    HasJustPressedLeft = IsHoldingLeft = true;
                }
                _inputs |= InputEnum.BACK;
            }
            else // !Left
            {
                // Released is true only when the direction was held last frame; the hold then
                // clears.
                HasJustReleasedLeft = IsHoldingLeft;
                IsHoldingLeft = false;
            }

            if (intInputDirectionX > 0) // Right
            {
                if (!IsHoldingRight)
                {
                    HasJustPressedRight = IsHoldingRight = true;
                }
                _inputs |= InputEnum.FORWARD;
            }
            else // !Right
            {
                HasJustReleasedRight = IsHoldingRight;
                IsHoldingRight = false;
            }

            // Up down
            if (intInputDirectionY < 0) // Down
            {
                if (!IsHoldingDown)
                {
                    HasJustPressedDown = IsHoldingDown = true;
                }
                _inputs |= InputEnum.DOWN;
            }
            else // !Down
            {
                HasJustReleasedDown = IsHoldingDown;
                IsHoldingDown = false;
            }

            if (intInputDirectionY > 0) // Up
            {
                if (!IsHoldingUp)
                {
                    HasJustPressedUp = IsHoldingUp = true;
                }
                _inputs |= InputEnum.UP;
            }
            else // !Up
            {
                HasJustReleasedUp = IsHoldingUp;
                IsHoldingUp = false;
            }

            // Neutral is decided last because it needs both axes; leaving neutral has no flag of
            // its own, but the new direction's pressed flag still triggers a history entry.
            if (intInputDirectionX == 0 && intInputDirectionY == 0) // Neutral
            {
                if (!IsNeutral)
                {
                    HasJustGoneNeutral = IsNeutral = true;
                }
                _inputs = InputEnum.NEUTRAL;
            }
            else // Not neutral
            {
                IsNeutral = false;
            }
        }
        
        public void UpdateMovementFlags()
        {
            // Start only warns when a flag is unassigned, so each is written only when assigned.
            if (null != IsMovingRight)
            {
                IsMovingRight.Value = IsHoldingRight;
            }
            if (null != IsMovingLeft)
            {
                IsMovingLeft.Value = IsHoldingLeft;
            }
        }

        /// <summary>
        /// Only frames with a press, a release or an entry into neutral add an entry; a steady hold
        /// adds none, and the next entry's Gap then counts how long it lasted.
        /// </summary>
        public void UpdateInputHistory()
        {
            if (!(
                HasJustPressedDirection ||
                HasJustReleasedDirection ||
                HasJustGoneNeutral
            )) // If nothing happened to input history, return
            {
                return;
            }

            // Create new input entry and add it to the beginning of the history
            AddNewInputToHistory(new InputHistoryEntry(_inputs, Gap.Value));

            // Update input display
            if (null != InputDisplay)
            {
                // The display is redrawn only when the history changes; its gap text updates
                // separately each frame.
                InputDisplay.UpdateInputDisplay(InputHistory);
            }
        }

        /// <summary>
        /// Inserting at index 0 keeps the list newest first, the order CommandMatcher walks.
        /// </summary>
        public void AddNewInputToHistory(InputHistoryEntry inputEntry)
        {
            // Add new input and reset the gap
            InputHistory.Insert(0, inputEntry);
            // When called from UpdateInputInfo, the increment at the end of the same frame raises
            // this to 1.
            Gap.Value = 0;

            // Check if need to remove older entries (over the MAX_INPUT_BUFFER limit)
            if (MAX_INPUT_BUFFER < InputHistory.Count)
            {
                // Each call adds one entry, so removing one item restores the cap of 10.
                InputHistory.RemoveAt(MAX_INPUT_BUFFER);
            }

            // Check for matching inputs
            if (CommandMatchingEnabled)
            {
                // Matching runs once per new entry, not once per frame.
                ReadInputs();
            }
        }

        private void ResetJustFrameFlags()
        {
            HasJustPressedUp = HasJustPressedDown = HasJustPressedLeft = HasJustPressedRight = HasJustGoneNeutral = false;
            HasJustReleasedUp = HasJustReleasedDown = HasJustReleasedLeft = HasJustReleasedRight = false;
        }

        /// <summary>
        /// Commands are tested only when the newest entry is a direction; CommandMatcher returns
        /// the index of the first command in list order that matches, or a negative code.
        /// </summary>
        public void ReadInputs()
        {
            if (InputHistory.Count < MINIMUM_INPUT_COUNT)
            {
                return;
            }

            // Don't check neutral inputs
            if (InputHistory[0].Input == InputEnum.NEUTRAL)
            {
                return;
            }

            var commandIndex = CommandMatcher.GetMatchingCommand(InputHistory, Commands);
            // Negative values are the matcher's not-found and too-few-inputs codes, so only a real
            // list index reaches here.
            if (commandIndex >= 0)
            {
                var command = Commands[commandIndex];
                BroadcastCommand(command.ScriptIndex);
            }

        }

        /// <summary>
        /// When CmdEvent is null it is created and given the first ScriptRunner found in the scene
        /// as its listener; otherwise its existing listeners receive the index.
        /// </summary>
        public void BroadcastCommand(int commandScriptIndex)
        {
            if (null == CmdEvent)
            {
                CmdEvent = new CommandEvent();
                CmdEvent.AddListener(FindObjectOfType<ScriptRunner>().OnReceiveCommand);
            }

            CmdEvent.Invoke(commandScriptIndex);
        }

        /// <summary>
        /// Rebuilt on every Start, replacing any Commands set in the inspector; list order sets
        /// match priority.
        /// </summary>
        public void InitCommandEntries()
        {
            Commands = new List<CommandEntry>();

            // A double tap: the neutral between taps is recorded as its own entry.
            var dashForwardCommand = new CommandEntry(
                name: "DASH_FORWARD",
                scriptIndex: ScriptRunner.CSI_DASH_FORWARD,
                parts: new List<InputEnum>()
                {
                    InputEnum.FORWARD,
                    InputEnum.NEUTRAL,
                    InputEnum.FORWARD
                },
                directionLeniency: LeniencyEnum.EXACT,
                buttonLeniency: LeniencyEnum.CLOSE,
                partsLeniency: LeniencyEnum.EXACT
            );

            // Mirrors the forward dash with BACK. For either dash, tap, release and tap again
            // leave newest-first entries BACK, NEUTRAL, BACK; the newest entry's Gap (time spent
            // neutral) and the NEUTRAL entry's Gap (the first tap's hold) must each be at most 8
            // frames.
            var dashBackwardCommand = new CommandEntry(
                name: "DASH_BACK",
                scriptIndex: ScriptRunner.CSI_DASH_BACK,
                parts: new List<InputEnum>()
                {
                    InputEnum.BACK,
                    InputEnum.NEUTRAL,
                    InputEnum.BACK
                },
                directionLeniency: LeniencyEnum.EXACT,
                buttonLeniency: LeniencyEnum.CLOSE,
                partsLeniency: LeniencyEnum.EXACT
            );

            // Uses the default buffer and a leniency of 0. A match would broadcast -1, which
            // ScriptRunner.StartScript does not find, so it logs an error and starts nothing.
            var dummyCommand = new CommandEntry(
                name: "DUMMY",
                scriptIndex: -1,
                parts: new List<InputEnum>()
                {
                    InputEnum.DOWN,
                    InputEnum.UP,
                    InputEnum.BACK,
                    InputEnum.FORWARD,
                }
            );

            // Added first, so it is tested before both dashes.
            Commands.Add(dummyCommand);
            Commands.Add(dashForwardCommand);
            Commands.Add(dashBackwardCommand);
        }

        #endregion /Functions

    }
}
