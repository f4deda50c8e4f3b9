/*
 * List box subclass that sets alternating row colors, a selection color and a gray border when it
 * is constructed.
 */
using System.Drawing;
using CSharpWin;
using util.wfUtil;

namespace MyControlEx
{
    // 根据ListBoxEx的示例代码改成自己的样式
    public class MyListBox : CSharpWin.ListBoxEx
    {
        public MyListBox()
        {
            // These two row colors match the ones MyListView uses.
            this.RowBackColor1 = Color.FromArgb(216, 221, 227);
            this.RowBackColor2 = Color.FromArgb(245, 246, 248);
            this.SelectedColor = Color.FromArgb(113, 28, 118);
            this.BorderColor = Color.FromArgb(163, 163, 163);
        }
    }
}
