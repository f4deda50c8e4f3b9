/*
 * Check box subclass whose constructor only sets a gray base color.
 */
using System.Drawing;
using CSharpWin;

namespace MyControlEx
{
    public class MyCheckBox:CheckBoxEx
    {
        public MyCheckBox()
        {
            BaseColor = Color.FromArgb(163, 163, 163);
        }
    }
}
