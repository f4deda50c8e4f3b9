/*
 * Message box replacement drawn with MyForm's skin. The static Show moves to the owner's UI thread
 * when needed, builds the box, shows it modally and returns the DialogResult set by the button
 * handlers. The constructor sizes the window around the message and icon label, picks label texts
 * for the MessageBoxButtons value, and shows, positions and labels one to three buttons. _buttons
 * keeps that value so each Click handler can map its button position to a result. The icon
 * argument only decides whether the icon label takes up space.
 */
using System;
using System.ComponentModel;
using System.Drawing;
#region Using directives

using System.Windows.Forms;
using CSharpWin;

#endregion

namespace MyControlEx
{
    public class MyMessageBox : MyForm
    {
        private IContainer components;
        private Panel mPanel1;
        private Label labelMsg;
        private Label labelIcon;
        private MyButton button3;
        private MyButton button2;
        private MyButton button1;
        /// <summary>
        /// Set only by the parameterized constructor; the parameterless one leaves it at the enum
        /// default, OK.
        /// </summary>
        private MessageBoxButtons _buttons;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyMessageBox));
            this.mPanel1 = new System.Windows.Forms.Panel();
            this.button3 = new MyControlEx.MyButton();
            this.button2 = new MyControlEx.MyButton();
            this.button1 = new MyControlEx.MyButton();
            this.labelMsg = new System.Windows.Forms.Label();
            this.labelIcon = new System.Windows.Forms.Label();
            this.mPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanel1
            // 
            this.mPanel1.BackColor = System.Drawing.Color.Transparent;
            this.mPanel1.Controls.Add(this.button3);
            this.mPanel1.Controls.Add(this.button2);
            this.mPanel1.Controls.Add(this.button1);
            this.mPanel1.Controls.Add(this.labelMsg);
            this.mPanel1.Controls.Add(this.labelIcon);
            this.mPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mPanel1.Location = new System.Drawing.Point(3, 24);
            this.mPanel1.Name = "mPanel1";
            this.mPanel1.Size = new System.Drawing.Size(247, 89);
            this.mPanel1.TabIndex = 5;
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button3.BackgroundImage")));
            this.button3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(28)))), ((int)(((byte)(118)))));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(194, 59);
            this.button3.Name = "button3";
            this.button3.NormalImage = ((System.Drawing.Image)(resources.GetObject("button3.NormalImage")));
            this.button3.PressedImage = ((System.Drawing.Image)(resources.GetObject("button3.PressedImage")));
            this.button3.Size = new System.Drawing.Size(40, 23);
            this.button3.TabIndex = 55;
            this.button3.Text = "OK";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(28)))), ((int)(((byte)(118)))));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(145, 59);
            this.button2.Name = "button2";
            this.button2.NormalImage = ((System.Drawing.Image)(resources.GetObject("button2.NormalImage")));
            this.button2.PressedImage = ((System.Drawing.Image)(resources.GetObject("button2.PressedImage")));
            this.button2.Size = new System.Drawing.Size(40, 23);
            this.button2.TabIndex = 54;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(28)))), ((int)(((byte)(118)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(94, 59);
            this.button1.Name = "button1";
            this.button1.NormalImage = ((System.Drawing.Image)(resources.GetObject("button1.NormalImage")));
            this.button1.PressedImage = ((System.Drawing.Image)(resources.GetObject("button1.PressedImage")));
            this.button1.Size = new System.Drawing.Size(40, 23);
            this.button1.TabIndex = 53;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelMsg
            // 
            this.labelMsg.AutoSize = true;
            this.labelMsg.BackColor = System.Drawing.Color.Transparent;
            this.labelMsg.Location = new System.Drawing.Point(65, 18);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(41, 12);
            this.labelMsg.TabIndex = 4;
            this.labelMsg.Text = "label2";
            // 
            // labelIcon
            // 
            this.labelIcon.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon.Location = new System.Drawing.Point(13, 18);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(24, 24);
            this.labelIcon.TabIndex = 3;
            // 
            // MyMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(253, 116);
            this.Controls.Add(this.mPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageBox";
            this.mPanel1.ResumeLayout(false);
            this.mPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Shows the designer layout with three buttons all reading "OK". With _buttons left at OK,
        /// only button1 sets a result.
        /// </summary>
        public MyMessageBox()
        {
            InitializeComponent();
            CanResize = false;
            ShowInTaskbar = false;
            ShowIcon = false;
            MaximizeBox = false;
        }

        public MyMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            InitializeComponent();
            CanResize = false;
            ShowInTaskbar = false;
            ShowIcon = false;
            MaximizeBox = false;

            // 如果没有图标，那么调整范围
            if (icon == MessageBoxIcon.None)
            {
                // Zero size drops the icon from the width sum and the height comparison below.
                labelIcon.Width = 0;
                labelIcon.Height = 0;
            }

            // Caption
            Text = caption;
            // Message
            labelMsg.Text = text;

            // 调整窗口的大小

            // 窗口的宽度
            int width = labelMsg.Width + (labelIcon.Width);
            // labelMsg is AutoSize, so its Width already fits the new text. For example, a 300 px
            // message with a 24 px icon asks for 350 px, which replaces the form width only if the
            // width is smaller.
            width += 26;
            if (Width < width)
            {
                Width = width;
            }

            // 高度
            int h = labelMsg.Height > labelIcon.Height ? labelMsg.Height : labelIcon.Height;
            // The bottom-anchored buttons move with the height, which grows until the taller of text
            // and icon ends 12 px above their top.
            int height = Height + h + 12 - (button1.Top - labelMsg.Top);
            // The designer puts labelMsg at Top 18 and button1 at Top 59, a gap of 41. A one-line
            // message gives h = 24 (the icon), so height = Height - 5 and nothing grows. A 60 px
            // tall message gives Height + 31.
            if (Height < height)
            {
                Height = height;
            }

            height = height > Height ? height : Height;
            // width must end up equal to the real form width because the message is centered
            // against it. For example, a requested 150 on a wider form centers against the form's
            // width.
            width = width > Width ? width : Width;
            Width = width;
            Height = height;

            // 内容居中
            labelMsg.Left = (width - labelMsg.Width) / 2;

            // 按钮
            _buttons = buttons;

            // Each listed value gets one to three labels in the order button1, button2, button3,
            // and the click handlers assume the same order.
            string[] btStrArray = new string[] { };
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    btStrArray = new[] { "终止", "重试", "忽略" };
                    break;
                case MessageBoxButtons.OK:
                    btStrArray = new[] { "确定" };
                    break;
                case MessageBoxButtons.OKCancel:
                    btStrArray = new[] { "确定", "取消" };
                    break;
                case MessageBoxButtons.RetryCancel:
                    btStrArray = new[] { "重试", "取消" };
                    break;
                case MessageBoxButtons.YesNo:
                    btStrArray = new[] { "是", "否" };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    btStrArray = new[] { "是", "否", "取消" };
                    break;
            }

            int buttonCount = btStrArray.Length;

            // With 40 px buttons on a 300 px wide form, two buttons sit at 100 and 160.
            int space = 10; // 按钮之间的间距
            switch (buttonCount)
            {
                case 1:
                    button2.Visible = false;
                    button3.Visible = false;
                    button1.Text = btStrArray[0];
                    // (300 - 40) / 2 = 130 on a 300 px form.
                    button1.Left = (Width - button1.Width) / 2;
                    break;
                case 2:
                    button3.Visible = false;
                    button1.Text = btStrArray[0];
                    button2.Text = btStrArray[1];
                    button1.Left = Width / 2 - space - button1.Width;
                    button2.Left = Width / 2 + space;
                    break;
                // button2 is centered and the others sit 10 px outside it. On a 300 px form,
                // button2 is at 130, button1 at 150 - 20 - 10 - 40 = 80 and button3 at 150 + 20 +
                // 10 = 180.
                default:
                    button1.Text = btStrArray[0];
                    button2.Text = btStrArray[1];
                    button3.Text = btStrArray[2];

                    button2.Left = (Width - button2.Width) / 2;
                    button1.Left = Width / 2 - (button2.Width / 2) - space - button1.Width;
                    button3.Left = Width / 2 + (button2.Width / 2) + space;
                    break;
            }

            // 去掉图标
            labelIcon.Image = null;

            // Parent为空设置窗口显示的位置为屏幕中心
            if (this.Parent == null)
            {
                // A form has no parent control, so the window centers on the screen; Show centers
                // it over an owner it is given.
                this.StartPosition = FormStartPosition.CenterScreen;
            }
        }

        /// <summary>
        /// 自定义代理，方便非UI线程调用
        /// </summary>
        private delegate DialogResult MyDialogShowCtrl(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// Only an owner that is a Control can be marshalled. If its thread differs from the
        /// caller's, Invoke reruns this overload on that thread and blocks until it returns;
        /// otherwise the box is built on the calling thread.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Control control = owner as Control;

            if (control != null && control.InvokeRequired)
            {
                // The method group binds to this five-argument overload, which matches the
                // delegate's signature.
                MyDialogShowCtrl d = Show;
                return (DialogResult)control.Invoke(d, new object[] { owner, text, caption, buttons, icon });
            }

            using (MyMessageBox ex = new MyMessageBox(text, caption, buttons, icon))
            {
                if (owner != null)
                {
                    // the constructor, which knows no owner, centered the box on the screen
                    ex.StartPosition = FormStartPosition.CenterParent;
                    ex.ShowDialog(owner);
                }
                else
                {
                    // Without an owner, the CenterScreen placement set by the constructor applies.
                    ex.ShowDialog();
                }

                // Read before the using block disposes the form. If the box is closed from the
                // title bar rather than a button, a modal form reports Cancel.
                return ex.DialogResult;
            }
        }

        /// <summary>
        /// On a modal form, setting DialogResult closes it, and ShowDialog returns that value.
        /// button1 always carries the first label of the set.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (_buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    DialogResult = DialogResult.Abort;
                    break;
                case MessageBoxButtons.OK:
                case MessageBoxButtons.OKCancel:
                    DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButtons.YesNoCancel:
                case MessageBoxButtons.YesNo:
                    DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxButtons.RetryCancel:
                    DialogResult = DialogResult.Retry;
                    break;
            }
        }

        /// <summary>
        /// No OK case is needed because button2 is hidden in the one-button layout.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            switch (_buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    DialogResult = DialogResult.Retry;
                    break;
                case MessageBoxButtons.OKCancel:
                case MessageBoxButtons.RetryCancel:
                    DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNoCancel:
                case MessageBoxButtons.YesNo:
                    DialogResult = DialogResult.No;
                    break;
            }
        }

        /// <summary>
        /// button3 is visible only for the two three-button sets handled here.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            switch (_buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    DialogResult = DialogResult.Ignore;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        /// <summary>
        /// Empty caption, a single button and no icon.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }
    }
}
