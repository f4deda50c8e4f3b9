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
            IntPtr hWnd = new IntPtr(0); ;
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
            IntPtr hWnd = new IntPtr(0); ;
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
            bool result = IsWord(fileName) || IsPPT(fileName) || IsExcel(fileName);
            return result;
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
            string dowName = "{0} [兼容模式] - Microsoft Word";
            string dowName2 = "{0} - Microsoft Word";
            dowName = string.Format(dowName, fileName);
            dowName2 = string.Format(dowName2, fileName);
            return FindWindow(new string[] { "OpusApp" },
                new string[] { dowName, dowName2 }, ref winTitle);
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
            IntPtr hWnd;
            hWnd = User.FindWindow("PP12FrameClass", null);
            return hWnd;
        }

        /// <summary>
        /// 取得PPT窗口
        /// </summary>
        private static IntPtr GetPPTAppWindow(string fileName, ref string winTitle)
        {
            string dowName = "{0} [兼容模式] - Microsoft PowerPoint";
            string dowName2 = "{0} - Microsoft PowerPoint";
            IntPtr hWnd = IntPtr.Zero;
            if (hWnd == IntPtr.Zero)
            {
                dowName = "{0} [兼容模式]";
                dowName2 = "{0}";
                dowName = string.Format(dowName, fileName);
                dowName2 = string.Format(dowName2, fileName);
                hWnd = FindWindow(new string[] { "MS-SDIb" },
                    new string[] { dowName, dowName2 }, ref winTitle);
            }
            if (hWnd == IntPtr.Zero)
            {
                dowName = "{0} [兼容模式] - Microsoft PowerPoint";
                dowName2 = "{0} - Microsoft PowerPoint";
                string dowName3 = "Microsoft PowerPoint - [{0} [兼容模式]]";
                string dowName4 = "Microsoft PowerPoint - [{0}]";
                dowName = string.Format(dowName, fileName);
                dowName2 = string.Format(dowName2, fileName);
                dowName3 = string.Format(dowName3, fileName);
                dowName4 = string.Format(dowName4, fileName);

                hWnd = FindWindow(new string[] { "PP12FrameClass" ,
                "PP11FrameClass","PP10FrameClas","PP9FrameClass","PP97FrameClass","PP7FrameClass"
            },
                     new string[] { dowName, dowName2, dowName3, dowName4 }, ref winTitle);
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
            IntPtr hWnd;
            hWnd = User.FindWindow("XLMAIN", null);
            return hWnd;
        }
        /// <summary>
        /// 定位相应Excel
        /// </summary>
        public static IntPtr GetExcelAppWindow(string fileName, ref string winTitle)
        {
            string dowName = "{0} [兼容模式] - Microsoft Excel";
            string dowName2 = "{0} - Microsoft Excel";
            string dowName3 = "Microsoft Excel - {0}  [兼容模式]";
            string dowName4 = "Microsoft Excel - {0}";
            IntPtr hWnd = IntPtr.Zero;
            if (hWnd == IntPtr.Zero)
            {
                dowName = "{0}  [兼容模式]";
                dowName2 = "{0}";
                dowName = string.Format(dowName, fileName);
                dowName2 = string.Format(dowName2, fileName);
                hWnd = FindWindow(new string[] { "MS-SDIb" },
                    new string[] { dowName, dowName2 }, ref winTitle);
            }
            if (hWnd == IntPtr.Zero)
            {

                dowName = "{0} [兼容模式] - Microsoft Excel";
                dowName2 = "{0} - Microsoft Excel";
                dowName3 = "Microsoft Excel - {0}  [兼容模式]";
                dowName4 = "Microsoft Excel - {0}";
                dowName = string.Format(dowName, fileName);
                dowName2 = string.Format(dowName2, fileName);
                dowName3 = string.Format(dowName3, fileName);
                dowName4 = string.Format(dowName4, fileName);

                hWnd = FindWindow(new string[] { "XLMAIN" ,
                
            },
                     new string[] { dowName, dowName2, dowName3, dowName4 }, ref winTitle);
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

            RegistryKey the_Reader = rk.OpenSubKey(fileType, true);
            if (the_Reader == null)
            {
                the_Reader = rk.CreateSubKey(fileType);
            }
            if (the_Reader == null)
            {
                rk.Close();
                return;
            }
            the_Reader.SetValue("", fileDesc, RegistryValueKind.String);

            RegistryKey icon = the_Reader.CreateSubKey("DefaultIcon");
            if (icon == null)
            {
                the_Reader.Close();
                rk.Close();
            }
            icon.SetValue("", exepath + ",0", RegistryValueKind.String);
            icon.Close();


            RegistryKey shell = the_Reader.CreateSubKey("shell");
            if (shell == null)
            {
                the_Reader.Close();
                rk.Close();
                return;
            }



            RegistryKey open = shell.CreateSubKey("open");
            if (open == null)
            {
                shell.Close();
                the_Reader.Close();
                rk.Close();
                return;
            }

            RegistryKey command = open.CreateSubKey("command");
            if (command == null)
            {
                open.Close();
                shell.Close();
                the_Reader.Close();
                rk.Close();
                return;
            }

            command.SetValue("", "\"" + exepath + "\"" + " \"%1\"", RegistryValueKind.String);
            command.Close();
            open.Close();
            shell.Close();
            the_Reader.Close();




            RegistryKey the_exRead = rk.OpenSubKey(houzhui, true);
            if (the_exRead == null)
            {
                the_exRead = rk.CreateSubKey(houzhui);
            }
            if (the_exRead != null)
            {
                the_exRead.SetValue("", fileType, RegistryValueKind.String);
                the_exRead.Close();
                rk.Close();
                return;
            }
            rk.Close();
            return;
        }
    }
}
