using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NewExplorer
{
    class HookHelper
    {
        private const bool IsProtectedOn = false;
        #region 调用DLL
        [DllImport("Hook32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void InstallHook();

        [DllImport("Hook32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void UninstallHook();

        [DllImport("Hook32.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void WithProtect(bool with);
        #endregion
        #region 公共方法

        public static void Start()
        {
            InstallHook();
        }
        public static void Stop()
        {
            UninstallHook();
        }
        #endregion
    }

}
