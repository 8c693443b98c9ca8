/*
 * One history record: the combined direction state and Gap, which InputComponent sets to the
 * frames since the previous entry; ToString gives "Input (Gap)" for the display.
 */
namespace Assets.Scripts.InputManagement
{
    public class InputHistoryEntry
    {

        #region Fields

        public InputEnum Input;
        public int Gap;

        #endregion /Fields

        #region Constructor(s)

        public InputHistoryEntry(InputEnum input, int gap)
        {
            Input = input;
            Gap = gap;
        }

        #endregion /Constructor(s)

        #region Functions

        public override string ToString()
        {
            return string.Format("{0} ({1})", Input, Gap);
        }

        #endregion /Functions

    }
}
