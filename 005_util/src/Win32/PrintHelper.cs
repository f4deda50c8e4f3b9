/*
 * Wraps the Windows print spooler API to open a printer by name, count its queued jobs, wait until
 * the queue drains, and read or set the system default printer. Each instance holds one printer
 * handle. OpenPrinter fills the handle, JobsCount, HasTask and WaitTillEmpty read through it, and
 * ClosePrinter releases it, so jobs are only counted between those two calls. Wait4File is
 * separate: it polls a path until the file exists and its size stops changing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32
{
    public class WinSpool
    {
        #region winspool.drv
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        public static extern int EnumJobs(IntPtr hPrinter, int FirstJob, int NoJobs, int Level, IntPtr pInfo, int cdBuf, out int pcbNeeded, out int pcReturned);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern long SetDefaultPrinter(string pszPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int pcchBuffer);
        #endregion
    }
}

namespace util
{
    public class PrintHelper
    {
        /// <summary>
        /// Fixed printer name used when Name is left empty.
        /// </summary>
        public static string PSPrinter
        {
            get { return "Bullzip PDF Printer"; }
        }
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Spooler handle; IntPtr.Zero means not open, which makes JobsCount report 0.
        /// </summary>
        IntPtr handle = IntPtr.Zero;
        public bool OpenPrinter()
        {
            // An empty Name is replaced in place, so after this call Name reports the printer
            // actually opened.
            if (string.IsNullOrEmpty(Name))
                Name = PSPrinter;
            // Failure throws with the Win32 error code, so the method never returns false.
            if (!Win32.WinSpool.OpenPrinter(Name, out handle, IntPtr.Zero))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            return true;
        }
        public void ClosePrinter()
        {
            Win32.WinSpool.ClosePrinter(handle);
            // Reset so later JobsCount reads return 0 instead of going through a closed handle.
            handle = IntPtr.Zero;
        }
        public int JobsCount
        {
            get
            {
                if (handle == IntPtr.Zero)
                    return 0;

                int fp = 0;
                int count = 127;
                int dwNeeded, dwReturned;

                // The first call passes no buffer only to learn how many bytes the level-1 job
                // list needs; the second call fills a buffer of that size. Only the returned job
                // count is used (at most 127 jobs, starting from job 0), so the buffer is freed at
                // once.
                Win32.WinSpool.EnumJobs(handle, fp, count, 1, IntPtr.Zero, 0, out dwNeeded, out dwReturned);
                IntPtr pJobs = Marshal.AllocHGlobal(dwNeeded);
                Win32.WinSpool.EnumJobs(handle, fp, count, 1, pJobs, dwNeeded, out dwNeeded, out dwReturned);
                Marshal.FreeHGlobal(pJobs);

                return dwReturned;
            }
        }
        public bool HasTask
        {
            get
            {
                if (JobsCount > 0)
                    return true;
                return false;

            }
        }
        public void WaitTillEmpty()
        {
            // Polls every 500 ms with no timeout; on a handle that is not open it returns at once,
            // since HasTask is then false.
            while (true)
            {
                if (!HasTask)
                    break;
                System.Threading.Thread.Sleep(500);
            }
        }
        public static void Wait4File(string filePath)
        {
            int time;
            // Waits up to five 500 ms polls, about 2.5 s, for the file to appear, then goes on
            // whether or not it exists.
            for (time = 5; !System.IO.File.Exists(filePath) && time > 0; time--)
                System.Threading.Thread.Sleep(500);
            int tryTime = 3;
            long fileSize = 0;
            string backup = null;
            // Three reads equal to the read before end the wait, an empty file's too, and the count
            // is not reset when the size changes, so at least four reads 200 ms apart.
            while (tryTime > 0)
            {
                fileSize = new System.IO.FileInfo(filePath).Length;
                if (backup == fileSize.ToString())
                {
                    tryTime--;
                }
                else
                { backup = fileSize.ToString(); }
                System.Threading.Thread.Sleep(200);

            }

        }

        #region 设置打印机
        /// <summary>

        /// 设置默认打印机

        /// </summary>

        public static string DefaultPrinter
        {
            set
            {
                Win32.WinSpool.SetDefaultPrinter(value);
            }
            get

            {

                string fullName = String.Empty;

                // Capacity in characters, passed by ref so the API can report the length it used
                // or needs.
                int len = 256;

                System.Text.StringBuilder printer = new System.Text.StringBuilder(fullName, len);

                Win32.WinSpool.GetDefaultPrinter(printer, ref len);

                return printer.ToString();

            }
        }
        #endregion
    }
}
