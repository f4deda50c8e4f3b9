/*
 * Windows program helpers: registry entries under HKEY_LOCAL_MACHINE for autorun and uninstall
 * records, paths of the running executable, and bringing an already running copy to the front.
 * BringExistsProgramToFront stores the expected window title in _mainWindowText, then finds
 * another process with the same executable path through GetRunningInstance and passes it to
 * ShowWindowOfProcess. When that process has no main window handle, ShowWindowOfProcess enumerates
 * top-level windows through FindAppWindow, which records a window with the matching title in
 * _runningWindow. The title therefore has to be set before the enumeration runs.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace util
{
    public class ProgramHelper
    {
        /// <summary>
        /// 设置程序开机自动运行
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool SetAutoRun(string keyName, string filePath)
        {
            // Any exception makes the result false, including the null key returned when Run
            // cannot be opened for writing. True means the value was written.
            try
            {

                //HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Run
                //HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run
                RegistryKey runKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                runKey.SetValue(keyName, filePath);
                runKey.Close();
            }

            catch { return false; }

            return true;

        }


        /// <summary>
        /// 删除卸载程序的注册表项
        /// </summary>
        /// <param name="programName"></param>
        public static void DeleteUninstallRecord(string programName)
        {
            RegistryKey hklm = Registry.LocalMachine;
            string regPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            RegistryKey subk = hklm.OpenSubKey(regPath, true);
            if (subk == null)
                return;
            // The record is looked for first in the Uninstall key and then under Wow6432Node. The
            // first key that holds programName has its whole subtree deleted, and nothing happens
            // if neither holds it.
            RegistryKey k = subk.OpenSubKey(programName);//是否存在此项
            if (k == null)
            {
                //尝试64位操作系统的32位应用程序记录
                regPath = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
                subk.Close();
                subk = hklm.OpenSubKey(regPath, true);
                if (subk == null)
                    return;

                k = subk.OpenSubKey(programName);//是否存在此项

                if (k == null)
                {
                    subk.Close();
                    return;
                }
            }

            // The opened child key is closed before its tree is deleted through the parent.
            k.Close();
            subk.DeleteSubKeyTree(programName);
            subk.Close();

        }


        public static string ProgramPath { get { return Process.GetCurrentProcess().MainModule.FileName; } }

        public static string ProgramDirectory
        {
            get
            {
                // Under Mono the main module is mono itself, so the folder comes from the domain.
                string path = AppDomain.CurrentDomain.BaseDirectory;
                // Trailing separators are trimmed, so "C:\app\" comes back as "C:\app".
                return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
        }

        /// <summary>
        /// 根据exe文件名,获得该exe文件的路径
        /// </summary>
        /// <param name="ExeFileName"></param>
        /// <returns></returns>
        public static string GetAppPath(string ExeFileName)
        {
            // Reads the default value of App Paths\<ExeFileName>. A missing parent or child key
            // gives an empty string, and so does a missing value, through Convert.ToString.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths");

            if (key == null)
                return string.Empty;

            RegistryKey appPaths = key;
            key = key.OpenSubKey(ExeFileName);
            appPaths.Close();
            if (key == null)
                return string.Empty;
            string path = Convert.ToString(key.GetValue(""));
            key.Close();
            return path;
        }

        /// <summary>
        /// 以进程.查找已存在的进程.Process不会查找出非GUI的进程
        /// 该方法不依赖于任何GUI,应该通用
        /// </summary>
        /// <returns></returns>
        public static bool BringExistsProgramToFront(string mainWindowName)
        {

            _mainWindowText = mainWindowName;
            Process instance = GetRunningInstance();
            if (instance == null)
                return false;

            return ShowWindowOfProcess(instance);

        }

        /// <summary>
        /// 获得一个与当前进程具有相同名字的进程,而且它们路径相同
        /// 若没有,则返回null
        /// </summary>
        /// <returns></returns>
        public static Process GetRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name
            foreach (Process process in processes)
            {
                // The current process is skipped by Id. Another process counts only if its main
                // module path equals ours exactly, so a same-named program started from another
                // folder is ignored.
                if (process.Id != current.Id)
                {
                    if (current.MainModule.FileName == process.MainModule.FileName)//其实等于与current
                    {
                        return process;
                    }
                }
            }
            return null;
        }


        private delegate bool CallBack(IntPtr hWnd, int lParam);
        [DllImport("user32", EntryPoint = "EnumWindows")]
        private static extern int EnumWindows(CallBack callback, int lParam);
        private static string _mainWindowText = string.Empty;
        /// <summary>
        /// 显示一个进程的窗口
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool ShowWindowOfProcess(Process instance)
        {
            if (instance == null)
                return false;

            IntPtr hWnd = instance.MainWindowHandle;
            // The enumeration is used only when the process reports no main window. The handle
            // then taken is the last top-level window whose title equals _mainWindowText.
            if (hWnd.ToInt32() == 0)
            {
                CallBack myCallBack = new CallBack(FindAppWindow);
                EnumWindows(myCallBack, instance.Id);
                hWnd = _runningWindow;
            }

            //Restore the program if it is minimized to the Taskbar
            Win32.User.ShowWindowAsync(hWnd, 1);//SW_SHOWNORMAL
            //Set the real intance to foreground window
            Win32.User.SetForegroundWindow(hWnd);
            // Returns true whenever instance is non-null, whether or not a window was found.
            return true;
        }

        private static IntPtr _runningWindow;
        private static bool FindAppWindow(IntPtr hwnd, int pid)
        {
            StringBuilder title = new StringBuilder(200);
            Win32.User.GetWindowText(hwnd, title, 200);
            if (title.ToString() == _mainWindowText)
            {
                _runningWindow = hwnd;
            }
            // Returning true for every window lets EnumWindows visit them all, so a later match
            // overwrites an earlier one.
            return true;
        }

    }
}
