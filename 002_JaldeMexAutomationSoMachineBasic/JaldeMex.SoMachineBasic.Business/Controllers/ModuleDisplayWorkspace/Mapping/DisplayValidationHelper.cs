using System;
using System.Linq;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping
{
    /// <summary>
    /// Keeps the texts typed for the display within the width (in characters) of its keypad
    /// control.
    /// </summary>
    public static class DisplayValidationHelper
    {
        /// <summary>
        /// Shrinks a text just edited to maxWidth characters by dropping the characters of the
        /// last change that do not fit; caretIndex is where the caret goes in the result.
        /// </summary>
        public static string ShrinkToFitKeyPadControl(string text, int maxWidth, TextChangedEventArgs e, out int caretIndex)
        {
            var change = e.Changes.Last();
            return ShrinkToFitKeyPadControl(text, maxWidth, change.Offset, change.AddedLength, out caretIndex);
        }

        /// <summary>
        /// Same with the change given as the offset and length of the inserted characters. A
        /// change outside the text throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ShrinkToFitKeyPadControl(string text, int maxWidth, int changeOffset, int addedLength, out int caretIndex)
        {
            if (changeOffset < 0 || addedLength < 0 || changeOffset + addedLength > text.Length)
            {
                throw new ArgumentOutOfRangeException("changeOffset");
            }
            int excess = text.Length - maxWidth;
            if (excess <= 0)
            {
                caretIndex = changeOffset + addedLength;
                return text;
            }
            // The inserted characters that overflow are dropped first; a text that was already
            // too long is then cut at its end.
            int fromChange = Math.Min(excess, addedLength);
            string result = text.Remove(changeOffset + addedLength - fromChange, fromChange);
            caretIndex = changeOffset + addedLength - fromChange;
            if (result.Length > maxWidth)
            {
                result = result.Substring(0, maxWidth);
                caretIndex = Math.Min(caretIndex, maxWidth);
            }
            return result;
        }
    }
}
