using System;
using System.Windows.Forms;

namespace UOClient {
    /// <summary>
    /// Says why the program may not start yet: 注册 closes with OK (the caller opens FormRegister),
    /// 退出 with Cancel.
    /// </summary>
    public partial class FormLetUserRegist : MyControlEx.MyForm {
        public FormLetUserRegist() {
            InitializeComponent();
        }

        public string Message {
            get { return lbMessage.Text; }
            set { lbMessage.Text = value; }
        }

        private void btnRegist_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnExit_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
