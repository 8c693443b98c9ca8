using System.Collections.Generic;

namespace Assets.Scripts.InputManagement.Command
{
    public class CommandMatcher
    {

        #region Constants

        public const int RETURN_CODE_MATCH_NOT_FOUND = -1;
        public const int RETURN_CODE_NOT_ENOUGH_INPUTS = -2;

        #endregion /Constants


        #region Functions

        /// <summary>
        /// Returns the position in commands of the first match, or a negative code. inputs must be
        /// newest first, and earlier commands win ties. Index 1 of inputs and of each command's
        /// parts is read unchecked, so minInputCount and every part count must be at least 2.
        /// </summary>
        public static int GetMatchingCommand(List<InputHistoryEntry> inputs, List<CommandEntry> commands, int minInputCount = InputComponent.MINIMUM_INPUT_COUNT)
        {
            if (inputs.Count < minInputCount)
            {
                return RETURN_CODE_NOT_ENOUGH_INPUTS;
            }

            for (var i = 0; i < commands.Count; i++)
            {
                var command = commands[i];
                // Reverse a copy so the command's own Parts stays oldest first.
                var reversedParts = new List<InputEnum>(command.Parts);
                reversedParts.Reverse();
                int j = 0, k = 0;
                // k is the index of the input we're looking at currently
                //  -- Start at the last part of the command because we're checking it in reverse order
                // Gap is how long it has been since some command input was made (also serves as "buffer" length)
                int gap = inputs[k].Gap;

                // If the first input isn't what the command expected, then skip. Or if the gap is too long, then skip - input doesn't register this command
                if (reversedParts[j] != inputs[k].Input || gap > command.BufferTime)
                {
                    continue;
                }
                else // first input is the command's last input and the buffer (gap) isn't too long
                {
                    // j is the index of the command's inputs
                    j = k = k + 1; // start at the second-to-last part of the command
                }

                // Non-matching entries are skipped, but their gaps add up. A match resets the sum
                // to that entry's gap. For example, with BufferTime 8, gaps of 3 and 4 sum to 7
                // and still pass.
                do
                {
                    if (inputs[k].Input == reversedParts[j])
                    {
                        // If reach the end of the command array, then we have a match
                        if (++j >= reversedParts.Count)
                        {
                            // This is the position in commands, not the command's ScriptIndex.
                            return i;
                        }
                        gap = 0;
                    }
                    gap += inputs[k].Gap;
                    k++;
                } while (k < inputs.Count && gap <= command.BufferTime);

                // Do nothing - iterate to the next command to check
                //   -- (the while loop cycled through all the inputs and nothing registered due to the buffer long being too long)
            }
            return RETURN_CODE_MATCH_NOT_FOUND;
        }

        #endregion /Functions

    }
}
