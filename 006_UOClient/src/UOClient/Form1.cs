using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyControlEx;
using NORVOBEXLib2;
using util;

namespace UOClient {
    /// <summary>
    /// The main window: the files to send out and their reading options. 生成 fills NORVOBEXArgs
    /// and closes; Program then writes the package.
    /// </summary>
    public partial class Form1 : MyForm {
        private readonly ReciverControl _receivers = new ReciverControl();
        // MACs of the receivers, in the order of cbComputerList's items
        private readonly List<string> _macs = new List<string>();
        // drive IDs of the USB disks, in the order of cbUsbList's items
        private readonly List<string> _usbDisks = new List<string>();

        public Form1() {
            InitializeComponent();
            this.Text = Utility.program_name;
            dtStart.Value = DateTime.Now;
            dtTill.Value = DateTime.Now.AddDays(7);
            _receivers.Open();
            LoadReceivers(null);
        }

        public List<string> Files {
            get { return lvFiles.Files.ToList(); }
            set { lvFiles.Files = value.ToArray(); }
        }

        /// <summary>
        /// Filled by 生成; its OutputFile stays empty when the window closes without it.
        /// </summary>
        public GALRALIXFileArgs NORVOBEXArgs { get; private set; }

        private void btnAddFile_Click(object sender, EventArgs e) {
            using (var dialog = new OpenFileDialog { Multiselect = true }) {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddFiles(dialog.FileNames);
            }
        }

        /// <summary>
        /// Adds the files that can be sent out and are not listed yet.
        /// </summary>
        internal void AddFiles(string[] files) {
            foreach (string file in files) {
                if (!FileTypesHelper.IsFileCanSendOut(file)) {
                    MyMessageBox.Show(this, "不支持该文件类型：" + Path.GetFileName(file));
                    continue;
                }
                if (!lvFiles.IsFileAdded(file))
                    lvFiles.AddFile(file);
            }
        }

        private void btnRemoveFile_Click(object sender, EventArgs e) {
            lvFiles.RmSelectedFiles();
        }

        private void LoadReceivers(string selectMac) {
            cbComputerList.Items.Clear();
            _macs.Clear();
            foreach (KeyValuePair<string, string> receiver in _receivers.GetReceivers()) {
                _macs.Add(receiver.Key);
                cbComputerList.Items.Add(receiver.Value + " (" + receiver.Key + ")");
            }
            // A selectMac that is not listed gives IndexOf -1, which clears the selection. A null
            // selectMac selects the first receiver, or nothing when the list is empty.
            cbComputerList.SelectedIndex = selectMac != null ? _macs.IndexOf(selectMac) : (_macs.Count > 0 ? 0 : -1);
        }

        private void btnAddComputer_Click(object sender, EventArgs e) {
            using (var form = new FormAddComputer()) {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // A MAC that is already listed is renamed rather than added a second time.
                if (_macs.Contains(form.MacAddress))
                    _receivers.ModifyName(form.MacAddress, form.Name);
                else
                    _receivers.AddUser(form.MacAddress, form.Name);
                LoadReceivers(form.MacAddress);
            }
        }

        private void btnDelComputer_Click(object sender, EventArgs e) {
            if (cbComputerList.SelectedIndex < 0)
                return;
            // _macs follows the order of the combo items, so the selected index maps straight to
            // its MAC.
            _receivers.DeleteUser(_macs[cbComputerList.SelectedIndex]);
            LoadReceivers(null);
        }

        /// <summary>
        /// Both lists are cleared on every toggle, so unchecking leaves no stale disks and checking
        /// again reads the disks anew.
        /// </summary>
        private void ckUsb_CheckedChanged(object sender, EventArgs e) {
            cbUsbList.Items.Clear();
            _usbDisks.Clear();
            if (!ckUsb.Checked)
                return;
            Dictionary<string, string> disks;
            try {
                disks = DiskHelper.AvaliableUSBDiskIDAndName;
            }
            catch (Exception ex) {
                MyMessageBox.Show(this, "无法读取U盘：" + ex.Message);
                // Setting Checked to false runs this handler again, which clears the lists and
                // returns.
                ckUsb.Checked = false;
                return;
            }
            foreach (KeyValuePair<string, string> disk in disks) {
                _usbDisks.Add(disk.Key);
                cbUsbList.Items.Add(disk.Value + " (" + disk.Key + ")");
            }
            if (_usbDisks.Count > 0)
                cbUsbList.SelectedIndex = 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            string ext = GALRALIXFileWriter.OUTPUT_FILE_Extension;
            using (var dialog = new SaveFileDialog { DefaultExt = ext, Filter = "外发文件 (*" + ext + ")|*" + ext }) {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbOutput.Text = dialog.FileName;
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e) {
            if (lvFiles.Items.Count == 0) {
                MyMessageBox.Show(this, "请添加要外发的文件");
                return;
            }
            // The same trimmed text is stored as OutputFile, so a path made only of spaces is
            // rejected.
            if (tbOutput.Text.Trim().Length == 0) {
                MyMessageBox.Show(this, "请选择输出文件");
                return;
            }
            if (ckPassword.Checked && tbPassword.Text.Length == 0) {
                MyMessageBox.Show(this, "请输入阅读密码");
                return;
            }

            var args = new GALRALIXFileArgs {
                Files = lvFiles.Files,
                OutputFile = tbOutput.Text.Trim(),
                HasPassword = ckPassword.Checked,
                Password = tbPassword.Text,
                HasWaterMark = ckWaterMark.Checked,
                WaterMark = tbWaterMark.Text,
                HasDateTimeLimit = ckTime.Checked,
                StartTime = dtStart.Value,
                TillTime = dtTill.Value,
                HasOpenNumLimit = ckOpenNumber.Checked,
                OpenNumber = (int)nudOpenNumber.Value,
                IsReadOnly = ckReadOnly.Checked,
                CanPrint = ckPrint.Checked,
                NeedZiped = ckZip.Checked,
                OwerSign = tbOwner.Text
            };
            // ComputerMac and UsbSerialNumber are set only when their box is checked and an item
            // is selected.
            if (ckComputer.Checked && cbComputerList.SelectedIndex >= 0)
                args.ComputerMac = _macs[cbComputerList.SelectedIndex];
            if (ckUsb.Checked && cbUsbList.SelectedIndex >= 0)
                args.UsbSerialNumber = DiskHelper.GetSerialnumberOfDriver(_usbDisks[cbUsbList.SelectedIndex]);
            NORVOBEXArgs = args;
            this.Close();
        }
    }
}
