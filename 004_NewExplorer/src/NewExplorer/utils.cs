using System;
using Microsoft.Win32;
using System.Diagnostics;
namespace NewExplorer
{
    class utils
    {
        /// <summary>
        /// 获取Adobe Reader的位置
        /// </summary>
        public static string GetPathOfAdobeReader()
        {
            RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot;
            RegistryKey the_Reader = rk.OpenSubKey(@"Applications\AcroRD32.exe\shell\Read\command");
            if (the_Reader == null)
            {
                return string.Empty;
            }

            string ReaderVal = the_Reader.GetValue("").ToString();
            the_Reader.Close();
            string abPath = ReaderVal.Substring(1, ReaderVal.IndexOf(@"""", 1) - 1);
            return abPath;
            //获得的结果"C:\Program Files\Adobe\Reader 9.0\Reader\AcroRd32.exe" "%1"
            //如何取得："C:\Program Files\Adobe\Reader 9.0\Reader\AcroRd32.exe"
        }

        public static string GetPathOfMSPaint()
        {
            return GetPathOfExeFile("pbrush.exe");
        }

        public static string GetPathOfMSWord()
        {
            return GetPathOfExeFile("Winword.exe");
        }

        public static string GetPathOfMSPPT()
        {
            return GetPathOfExeFile("powerpnt.exe");
        }

        public static string GetPathOfMsExcel()
        {
            return GetPathOfExeFile("excel.exe");
        }

        private static string GetPathOfExeFile(string exe)
        {
            return util.ProgramHelper.GetAppPath(exe);
        }
        public static bool CheckMultiInstance(string pro)
        {
            return Process.GetProcessesByName("UReader").Length > 1;
        }
    }
}
