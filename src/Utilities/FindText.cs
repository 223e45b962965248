using System;
using System.Windows.Forms;

namespace Configure_Fennovik_License_Server.Utilities
{
    static class FindText
    {
        /// <summary>
        /// Selects the next occurrence of text after the current selection, ignoring case, and
        /// wraps round to the top. An empty text or one that is not there leaves the box as it is.
        /// </summary>
        public static void scrollToText(TextBox box, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            int start = Math.Min(box.SelectionStart + box.SelectionLength, box.TextLength);
            int found = box.Text.IndexOf(text, start, StringComparison.OrdinalIgnoreCase);
            if (found < 0)
            {
                found = box.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase);
            }
            if (found >= 0)
            {
                box.Select(found, text.Length);
                box.ScrollToCaret();
            }
        }
    }
}
