using System;
using System.Windows.Forms;
using MyControlEx;

namespace UOClient {
    /// <summary>
    /// The web build's sign-in: 登录 asks the web service through RemoteAccess and closes with OK
    /// when it accepts; 取消 closes with Cancel.
    /// </summary>
    public partial class FormLogin : MyForm {
        public FormLogin() {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e) {
            string user = tbUser.Text.Trim();
            string pwd = tbPwd.Text;
            if (user.Length == 0 || pwd.Length == 0) {
                MyMessageBox.Show(this, "请输入用户名和密码");
                return;
            }
            bool ok;
            try {
                ok = RemoteAccess.LoginUser(user, pwd);
            }
            catch (Exception ex) {
                // the service could not be reached
                MyMessageBox.Show(this, ex.Message);
                return;
            }
            if (!ok) {
                MyMessageBox.Show(this, RemoteAccess.ErrorMessage);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
