/*
 * Shows the input history as text: a header set once in Start, a block redrawn by InputComponent
 * after each new entry with the newest direction and every entry from newest to oldest, and a gap
 * line refreshed every frame from the assigned IntegerVariable. Start only logs missing references
 * and leaves the component enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.InputManagement
{
    public class InputDisplay : MonoBehaviour
    {

        #region Constants

        public const string HEADER_TEXT = "Input Display";

        #endregion /Constants


        #region Fields

        public Text TextHeader;
        public Text TextInputHistory;
        public Text TextGap;

        /// <summary>
        /// Read every frame for the gap line, independently of history updates.
        /// </summary>
        public IntegerVariable Gap;

        #endregion /Fields


        #region Functions - MonoBehaviour

        private void Start()
        {
            if (null == TextHeader)
            {
                LogFunctions.LogNull(name, "TextHeader");
            }
            else
            {
                TextHeader.text = HEADER_TEXT;
            }

            if (null == TextInputHistory)
            {
                LogFunctions.LogNull(name, "TextInputHistory");
            }

            if (null == TextGap)
            {
                LogFunctions.LogNull(name, "TextGap");
            }

            if (null == Gap)
            {
                LogFunctions.LogNullReference(name, "Gap", LogType.Exception);
            }
        }


        private void Update()
        {
            UpdateGapDisplay();
        }

        #endregion /Functions


        #region Functions - Helper

        public void UpdateInputDisplay(List<InputHistoryEntry> inputs)
        {
            // Needs a non-empty list; InputComponent calls this right after inserting, so index 0
            // is the newest entry.
            string displayText = string.Format("\nDirection: {0}", inputs[0].Input);

            displayText += "\n\nInput History:\n\n";

            // Entries are written as "Input (Gap)" and joined with commas, with none after the
            // last.
            for (var i = 0; i < inputs.Count; i++)
            {
                displayText += inputs[i].ToString();

                if (i < inputs.Count - 1)
                {
                    displayText += ", ";
                }
            }

            TextInputHistory.text = displayText;
        }

        private void UpdateGapDisplay()
        {
            TextGap.text = "Gap: " + Gap.Value;
        }

        #endregion /Functions

    }
}
