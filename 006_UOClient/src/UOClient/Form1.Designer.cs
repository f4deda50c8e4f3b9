namespace UOClient {
    partial class Form1 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lvFiles = new MyControlEx.MyListView(true);
            this.btnAddFile = new MyControlEx.MyButton();
            this.btnRemoveFile = new MyControlEx.MyButton();
            this.ckPassword = new MyControlEx.MyCheckBox();
            this.tbPassword = new MyControlEx.MyTextBox();
            this.ckWaterMark = new MyControlEx.MyCheckBox();
            this.tbWaterMark = new MyControlEx.MyTextBox();
            this.ckTime = new MyControlEx.MyCheckBox();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.dtTill = new System.Windows.Forms.DateTimePicker();
            this.ckOpenNumber = new MyControlEx.MyCheckBox();
            this.nudOpenNumber = new System.Windows.Forms.NumericUpDown();
            this.ckReadOnly = new MyControlEx.MyCheckBox();
            this.ckPrint = new MyControlEx.MyCheckBox();
            this.ckZip = new MyControlEx.MyCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbOwner = new MyControlEx.MyTextBox();
            this.ckComputer = new MyControlEx.MyCheckBox();
            this.cbComputerList = new MyControlEx.MyComboBox();
            this.btnAddComputer = new MyControlEx.MyButton();
            this.btnDelComputer = new MyControlEx.MyButton();
            this.ckUsb = new MyControlEx.MyCheckBox();
            this.cbUsbList = new MyControlEx.MyComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbOutput = new MyControlEx.MyTextBox();
            this.btnBrowse = new MyControlEx.MyButton();
            this.btnGenerate = new MyControlEx.MyButton();
            this.SuspendLayout();
            // 
            // lvFiles
            // 
            this.lvFiles.Location = new System.Drawing.Point(12, 34);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(616, 170);
            this.lvFiles.TabIndex = 0;
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(12, 210);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(72, 23);
            this.btnAddFile.TabIndex = 1;
            this.btnAddFile.Text = "添加文件";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnRemoveFile
            // 
            this.btnRemoveFile.Location = new System.Drawing.Point(90, 210);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.Size = new System.Drawing.Size(72, 23);
            this.btnRemoveFile.TabIndex = 2;
            this.btnRemoveFile.Text = "删除文件";
            this.btnRemoveFile.Click += new System.EventHandler(this.btnRemoveFile_Click);
            // 
            // ckPassword
            // 
            this.ckPassword.Location = new System.Drawing.Point(12, 245);
            this.ckPassword.Name = "ckPassword";
            this.ckPassword.Size = new System.Drawing.Size(84, 21);
            this.ckPassword.TabIndex = 3;
            this.ckPassword.Text = "阅读密码";
            // 
            // tbPassword
            // 
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Location = new System.Drawing.Point(100, 245);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(150, 21);
            this.tbPassword.TabIndex = 4;
            // 
            // ckWaterMark
            // 
            this.ckWaterMark.Location = new System.Drawing.Point(270, 245);
            this.ckWaterMark.Name = "ckWaterMark";
            this.ckWaterMark.Size = new System.Drawing.Size(84, 21);
            this.ckWaterMark.TabIndex = 5;
            this.ckWaterMark.Text = "水印";
            // 
            // tbWaterMark
            // 
            this.tbWaterMark.Location = new System.Drawing.Point(358, 245);
            this.tbWaterMark.Name = "tbWaterMark";
            this.tbWaterMark.Size = new System.Drawing.Size(150, 21);
            this.tbWaterMark.TabIndex = 6;
            // 
            // ckTime
            // 
            this.ckTime.Location = new System.Drawing.Point(12, 275);
            this.ckTime.Name = "ckTime";
            this.ckTime.Size = new System.Drawing.Size(84, 21);
            this.ckTime.TabIndex = 7;
            this.ckTime.Text = "阅读时间";
            // 
            // dtStart
            // 
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtStart.Location = new System.Drawing.Point(100, 275);
            this.dtStart.Name = "dtStart";
            this.dtStart.Size = new System.Drawing.Size(150, 21);
            this.dtStart.TabIndex = 8;
            // 
            // dtTill
            // 
            this.dtTill.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTill.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtTill.Location = new System.Drawing.Point(270, 275);
            this.dtTill.Name = "dtTill";
            this.dtTill.Size = new System.Drawing.Size(150, 21);
            this.dtTill.TabIndex = 9;
            // 
            // ckOpenNumber
            // 
            this.ckOpenNumber.Location = new System.Drawing.Point(12, 305);
            this.ckOpenNumber.Name = "ckOpenNumber";
            this.ckOpenNumber.Size = new System.Drawing.Size(84, 21);
            this.ckOpenNumber.TabIndex = 10;
            this.ckOpenNumber.Text = "打开次数";
            // 
            // nudOpenNumber
            // 
            this.nudOpenNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenNumber.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudOpenNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenNumber.Location = new System.Drawing.Point(100, 305);
            this.nudOpenNumber.Name = "nudOpenNumber";
            this.nudOpenNumber.Size = new System.Drawing.Size(60, 21);
            this.nudOpenNumber.TabIndex = 11;
            // 
            // ckReadOnly
            // 
            this.ckReadOnly.Checked = true;
            this.ckReadOnly.Location = new System.Drawing.Point(270, 305);
            this.ckReadOnly.Name = "ckReadOnly";
            this.ckReadOnly.Size = new System.Drawing.Size(60, 21);
            this.ckReadOnly.TabIndex = 12;
            this.ckReadOnly.Text = "只读";
            // 
            // ckPrint
            // 
            this.ckPrint.Location = new System.Drawing.Point(340, 305);
            this.ckPrint.Name = "ckPrint";
            this.ckPrint.Size = new System.Drawing.Size(84, 21);
            this.ckPrint.TabIndex = 13;
            this.ckPrint.Text = "允许打印";
            // 
            // ckZip
            // 
            this.ckZip.Location = new System.Drawing.Point(430, 305);
            this.ckZip.Name = "ckZip";
            this.ckZip.Size = new System.Drawing.Size(60, 21);
            this.ckZip.TabIndex = 14;
            this.ckZip.Text = "压缩";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(30, 338);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 21);
            this.label1.TabIndex = 15;
            this.label1.Text = "所有者";
            // 
            // tbOwner
            // 
            this.tbOwner.Location = new System.Drawing.Point(100, 335);
            this.tbOwner.Name = "tbOwner";
            this.tbOwner.Size = new System.Drawing.Size(150, 21);
            this.tbOwner.TabIndex = 16;
            // 
            // ckComputer
            // 
            this.ckComputer.Location = new System.Drawing.Point(12, 365);
            this.ckComputer.Name = "ckComputer";
            this.ckComputer.Size = new System.Drawing.Size(84, 21);
            this.ckComputer.TabIndex = 17;
            this.ckComputer.Text = "绑定计算机";
            // 
            // cbComputerList
            // 
            this.cbComputerList.Location = new System.Drawing.Point(100, 365);
            this.cbComputerList.Name = "cbComputerList";
            this.cbComputerList.Size = new System.Drawing.Size(230, 21);
            this.cbComputerList.TabIndex = 18;
            // 
            // btnAddComputer
            // 
            this.btnAddComputer.Location = new System.Drawing.Point(340, 365);
            this.btnAddComputer.Name = "btnAddComputer";
            this.btnAddComputer.Size = new System.Drawing.Size(48, 23);
            this.btnAddComputer.TabIndex = 19;
            this.btnAddComputer.Text = "增加";
            this.btnAddComputer.Click += new System.EventHandler(this.btnAddComputer_Click);
            // 
            // btnDelComputer
            // 
            this.btnDelComputer.Location = new System.Drawing.Point(394, 365);
            this.btnDelComputer.Name = "btnDelComputer";
            this.btnDelComputer.Size = new System.Drawing.Size(48, 23);
            this.btnDelComputer.TabIndex = 20;
            this.btnDelComputer.Text = "删除";
            this.btnDelComputer.Click += new System.EventHandler(this.btnDelComputer_Click);
            // 
            // ckUsb
            // 
            this.ckUsb.Location = new System.Drawing.Point(12, 395);
            this.ckUsb.Name = "ckUsb";
            this.ckUsb.Size = new System.Drawing.Size(84, 21);
            this.ckUsb.TabIndex = 21;
            this.ckUsb.Text = "绑定U盘";
            this.ckUsb.CheckedChanged += new System.EventHandler(this.ckUsb_CheckedChanged);
            // 
            // cbUsbList
            // 
            this.cbUsbList.Location = new System.Drawing.Point(100, 395);
            this.cbUsbList.Name = "cbUsbList";
            this.cbUsbList.Size = new System.Drawing.Size(230, 21);
            this.cbUsbList.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(30, 428);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 21);
            this.label2.TabIndex = 23;
            this.label2.Text = "输出文件";
            // 
            // tbOutput
            // 
            this.tbOutput.Location = new System.Drawing.Point(100, 425);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(388, 21);
            this.tbOutput.TabIndex = 24;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(494, 424);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(48, 23);
            this.btnBrowse.TabIndex = 25;
            this.btnBrowse.Text = "浏览";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(556, 446);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(72, 26);
            this.btnGenerate.TabIndex = 26;
            this.btnGenerate.Text = "生成";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.tbOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbUsbList);
            this.Controls.Add(this.ckUsb);
            this.Controls.Add(this.btnDelComputer);
            this.Controls.Add(this.btnAddComputer);
            this.Controls.Add(this.cbComputerList);
            this.Controls.Add(this.ckComputer);
            this.Controls.Add(this.tbOwner);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ckZip);
            this.Controls.Add(this.ckPrint);
            this.Controls.Add(this.ckReadOnly);
            this.Controls.Add(this.nudOpenNumber);
            this.Controls.Add(this.ckOpenNumber);
            this.Controls.Add(this.dtTill);
            this.Controls.Add(this.dtStart);
            this.Controls.Add(this.ckTime);
            this.Controls.Add(this.tbWaterMark);
            this.Controls.Add(this.ckWaterMark);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.ckPassword);
            this.Controls.Add(this.btnRemoveFile);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.lvFiles);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MyControlEx.MyListView lvFiles;
        private MyControlEx.MyButton btnAddFile;
        private MyControlEx.MyButton btnRemoveFile;
        private MyControlEx.MyCheckBox ckPassword;
        private MyControlEx.MyTextBox tbPassword;
        private MyControlEx.MyCheckBox ckWaterMark;
        private MyControlEx.MyTextBox tbWaterMark;
        private MyControlEx.MyCheckBox ckTime;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.DateTimePicker dtTill;
        private MyControlEx.MyCheckBox ckOpenNumber;
        private System.Windows.Forms.NumericUpDown nudOpenNumber;
        private MyControlEx.MyCheckBox ckReadOnly;
        private MyControlEx.MyCheckBox ckPrint;
        private MyControlEx.MyCheckBox ckZip;
        private System.Windows.Forms.Label label1;
        private MyControlEx.MyTextBox tbOwner;
        private MyControlEx.MyCheckBox ckComputer;
        private MyControlEx.MyComboBox cbComputerList;
        private MyControlEx.MyButton btnAddComputer;
        private MyControlEx.MyButton btnDelComputer;
        private MyControlEx.MyCheckBox ckUsb;
        private MyControlEx.MyComboBox cbUsbList;
        private System.Windows.Forms.Label label2;
        private MyControlEx.MyTextBox tbOutput;
        private MyControlEx.MyButton btnBrowse;
        private MyControlEx.MyButton btnGenerate;
    }
}
