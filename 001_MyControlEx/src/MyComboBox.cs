/*
 * Combo box subclass whose constructor paints base, border and arrow in the gray that the sibling
 * controls use for borders.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using CSharpWin;

namespace MyControlEx
{
    public class MyComboBox : ComboBoxEx
    {
        public MyComboBox()
        {
            this.BaseColor = Color.FromArgb(163, 163, 163);
            this.BorderColor = Color.FromArgb(163, 163, 163);
            this.ArrowColor = Color.FromArgb(163, 163, 163);
        }
    }
}
