/*
 * Button subclass that starts with a fixed base color and white text, and copies NormalImage into
 * BackgroundImage whenever a non-null image is assigned.
 */
using System.Drawing;
using CSharpWin;

namespace MyControlEx
{
    public class MyButton : ButtonEx
    {
        public MyButton()
        {
            this.BaseColor = Color.FromArgb(113, 28, 118);
            this.ForeColor = Color.White;
        }

        public Image PressedImage { get; set; }
        private Image _normalImage;
        public Image NormalImage {
            get { return _normalImage; }
            set {
                _normalImage = value;
                // Assigning null leaves the previous background image showing.
                if (_normalImage != null)
                {
                    this.BackgroundImage = NormalImage;
                }
            }
        }
    }
}
