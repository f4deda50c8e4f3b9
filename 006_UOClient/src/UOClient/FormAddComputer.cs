/*
 * Collects a receiver's name and MAC address. Keystrokes into the MAC box are filtered as they are
 * typed. OK normalizes and checks the input, copies it into Name and MacAddress, and closes with
 * DialogResult.OK, so callers should read those two properties only after that result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace UOClient {
    public partial class FormAddComputer : MyControlEx.MyForm {
        public FormAddComputer() {
            InitializeComponent();
        }

        public string Name {
            get;
            set;
        }

        public string MacAddress {
            get;
            set;
        }

        /// <summary>
        /// Separators are removed before the length test, so "00-1A-2B-3C-4D-5E" becomes
        /// "001A2B3C4D5E", 12 characters, and passes; only the length is checked here.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            string name = tbName.Text.Trim();
            string mac = tbMac.Text.Trim();
            if (mac.Contains(":")) {
                mac = mac.Replace(":", "");
            }
            if (mac.Contains("-")) {
                mac = mac.Replace("-", "");
            }

            if (mac.Length != 12) {
                MessageBox.Show(this, "你输入的MAC地址不正确,请输入正确的位数！");
                return;
            }
            mac = mac.ToUpper();
            tbMac.Text = mac;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(mac)) {
                MessageBox.Show(this, "姓名或MAC地址输入错误，请重新输入");
                return;
            }
            Name = name;
            MacAddress = mac;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void tbMac_KeyPress(object sender, KeyPressEventArgs e) {
            // Any key outside this string and backspace (char 8) is marked handled, so it never
            // reaches the box.
            if ("01234567890abcdefABCEDF-".IndexOf(e.KeyChar) == -1 && e.KeyChar != 8) {
                e.Handled = true;
            }
        }
    }
}
