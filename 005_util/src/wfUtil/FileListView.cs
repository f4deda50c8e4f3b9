using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace util.wfUtil
{
    /// <summary>
    /// A Details list of files drawn with its own colours: the header from HeadColor1 to HeadColor2
    /// with HeadColor lines, rows alternating RowBackColor1 / RowBackColor2, the selected row in
    /// SelectedColor, and BorderColor / InnerBorder as its outer and inner frame.
    /// </summary>
    public class FileListView : ListView
    {
        private const int WM_PAINT = 0x000F;

        public FileListView()
        {
            View = View.Details;
            // OwnerDraw makes the OnDraw overrides below do all the painting.
            OwnerDraw = true;
            HeadColor = Color.Gray;
            HeadColor1 = Color.White;
            HeadColor2 = Color.LightGray;
            BorderColor = Color.Gray;
            InnerBorder = Color.White;
            RowBackColor1 = Color.White;
            RowBackColor2 = Color.WhiteSmoke;
            SelectedColor = SystemColors.Highlight;
        }

        public Color HeadColor { get; set; }
        public Color HeadColor1 { get; set; }
        public Color HeadColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color InnerBorder { get; set; }
        public Color RowBackColor1 { get; set; }
        public Color RowBackColor2 { get; set; }
        public Color SelectedColor { get; set; }

        /// <summary>
        /// The type text from the extension, e.g. "PDF 文件" for a.pdf; "文件" without one.
        /// </summary>
        public string GetFileType(string path)
        {
            // "b.tar.gz" gives "GZ 文件", as only the last extension counts.
            string ext = Path.GetExtension(path).TrimStart('.').ToUpper();
            return ext.Length == 0 ? "文件" : ext + " 文件";
        }

        /// <summary>
        /// The extension in lower case, e.g. ".pdf", as the key into the image lists.
        /// </summary>
        public string GetImageKeyByName(string name)
        {
            // "A.PDF" and "a.pdf" share the key ".pdf".
            return Path.GetExtension(name).ToLower();
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            Rectangle r = e.Bounds;
            if (r.Width > 0 && r.Height > 0)
            {
                // Angle 90 runs the gradient from HeadColor1 at the top to HeadColor2 at the
                // bottom.
                using (Brush brush = new LinearGradientBrush(r, HeadColor1, HeadColor2, 90f))
                using (Pen pen = new Pen(HeadColor))
                {
                    e.Graphics.FillRectangle(brush, r);
                    // Lines at Bottom - 1 and Right - 1 stay inside the header cell.
                    e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                    e.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
                }
            }
            TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // In Details view every cell, the first included, goes through OnDrawSubItem, so
            // nothing is drawn here.
            e.DrawDefault = false;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            bool selected = e.Item.Selected;
            // Even rows get RowBackColor1, odd rows RowBackColor2; the selection overrides both.
            Color back = selected ? SelectedColor : e.ItemIndex % 2 == 0 ? RowBackColor1 : RowBackColor2;
            using (Brush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextFormatFlags align = e.Header.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            // Selected text is white whatever SelectedColor is.
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds, selected ? Color.White : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | align);
        }

        protected override void WndProc(ref Message m)
        {
            // The frame is drawn after the base paint so it lies on top of the rows.
            base.WndProc(ref m);
            if (m.Msg != WM_PAINT || !IsHandleCreated)
                return;
            using (Graphics g = Graphics.FromHwnd(Handle))
            using (Pen outer = new Pen(BorderColor))
            using (Pen inner = new Pen(InnerBorder))
            {
                // DrawRectangle covers width + 1 pixels: with a 100 by 50 client the outer frame
                // spans x 0 to 99, the inner 1 to 98.
                g.DrawRectangle(outer, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                g.DrawRectangle(inner, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
            }
        }
    }
}
