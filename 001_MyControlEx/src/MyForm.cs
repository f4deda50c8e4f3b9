/*
 * Skinned form that swaps the default renderer for one driven by a private color table, so every
 * form deriving from it gets the same caption, control-box, border and background colors. The
 * constructor builds the table, turns on the renderer's background gradient and installs the
 * renderer as Renderer. Most table members are read-only overrides that return constants. Color1
 * and Color2 also pass assignments to the base, but their getters still return fixed values.
 */
using System.Drawing;
using util.wfUtil;

namespace MyControlEx
{
    public class MyForm : CSharpWin.SkinForm
    {
        public MyForm()
        {
            var render = new SkinFormProfessionalRenderer2(new MySkinFormColorTable());
            render.BackGradient = true;
            this.Renderer = render;
        }

        /// <summary>
        /// Active and deactive pairs give the caption and control box one color while the window is
        /// active and a different one otherwise; hover and pressed add two more control-box states.
        /// </summary>
        private class MySkinFormColorTable : SkinFormColorTable2
        {
            /// <summary>
            /// This value also appears in Border, MyButton's base color and the list controls'
            /// SelectedColor, so one accent runs through all the controls.
            /// </summary>
            public override Color CaptionActive
            {
                get { return Color.FromArgb(113, 28, 118); }
            }

            public override Color CaptionDeactive
            {
                get { return Color.FromArgb(171, 41, 177); }
            }

            public override Color ControlBoxActive
            {
                get
                {
                    return Color.FromArgb(113, 28, 118);
                }
            }

            public override Color ControlBoxDeactive
            {
                get
                {
                    return Color.FromArgb(171, 41, 177);
                }
            }

            public override Color ControlBoxHover
            {
                get
                {
                    return Color.FromArgb(84, 21, 87);
                }
            }

            public override Color ControlBoxPressed
            {
                get
                {
                    return Color.FromArgb(51, 13, 53);
                }
            }

            public override Color Border
            {
                get { return Color.FromArgb(113, 28, 118); }
            }

            public override Color CaptionText
            {
                get { return Color.White; }
            }

            public override Color Back
            {
                get { return Color.White; }
            }

            /// <summary>
            /// The getter returns a constant whatever the setter stored through the base, so
            /// assigning Color1 does not change what is read here; Color2 below works the same way.
            /// </summary>
            public override Color Color1
            {
                get
                {
                    return Color.FromArgb(248, 248, 248);
                }
                set
                {
                    base.Color1 = value;
                }
            }

            public override Color Color2
            {
                get
                {
                    return Color.FromArgb(235, 235, 235);
                }
                set
                {
                    base.Color2 = value;
                }
            }
        }
    }
}
