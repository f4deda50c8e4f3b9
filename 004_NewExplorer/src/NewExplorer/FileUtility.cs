using System;
using Win32;
using Microsoft.Win32;
namespace NewExplorer
{
    public class FileUtility
    {
        #region  公共方法        

        public static IntPtr GetHWndOfApp(string fileName, ref string windowTitle)
        {
            IntPtr hWnd = IntPtr.Zero;
            if (IsExcel(fileName))
            {
                hWnd = GetExcelAppWindow(fileName, ref windowTitle);
            }
            else if (IsPPT(fileName))
            {
                hWnd = GetPPTAppWindow(fileName, ref windowTitle);
            }
            else if (IsWord(fileName))
            {
                hWnd = GetWordAppWindow(fileName, ref windowTitle);
            }
            return hWnd;
        }
        /// <summary>
        /// 获取打开文件的应用程序的窗口句柄,目前只支持doc,ppt,excel.
        /// </summary>
        public static IntPtr GetHWndOfApp(string fileName)
        {
            IntPtr hWnd = IntPtr.Zero;
            if (IsExcel(fileName))
            {
                hWnd = GetExcelAppWindow();
            }
            else if (IsPPT(fileName))
            {
                hWnd = GetPPTAppWindow();
            }
            else if (IsWord(fileName))
            {
                hWnd = GetWordAppWindow();
            }
            return hWnd;
        }

        /// <summary>
        /// 判断文件是否已经打开
        /// </summary>
        public static bool IsFileOpen(string fileName)
        {
            IntPtr hWnd = IntPtr.Zero;
            string winTitle = string.Empty;
            if (IsPPT(fileName))
            {
                hWnd = GetPPTAppWindow(fileName, ref winTitle);
            }
            else if (IsWord(fileName))
            {
                hWnd = GetWordAppWindow(fileName, ref winTitle);
            }
            else if (IsExcel(fileName))
            {
                hWnd = GetExcelAppWindow(fileName, ref winTitle);
            }
            if (hWnd != IntPtr.Zero) return true;
            return false;


        }
        #endregion
        #region   Word

        /// <summary>
        /// 是否是Office文件
        /// </summary>
        /// <param name="fileName">文件全名</param>
        public static bool IsOfficeFile(string fileName)
        {
            return IsWord(fileName) || IsPPT(fileName) || IsExcel(fileName);
        }
        /// <summary>
        /// 是否是Word文件
        /// </summary>
        /// <param name="filename">文件全名</param>
        public static bool IsWord(string filename)
        {
            if (filename.EndsWith(".doc", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (filename.EndsWith(".docx", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 取得Word 窗口 ,如果不存在返回IntPtr.Zero
        /// </summary>
        public static IntPtr GetWordAppWindow()
        {
            return User.FindWindow("OpusApp", null);

        }
        /// <summary>
        /// 取得Word 窗口 ,如果不存在返回IntPtr.Zero
        /// </summary>
        public static IntPtr GetWordAppWindow(string fileName, ref string winTitle)
        {
            string windowName = "{0} [兼容模式] - Microsoft Word";
            string windowName2 = "{0} - Microsoft Word";
            windowName = string.Format(windowName, fileName);
            windowName2 = string.Format(windowName2, fileName);
            return FindWindow(new string[] { "OpusApp" },
                new string[] { windowName, windowName2 }, ref winTitle);
        }

        #endregion
        #region  PPT

        /// <summary>
        /// 是否是ppt
        /// </summary>
        public static bool IsPPT(string filename)
        {
            if (filename.EndsWith(".ppt", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (filename.EndsWith(".pptx", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// 取得PPT窗口
        /// </summary>
        private static IntPtr GetPPTAppWindow()
        {
            return User.FindWindow("PP12FrameClass", null);
        }

        /// <summary>
        /// 取得PPT窗口
        /// </summary>
        private static IntPtr GetPPTAppWindow(string fileName, ref string winTitle)
        {
            string windowName = "{0} [兼容模式] - Microsoft PowerPoint";
            string windowName2 = "{0} - Microsoft PowerPoint";
            IntPtr hWnd = IntPtr.Zero;
            if (hWnd == IntPtr.Zero)
            {
                windowName = "{0} [兼容模式]";
                windowName2 = "{0}";
                windowName = string.Format(windowName, fileName);
                windowName2 = string.Format(windowName2, fileName);
                hWnd = FindWindow(new string[] { "MS-SDIb" },
                    new string[] { windowName, windowName2 }, ref winTitle);
            }
            if (hWnd == IntPtr.Zero)
            {
                windowName = "{0} [兼容模式] - Microsoft PowerPoint";
                windowName2 = "{0} - Microsoft PowerPoint";
                string windowName3 = "Microsoft PowerPoint - [{0} [兼容模式]]";
                string windowName4 = "Microsoft PowerPoint - [{0}]";
                windowName = string.Format(windowName, fileName);
                windowName2 = string.Format(windowName2, fileName);
                windowName3 = string.Format(windowName3, fileName);
                windowName4 = string.Format(windowName4, fileName);

                hWnd = FindWindow(new string[] { "PP12FrameClass" ,
                "PP11FrameClass","PP10FrameClas","PP9FrameClass","PP97FrameClass","PP7FrameClass"
            },
                     new string[] { windowName, windowName2, windowName3, windowName4 }, ref winTitle);
            }
            return hWnd;
        }
        #endregion
        #region   Excel

        /// <summary>
        /// 是否Excel文件
        /// </summary>
        public static bool IsExcel(string filename)
        {
            if (filename.EndsWith(".xls", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (filename.EndsWith(".xlsx", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 定位相应Excel
        /// </summary>
        public static IntPtr GetExcelAppWindow()

        {
            return User.FindWindow("XLMAIN", null);
        }
        /// <summary>
        /// 定位相应Excel
        /// </summary>
        public static IntPtr GetExcelAppWindow(string fileName, ref string winTitle)
        {
            string windowName = "{0} [兼容模式] - Microsoft Excel";
            string windowName2 = "{0} - Microsoft Excel";
            string windowName3 = "Microsoft Excel - {0}  [兼容模式]";
            string windowName4 = "Microsoft Excel - {0}";
            IntPtr hWnd = IntPtr.Zero;
            if (hWnd == IntPtr.Zero)
            {
                windowName = "{0}  [兼容模式]";
                windowName2 = "{0}";
                windowName = string.Format(windowName, fileName);
                windowName2 = string.Format(windowName2, fileName);
                hWnd = FindWindow(new string[] { "MS-SDIb" },
                    new string[] { windowName, windowName2 }, ref winTitle);
            }
            if (hWnd == IntPtr.Zero)
            {

                windowName = "{0} [兼容模式] - Microsoft Excel";
                windowName2 = "{0} - Microsoft Excel";
                windowName3 = "Microsoft Excel - {0}  [兼容模式]";
                windowName4 = "Microsoft Excel - {0}";
                windowName = string.Format(windowName, fileName);
                windowName2 = string.Format(windowName2, fileName);
                windowName3 = string.Format(windowName3, fileName);
                windowName4 = string.Format(windowName4, fileName);

                hWnd = FindWindow(new string[] { "XLMAIN" ,
                
            },
                     new string[] { windowName, windowName2, windowName3, windowName4 }, ref winTitle);
            }
            return hWnd;
        }
        #endregion
        #region  公共函数

        /// <summary>
        /// FindWindow
        /// </summary>
        private static IntPtr FindWindow(string[] classNames, string[] windowNames, ref string winTitle)
        {
            IntPtr hWnd = IntPtr.Zero;
            winTitle = string.Empty;
            foreach (string className in classNames)
            {

                foreach (string windowName in windowNames)
                {

                    hWnd = User.FindWindow(className, windowName);
                    if (hWnd != IntPtr.Zero)
                    {
                        winTitle = windowName;
                        return hWnd;
                    }
                }
            }
            return hWnd;

        }

        #endregion

        /// <summary>
        /// 添加文件接口
        /// </summary>
        public static void AddNewFile(string houzhui, string exepath, string fileType, string fileDesc)
        {
            RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot;

            RegistryKey typeKey = rk.OpenSubKey(fileType, true);
            if (typeKey == null)
            {
                typeKey = rk.CreateSubKey(fileType);
            }
            if (typeKey == null)
            {
                rk.Close();
                return;
            }
            typeKey.SetValue("", fileDesc, RegistryValueKind.String);

            RegistryKey icon = typeKey.CreateSubKey("DefaultIcon");
            if (icon == null)
            {
                typeKey.Close();
                rk.Close();
            }
            icon.SetValue("", exepath + ",0", RegistryValueKind.String);
            icon.Close();


            RegistryKey shell = typeKey.CreateSubKey("shell");
            if (shell == null)
            {
                typeKey.Close();
                rk.Close();
                return;
            }



            RegistryKey open = shell.CreateSubKey("open");
            if (open == null)
            {
                shell.Close();
                typeKey.Close();
                rk.Close();
                return;
            }

            RegistryKey command = open.CreateSubKey("command");
            if (command == null)
            {
                open.Close();
                shell.Close();
                typeKey.Close();
                rk.Close();
                return;
            }

            command.SetValue("", "\"" + exepath + "\"" + " \"%1\"", RegistryValueKind.String);
            command.Close();
            open.Close();
            shell.Close();
            typeKey.Close();




            RegistryKey extensionKey = rk.OpenSubKey(houzhui, true);
            if (extensionKey == null)
            {
                extensionKey = rk.CreateSubKey(houzhui);
            }
            if (extensionKey != null)
            {
                extensionKey.SetValue("", fileType, RegistryValueKind.String);
                extensionKey.Close();
                rk.Close();
                return;
            }
            rk.Close();
            return;
        }
    }
}
