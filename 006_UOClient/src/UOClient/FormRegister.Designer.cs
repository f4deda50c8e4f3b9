namespace UOClient
{
    partial class FormRegister
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister));
            this.btnRegist = new MyControlEx.MyButton();
            this.tbPollCode = new MyControlEx.MyTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new MyControlEx.MyButton();
            this.lnGetMachineSN = new MyControlEx.MyButton();
            this.SuspendLayout();
            // 
            // btnRegist
            // 
            this.btnRegist.BackColor = System.Drawing.Color.Transparent;
            this.btnRegist.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRegist.BackgroundImage")));
            this.btnRegist.Location = new System.Drawing.Point(199, 62);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnRegist.NormalImage")));
            this.btnRegist.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnRegist.PressedImage")));
            this.btnRegist.Size = new System.Drawing.Size(40, 23);
            this.btnRegist.TabIndex = 0;
            this.btnRegist.Text = "注册";
            this.btnRegist.UseVisualStyleBackColor = false;
            this.btnRegist.Click += new System.EventHandler(this.btnRegist_Click);
            // 
            // tbPollCode
            // 
            this.tbPollCode.Location = new System.Drawing.Point(66, 33);
            this.tbPollCode.Name = "tbPollCode";
            this.tbPollCode.Size = new System.Drawing.Size(219, 21);
            this.tbPollCode.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "注册码";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.Location = new System.Drawing.Point(245, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
            this.btnCancel.Size = new System.Drawing.Size(40, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lnGetMachineSN
            // 
            this.lnGetMachineSN.AutoSize = true;
            this.lnGetMachineSN.BackColor = System.Drawing.Color.Transparent;
            this.lnGetMachineSN.BackgroundImage = global::UOClient.Properties.Resources.button3Normal;
            this.lnGetMachineSN.Location = new System.Drawing.Point(93, 62);
            this.lnGetMachineSN.Name = "lnGetMachineSN";
            this.lnGetMachineSN.NormalImage = global::UOClient.Properties.Resources.button3Normal;
            this.lnGetMachineSN.PressedImage = global::UOClient.Properties.Resources.button3;
            this.lnGetMachineSN.Size = new System.Drawing.Size(92, 23);
            this.lnGetMachineSN.TabIndex = 4;
            this.lnGetMachineSN.Text = "获取注册码";
            this.lnGetMachineSN.UseVisualStyleBackColor = false;
            this.lnGetMachineSN.Click += new System.EventHandler(this.lnGetMachineSN_Click);
            // 
            // FormRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(296, 91);
            this.Controls.Add(this.lnGetMachineSN);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbPollCode);
            this.Controls.Add(this.btnRegist);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRegister";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MyControlEx.MyButton btnRegist;
        private MyControlEx.MyTextBox tbPollCode;
        private System.Windows.Forms.Label label1;
        private MyControlEx.MyButton btnCancel;
        private MyControlEx.MyButton lnGetMachineSN;
    }
}
