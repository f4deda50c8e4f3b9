using System.Drawing;
using CSharpWin;

namespace util.wfUtil
{
    /// <summary>
    /// The skin's colour table with the two colours of a gradient background.
    /// </summary>
    public class SkinFormColorTable2 : SkinFormColorTable
    {
        private Color _color1 = Color.White;
        private Color _color2 = Color.White;

        public virtual Color Color1
        {
            get { return _color1; }
            set { _color1 = value; }
        }

        public virtual Color Color2
        {
            get { return _color2; }
            set { _color2 = value; }
        }
    }

    /// <summary>
    /// With BackGradient the form's background runs from Color1 at the top to Color2 at the bottom.
    /// </summary>
    public class SkinFormProfessionalRenderer2 : SkinFormProfessionalRenderer
    {
        private readonly SkinFormColorTable2 _colorTable;

        public SkinFormProfessionalRenderer2(SkinFormColorTable2 colorTable)
            : base(colorTable)
        {
            _colorTable = colorTable;
        }

        public bool BackGradient { get; set; }

        public override void DrawBackground(Graphics g, Rectangle rect)
        {
            if (!BackGradient || rect.Width <= 0 || rect.Height <= 0)
            {
                base.DrawBackground(g, rect);
                return;
            }
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, _colorTable.Color1, _colorTable.Color2, 90f))
            {
                g.FillRectangle(brush, rect);
            }
        }
    }
}
