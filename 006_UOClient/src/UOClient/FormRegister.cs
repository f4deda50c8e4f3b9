/*
 * Dialog that reads a registration code, checks it and stores it through ReciverControl. It also
 * helps the user get a code: it either copies an encrypted machine serial to the clipboard or
 * opens a configured web page with that serial in the query string. Each handler makes its own
 * ReciverControl and calls Open first, because Open builds the connection and, on first run, the
 * database file. A successful registration closes the dialog with DialogResult.OK, and Cancel
 * closes it with DialogResult.Cancel.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using util;
using MyControlEx;

using ukey;

namespace UOClient
{
    public partial class FormRegister : MyForm
    {
        public FormRegister()
        {
            InitializeComponent();
        }

        private void btnRegist_Click(object sender, EventArgs e)
        {
            // Trimming lets a pasted code with stray spaces or a trailing newline still verify,
            // and a blank entry stops here before the database is touched.
            string strPollCode = this.tbPollCode.Text.Trim();
            if (strPollCode.Length == 0)
            {
                MyMessageBox.Show(this, "请输入注册码");
                return;
            }

            ReciverControl reciverControl = new ReciverControl();
            reciverControl.Open();
            try
            {
                // WritePCValue validates before it writes, so a rejected code leaves the stored
                // one untouched and the dialog stays open for another try. Exceptions other than
                // the two caught below are not handled here.
                reciverControl.WritePCValue(strPollCode);
                MyMessageBox.Show(this, "注册成功");
            }
            catch (PollCodeFormatError)
            {
                MyMessageBox.Show(this, "注册码格式错误");
                return;
            }
            catch (PollCodeTimeOut)
            {
                MyMessageBox.Show(this, "注册码有效期已过,请重新注册");
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void lnGetMachineSN_Click(object sender, EventArgs e)
        {
            string strMachineSN = ReciverControl.GetMachineSN();

            ReciverControl reciverControl = new ReciverControl();
            reciverControl.Open();
            // A missing 'submit' row gives null, which selects the clipboard branch below.
            string webSite = reciverControl.GetSumbitWebSite();

            if (string.IsNullOrEmpty(webSite))
            {
                Clipboard.Clear();
                // Passing true keeps the text on the clipboard after this process exits.
                Clipboard.SetDataObject(strMachineSN, true);
                MyMessageBox.Show(this, "机器码已经拷贝到剪贴板中");
            }
            else
            {
                string url = webSite + "?sn=" + UrlEncode(strMachineSN);
                OpenUrl(url, true);
            }
            
            tbPollCode.Focus();
        }

        /// <summary>
        /// Runs the executable named in the registry's default http open command, with the URL as
        /// its argument. Any exception on that path, such as a null value or one without double
        /// quotes, falls back to letting the shell open the URL itself.
        /// </summary>
        private bool OpenUrl(string url, bool openInNewWindow)
        {
            try
            {
                Microsoft.Win32.RegistryKey key =
                    Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(
                                @"http\shell\open\command", false);

                if (key != null)
                {
                    // The executable path is the text between the first two double quotes: for a
                    // value like "C:\b\app.exe" -- "%1", the split gives C:\b\app.exe at index 1.
                    string s = ((string)key.GetValue(null, null)).Split('"')[1];

                    if (openInNewWindow)
                    {
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = s;
                        p.StartInfo.Arguments = url;
                        p.Start();

                        return true;
                    }
                    else
                        System.Diagnostics.Process.Start(s, url);
                }
            }
            catch (Exception)
            {
                try
                {
                    System.Diagnostics.Process.Start(url);
                    return true;
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Percent-encodes every UTF-8 byte as lowercase hex, letters and digits included: "A"
        /// becomes %41, and "é" (bytes C3 A9) becomes %c3%a9.
        /// </summary>
        static private string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + Convert.ToString(byStr[i], 16));
            }
            return (sb.ToString());
        }
    }
}
