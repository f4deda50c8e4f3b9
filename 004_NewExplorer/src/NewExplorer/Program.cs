using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace NewExplorer
{
    internal static class Program
    {
        internal static readonly bool _IsNeedChk360;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!DirectoryPtn.IsServiceExists())
            {
                MessageBox.Show(null, "外发阅读器无法连接安全驱动", "驱动异常", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            while (_IsNeedChk360 && DirectoryPtn.IsAnQuanWeiShiExists())
            {
                DialogResult result = MessageBox.Show(null, "阅读器检测到安全卫士类软件正在运行,为保证文件安全\n请暂时关闭360安全卫士、QQ电脑管家、金山卫士等软件", "请关闭安全卫士", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                switch (result)
                {
                    case DialogResult.Retry:
                        continue;
                    default:
                        return;
                }
            }
            bool running = utils.CheckMultiInstance("UReader.exe");
            if (running)
            {
                MessageBox.Show("阅读器已经打开！");
            }
            else
            {
                FormNORVOBEXFileViewer viewer = new FormNORVOBEXFileViewer();
                if (args.Length > 0 && File.Exists(args[0]))
                {
                    viewer.ODCedFilePath = args[0];
                }
                Application.Run(viewer);
            }
        }
    }
}
