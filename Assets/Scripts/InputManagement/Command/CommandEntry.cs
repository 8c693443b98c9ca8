/*
 * Describes one input command: the InputEnum parts in the order they are entered, the frame gap
 * allowed between them, the script index to start on a match, and three one-bit leniency settings
 * packed into a byte. The constructors chain, so each fuller overload first sets name and index
 * through the simpler ones.
 */
using System.Collections.Generic;

namespace Assets.Scripts.InputManagement.Command
{
    public class CommandEntry
    {

        #region Constants

        public const int DEFAULT_BUFFER_TIME = 8;

        #endregion /Constants


        #region Static Fields

        /// <summary>
        /// Starts at DEFAULT_BUFFER_TIME; the constructors' default bufferTime uses the constant,
        /// not this field.
        /// </summary>
        public static int DefaultBufferTimeStatic = DEFAULT_BUFFER_TIME;

        #endregion /Static Fields


        #region Fields

        public List<InputEnum> Parts;
        /// <summary>
        /// Largest summed Gap, in frames, CommandMatcher accepts between matched parts, counting
        /// any unmatched entries in between.
        /// </summary>
        public int BufferTime;

        public readonly string Name;
        public readonly int ScriptIndex;

        /// <summary>
        /// A byte value storing the leniencies of this command.
        /// Bit schematic: [XXXXX(parts leniency)(button leniency)(direction leniency)]
        /// </summary>
        public byte Leniency;

        #endregion /Fields


        #region Constructors

        public CommandEntry(string name, int scriptIndex)
        {
            Name = name;
            ScriptIndex = scriptIndex;
        }

        public CommandEntry(string name, int scriptIndex, List<InputEnum> parts, int bufferTime = DEFAULT_BUFFER_TIME)
            : this (name, scriptIndex)
        {
            Parts = parts;
            BufferTime = bufferTime;
        }

        public CommandEntry(string name, int scriptIndex, List<InputEnum> parts, byte leniency, int bufferTime = DEFAULT_BUFFER_TIME)
            : this(name, scriptIndex, parts, bufferTime)
        {
            Leniency = leniency;
        }

        public CommandEntry(string name, int scriptIndex, List<InputEnum> parts, 
            LeniencyEnum directionLeniency, LeniencyEnum buttonLeniency, LeniencyEnum partsLeniency, int bufferTime = DEFAULT_BUFFER_TIME)
            : this(name, scriptIndex, parts, bufferTime)
        {
            // Packs direction into bit 0, button into bit 1 and parts into bit 2; values 1, 0 and
            // 1 give 1 | 0 | 4 = 5.
            Leniency = (byte)(((byte)directionLeniency << 0) | ((byte)buttonLeniency << 1) | ((byte)partsLeniency << 2));
        }

        #endregion /Constructors


        #region Functions - Properties

        /// <summary>
        /// Each getter shifts its bit down and masks with 1, so it yields 0 or 1 cast to
        /// LeniencyEnum; Leniency 5 reads back as 1, 0, 1.
        /// </summary>
        public LeniencyEnum DirectionLeniency
        {
            get { return (LeniencyEnum)(1 & (Leniency >> 0)); }
        }

        public LeniencyEnum ButtonLeniency
        {
            get { return (LeniencyEnum)(1 & (Leniency >> 1)); }
        }

        public LeniencyEnum PartsLeniency
        {
            get { return (LeniencyEnum)(1 & (Leniency >> 2)); }
        }

        #endregion /Functions

    }
}
