namespace UOClient {
    partial class FormAddComputer {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddComputer));
            this.btnOK = new MyControlEx.MyButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbName = new MyControlEx.MyTextBox();
            this.tbMac = new MyControlEx.MyTextBox();
            this.btnCancel = new MyControlEx.MyButton();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BaseColor = System.Drawing.Color.FromArgb(113, 28, 118);
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(175, 103);
            this.btnOK.Name = "btnOK";
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.PressedImage")));
            this.btnOK.Size = new System.Drawing.Size(40, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(19, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "姓名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(19, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "MAC地址";
            // 
            // tbName
            // 
            this.tbName.ActionButton = null;
            this.tbName.BorderColor = System.Drawing.Color.FromArgb(163, 163, 163);
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbName.HotTrack = false;
            this.tbName.Location = new System.Drawing.Point(76, 33);
            this.tbName.Name = "tbName";
            this.tbName.NextControl = this.tbMac;
            this.tbName.Size = new System.Drawing.Size(185, 21);
            this.tbName.TabIndex = 3;
            // 
            // tbMac
            // 
            this.tbMac.ActionButton = this.btnOK;
            this.tbMac.BorderColor = System.Drawing.Color.FromArgb(163, 163, 163);
            this.tbMac.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMac.HotTrack = false;
            this.tbMac.Location = new System.Drawing.Point(76, 69);
            this.tbMac.Name = "tbMac";
            this.tbMac.NextControl = null;
            this.tbMac.Size = new System.Drawing.Size(185, 21);
            this.tbMac.TabIndex = 4;
            this.tbMac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMac_KeyPress);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BaseColor = System.Drawing.Color.FromArgb(113, 28, 118);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(221, 103);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
            this.btnCancel.Size = new System.Drawing.Size(40, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormAddComputer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(272, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbMac);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddComputer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "增加接收者";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MyControlEx.MyButton btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private MyControlEx.MyTextBox tbName;
        private MyControlEx.MyTextBox tbMac;
        private MyControlEx.MyButton btnCancel;
    }
}
