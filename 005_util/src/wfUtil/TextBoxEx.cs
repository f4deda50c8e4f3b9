using System.Drawing;
using System.Windows.Forms;

namespace util.wfUtil
{
    /// <summary>
    /// A text box whose FixedSingle border is drawn in BorderColor (highlighted under the mouse
    /// with HotTrack). Enter moves the focus to NextControl, or clicks ActionButton when there is
    /// no NextControl.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private bool _hover;

        public TextBoxEx()
        {
            BorderColor = Color.FromArgb(163, 163, 163);
        }

        public Color BorderColor { get; set; }
        public bool HotTrack { get; set; }
        public Button ActionButton { get; set; }
        public Control NextControl { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Enter)
                return;
            if (NextControl != null)
            {
                NextControl.Focus();
                // SuppressKeyPress is set only when Enter was handled here, so the key never
                // reaches the box. Otherwise Enter behaves as usual.
                e.SuppressKeyPress = true;
            }
            else if (ActionButton != null)
            {
                ActionButton.PerformClick();
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            _hover = true;
            // Invalidate leads to a WM_PAINT, which redraws the border in the hover colour.
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void WndProc(ref Message m)
        {
            // The border is drawn after the base paint has finished, so the control's own WM_PAINT
            // handling cannot paint over it.
            base.WndProc(ref m);
            if (m.Msg != WM_PAINT || BorderStyle != BorderStyle.FixedSingle || !IsHandleCreated)
                return;
            Color color = HotTrack && _hover ? SystemColors.Highlight : BorderColor;
            using (Graphics g = Graphics.FromHwnd(Handle))
            using (Pen pen = new Pen(color))
            {
                // DrawRectangle with a one-pixel pen covers width + 1 pixels, so the -1 keeps the
                // outline inside. A 100x20 client area gets an outline from 0,0 to 99,19.
                g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
