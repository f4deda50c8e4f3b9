namespace UOClient {
    partial class FormLetUserRegist {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lbMessage = new System.Windows.Forms.Label();
            this.btnRegist = new MyControlEx.MyButton();
            this.btnExit = new MyControlEx.MyButton();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.BackColor = System.Drawing.Color.Transparent;
            this.lbMessage.Location = new System.Drawing.Point(19, 38);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(300, 48);
            this.lbMessage.TabIndex = 0;
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new System.Drawing.Point(187, 96);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(60, 23);
            this.btnRegist.TabIndex = 1;
            this.btnRegist.Text = "注册";
            this.btnRegist.Click += new System.EventHandler(this.btnRegist_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(257, 96);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(60, 23);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FormLetUserRegist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(332, 130);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.lbMessage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLetUserRegist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbMessage;
        private MyControlEx.MyButton btnRegist;
        private MyControlEx.MyButton btnExit;
    }
}
