using System;
using System.Runtime.InteropServices;
namespace NewExplorer
{
    class win7Hook
    {
        private const bool IsProtectedOn = false;
#region native

        const uint WM_SYSCOMMAND = 274U;


        [DllImport(@"My64Hook.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void InstallHook();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(
          IntPtr hWnd,
          out uint lpdwProcessId
          );

        [DllImport(@"My64Hook.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void Set32Handle(uint id);

        [DllImport(@"My64Hook.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void UninstallHook();


        [DllImport("Kernel32")]
        public static extern IntPtr GetProcAddress(IntPtr handle, string funcname);
        [DllImport("Kernel32")]
        public static extern IntPtr LoadLibrary(string funcname);
        [DllImport("Kernel32")]
        public static extern IntPtr FreeLibrary(IntPtr handle);

        #region win64
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint wMsg, uint wParam, IntPtr lParam);
#endregion
#endregion
        /// <summary>
        /// X64钩子开始启动
        /// </summary>
        public static IntPtr StartWin64() {
            IntPtr hm64 = LoadLibrary("My64Hook.dll");
            IntPtr p = GetProcAddress(hm64, "InstallHook");
            IntPtr p2 = GetProcAddress(hm64, "Set32Handle");

            IntPtr Mhwnd = FindWindowW(null, "galralix is 32 bit");
            uint lpdwProcessId = 0U;
            GetWindowThreadProcessId(Mhwnd, out lpdwProcessId);
            InstallHook();
            Set32Handle(lpdwProcessId);

            return hm64;
        }
        /// <summary>
        /// X64钩子关闭
        /// </summary>
        public static void  StopWin64()
        {
            IntPtr hm = LoadLibrary("My64Hook.dll");
            IntPtr p2 = GetProcAddress(hm, "UninstallHook");
            UninstallHook();
            FreeLibrary(hm);
            for (int i = 0; i < 5; i++)
            {
                IntPtr Mhwnd2 = FindWindowW(null, "galralix is 32 bit");
                if (Mhwnd2 != IntPtr.Zero)
                    SendMessage(Mhwnd2, WM_SYSCOMMAND, 61536U, IntPtr.Zero);
            }
        }
    }

}
