namespace NewExplorer
{
    partial class FormNORVOBEXFileViewer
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
            this.lvDocs = new MyControlEx.MyListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.lbOwner = new System.Windows.Forms.Label();
            this.lbWaterMark = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPassword = new MyControlEx.MyTextBox();
            this.btnOpen = new MyControlEx.MyButton();
            this.SuspendLayout();
            // 
            // lvDocs
            // 
            this.lvDocs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnSize, this.columnType });
            this.lvDocs.Location = new System.Drawing.Point(12, 34);
            this.lvDocs.MultiSelect = false;
            this.lvDocs.Name = "lvDocs";
            this.lvDocs.Size = new System.Drawing.Size(496, 230);
            this.lvDocs.TabIndex = 0;
            this.lvDocs.DoubleClick += new System.EventHandler(this.lvDocs_DoubleClick);
            // 
            // columnName
            // 
            this.columnName.Text = "名称";
            this.columnName.Width = 260;
            // 
            // columnSize
            // 
            this.columnSize.Text = "大小";
            this.columnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnSize.Width = 90;
            // 
            // columnType
            // 
            this.columnType.Text = "类型";
            this.columnType.Width = 120;
            // 
            // lbOwner
            // 
            this.lbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbOwner.AutoSize = true;
            this.lbOwner.BackColor = System.Drawing.Color.Transparent;
            this.lbOwner.Location = new System.Drawing.Point(12, 274);
            this.lbOwner.Name = "lbOwner";
            // 
            // lbWaterMark
            // 
            this.lbWaterMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbWaterMark.AutoSize = true;
            this.lbWaterMark.BackColor = System.Drawing.Color.Transparent;
            this.lbWaterMark.Location = new System.Drawing.Point(260, 274);
            this.lbWaterMark.Name = "lbWaterMark";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 304);
            this.label1.Name = "label1";
            this.label1.Text = "阅读密码";
            // 
            // tbPassword
            // 
            this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbPassword.Location = new System.Drawing.Point(80, 300);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(160, 21);
            this.tbPassword.TabIndex = 1;
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.Location = new System.Drawing.Point(436, 298);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(72, 25);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "打开";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // FormNORVOBEXFileViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 335);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbWaterMark);
            this.Controls.Add(this.lbOwner);
            this.Controls.Add(this.lvDocs);
            this.Name = "FormNORVOBEXFileViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "外发文件阅读器";
            this.Shown += new System.EventHandler(this.FormNORVOBEXFileViewer_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormNORVOBEXFileViewer_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MyControlEx.MyListView lvDocs;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.Label lbOwner;
        private System.Windows.Forms.Label lbWaterMark;
        private System.Windows.Forms.Label label1;
        private MyControlEx.MyTextBox tbPassword;
        private MyControlEx.MyButton btnOpen;
    }
}
