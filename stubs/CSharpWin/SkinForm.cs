// Stand-in for the third-party CSharpWin skin library, which no package registry serves.
// Only what MyControlEx and util.wfUtil use is here, written from those callers: a borderless
// form that paints its own caption, border and control box with the colours of its renderer's
// colour table, can be dragged by the caption and, with CanResize, resized by its lower right
// corner.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSharpWin
{
    public class SkinForm : Form
    {
        private const int CaptionHeight = 24;
        private const int BorderWidth = 3;
        private const int BoxWidth = 28;
        private const int GripSize = 8;

        private SkinFormProfessionalRenderer _renderer;
        private bool _active;
        private int _hoverBox = -1;
        private int _pressedBox = -1;
        private Point _dragStart;
        private Size _sizeStart;
        private bool _moving;
        private bool _resizing;

        public SkinForm()
        {
            CanResize = true;
            FormBorderStyle = FormBorderStyle.None;
            Padding = new Padding(BorderWidth, CaptionHeight, BorderWidth, BorderWidth);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public bool CanResize { get; set; }

        public SkinFormProfessionalRenderer Renderer
        {
            get { return _renderer ?? (_renderer = new SkinFormProfessionalRenderer()); }
            set
            {
                _renderer = value;
                Invalidate();
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            _active = true;
            Invalidate();
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            _active = false;
            Invalidate();
            base.OnDeactivate(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
            Renderer.DrawBackground(e.Graphics, ClientRectangle);
            Renderer.DrawCaption(e.Graphics, caption, _active, Text, Font);
            Rectangle[] boxes = ControlBoxes();
            for (int i = 0; i < boxes.Length; i++)
            {
                Renderer.DrawControlBox(e.Graphics, boxes[i], i, _active, i == _hoverBox, i == _pressedBox);
            }
            Renderer.DrawBorder(e.Graphics, new Rectangle(0, 0, Width - 1, Height - 1), _active);
            base.OnPaint(e);
        }

        /// <summary>
        /// From the right: close, then maximize and minimize where the form shows them.
        /// </summary>
        private Rectangle[] ControlBoxes()
        {
            int count = !ControlBox ? 0 : 1 + (MaximizeBox ? 1 : 0) + (MinimizeBox ? 1 : 0);
            Rectangle[] boxes = new Rectangle[count];
            for (int i = 0; i < count; i++)
            {
                boxes[i] = new Rectangle(Width - BorderWidth - BoxWidth * (i + 1), 0, BoxWidth, CaptionHeight - 4);
            }
            return boxes;
        }

        private int BoxAt(Point p)
        {
            Rectangle[] boxes = ControlBoxes();
            for (int i = 0; i < boxes.Length; i++)
            {
                if (boxes[i].Contains(p))
                    return i;
            }
            return -1;
        }

        private bool InGrip(Point p)
        {
            return CanResize && p.X >= Width - GripSize && p.Y >= Height - GripSize;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            _pressedBox = BoxAt(e.Location);
            _dragStart = PointToScreen(e.Location);
            _sizeStart = Size;
            _resizing = InGrip(e.Location);
            _moving = !_resizing && _pressedBox < 0 && e.Y < CaptionHeight;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point screen = PointToScreen(e.Location);
            if (_moving)
            {
                Location = new Point(Location.X + screen.X - _dragStart.X, Location.Y + screen.Y - _dragStart.Y);
                _dragStart = screen;
            }
            else if (_resizing)
            {
                Size = new Size(_sizeStart.Width + screen.X - _dragStart.X, _sizeStart.Height + screen.Y - _dragStart.Y);
            }
            Cursor = InGrip(e.Location) || _resizing ? Cursors.SizeNWSE : Cursors.Default;
            int hover = BoxAt(e.Location);
            if (hover != _hoverBox)
            {
                _hoverBox = hover;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverBox = -1;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int box = BoxAt(e.Location);
            bool clicked = box >= 0 && box == _pressedBox;
            _moving = _resizing = false;
            _pressedBox = -1;
            Invalidate();
            if (!clicked)
                return;
            if (box == 0)
                Close();
            else if (box == 1 && MaximizeBox)
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            else
                WindowState = FormWindowState.Minimized;
        }
    }

    /// <summary>
    /// Paints a SkinForm with the colours of its ColorTable.
    /// </summary>
    public class SkinFormProfessionalRenderer
    {
        public SkinFormProfessionalRenderer()
            : this(new SkinFormColorTable())
        {
        }

        public SkinFormProfessionalRenderer(SkinFormColorTable colorTable)
        {
            ColorTable = colorTable;
        }

        public SkinFormColorTable ColorTable { get; private set; }

        public virtual void DrawBackground(Graphics g, Rectangle rect)
        {
            using (Brush brush = new SolidBrush(ColorTable.Back))
            {
                g.FillRectangle(brush, rect);
            }
        }

        public virtual void DrawCaption(Graphics g, Rectangle rect, bool active, string text, Font font)
        {
            using (Brush brush = new SolidBrush(active ? ColorTable.CaptionActive : ColorTable.CaptionDeactive))
            {
                g.FillRectangle(brush, rect);
            }
            TextRenderer.DrawText(g, text, font, new Rectangle(rect.X + 6, rect.Y, rect.Width - 6, rect.Height), ColorTable.CaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// index 0 is the close box, 1 maximize, 2 minimize.
        /// </summary>
        public virtual void DrawControlBox(Graphics g, Rectangle rect, int index, bool active, bool hover, bool pressed)
        {
            Color back = pressed ? ColorTable.ControlBoxPressed : hover ? ColorTable.ControlBoxHover : active ? ColorTable.ControlBoxActive : ColorTable.ControlBoxDeactive;
            using (Brush brush = new SolidBrush(back))
            using (Pen pen = new Pen(ColorTable.CaptionText, 2))
            {
                g.FillRectangle(brush, rect);
                Point c = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                if (index == 0)
                {
                    g.DrawLine(pen, c.X - 4, c.Y - 4, c.X + 4, c.Y + 4);
                    g.DrawLine(pen, c.X - 4, c.Y + 4, c.X + 4, c.Y - 4);
                }
                else if (index == 1)
                {
                    g.DrawRectangle(pen, c.X - 4, c.Y - 4, 8, 8);
                }
                else
                {
                    g.DrawLine(pen, c.X - 4, c.Y + 4, c.X + 4, c.Y + 4);
                }
            }
        }

        public virtual void DrawBorder(Graphics g, Rectangle rect, bool active)
        {
            using (Pen pen = new Pen(ColorTable.Border))
            {
                g.DrawRectangle(pen, rect);
            }
        }
    }

    /// <summary>
    /// The colours of a SkinForm; a skin overrides the ones it changes.
    /// </summary>
    public class SkinFormColorTable
    {
        public virtual Color CaptionActive { get { return Color.FromArgb(42, 107, 176); } }
        public virtual Color CaptionDeactive { get { return Color.FromArgb(120, 155, 200); } }
        public virtual Color CaptionText { get { return Color.White; } }
        public virtual Color ControlBoxActive { get { return CaptionActive; } }
        public virtual Color ControlBoxDeactive { get { return CaptionDeactive; } }
        public virtual Color ControlBoxHover { get { return Color.FromArgb(30, 80, 140); } }
        public virtual Color ControlBoxPressed { get { return Color.FromArgb(20, 55, 100); } }
        public virtual Color Border { get { return CaptionActive; } }
        public virtual Color Back { get { return SystemColors.Control; } }
    }
}
