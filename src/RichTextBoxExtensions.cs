/*
 * Appends text at the end of a RichTextBox in a given font and color, then resets the selection
 * color to the box's default.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Configure_Fennovik_License_Server
{
    public static class RichTextBoxExtensions
    {
        public static void AppendText(this RichTextBox box, string text, Color color, Font font)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionFont = font;
            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }
    }
}
