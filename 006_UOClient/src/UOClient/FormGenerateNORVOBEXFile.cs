using System;
using System.IO;
using MyControlEx;
using NORVOBEXLib2;
using NORVOBEXLib2.NORVOBEXWrapper1;

namespace UOClient {
    /// <summary>
    /// Once shown, writes the package that NORVOBEXArgs describes, tells how that went and closes.
    /// </summary>
    public partial class FormGenerateNORVOBEXFile : MyForm {
        public FormGenerateNORVOBEXFile() {
            InitializeComponent();
        }

        public GALRALIXFileArgs NORVOBEXArgs { get; set; }

        private void FormGenerateNORVOBEXFile_Shown(object sender, EventArgs e) {
            this.Refresh();
            if (NORVOBEXWrapper1.GenNORVOBEXFile(NORVOBEXArgs) == 0) {
                String written = NORVOBEXArgs.NeedZiped ? Path.GetDirectoryName(NORVOBEXArgs.OutputFile) + "\\" + Path.GetFileNameWithoutExtension(NORVOBEXArgs.OutputFile) + ".zip" : NORVOBEXArgs.OutputFile;
                MyMessageBox.Show(this, "文件生成成功：" + written);
            }
            else {
                MyMessageBox.Show(this, "文件生成失败：" + NORVOBEXWrapper1.ErrorMessage);
            }
            this.Close();
        }
    }
}
