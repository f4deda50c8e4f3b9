using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace NewExplorer
{
    /// <summary>
    /// The protection driver that guards the reader's documents, and the security suites that
    /// get in its way.
    /// </summary>
    class DirectoryPtn
    {
        /// <summary>
        /// The name the driver's service is registered under.
        /// </summary>
        public const string ServiceName = "DirectoryPtn";

        // 360安全卫士, QQ电脑管家 and 金山卫士
        private static readonly string[] _anQuanWeiShi = { "360Tray", "360Safe", "QQPCTray", "QQPCMgr", "KSafeTray" };

        /// <summary>
        /// True when the driver's service is registered (its key under Services).
        /// </summary>
        public static bool IsServiceExists()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName))
            {
                return key != null;
            }
        }

        public static bool IsAnQuanWeiShiExists()
        {
            return _anQuanWeiShi.Any(name => Process.GetProcessesByName(name).Length > 0);
        }
    }
}
