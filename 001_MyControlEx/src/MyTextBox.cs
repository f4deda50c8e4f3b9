/*
 * Text box subclass with a FixedSingle border in the gray the other controls use, and HotTrack
 * turned off.
 */
using System.Drawing;
using System.Windows.Forms;
using CSharpWin;
using util.wfUtil;

namespace MyControlEx
{
    public class MyTextBox : util.wfUtil.TextBoxEx
    {
        public MyTextBox()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BorderColor = Color.FromArgb(163, 163, 163);
            HotTrack = false;
        }
    }
}
