using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32
{
    /// <summary>
    /// kernel32 functions used by the path and windows helpers.
    /// </summary>
    public class Kernel
    {
        [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern bool GetVersionEx(ref OSVERSIONINFO lpVersionInfo);

        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);
    }

    /// <summary>
    /// dwOSVersionInfoSize must be set to the struct's size before GetVersionEx.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct OSVERSIONINFO
    {
        public int dwOSVersionInfoSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
    }

    /// <summary>
    /// mpr functions used for network drives.
    /// </summary>
    public class Mpr
    {
        [DllImport("mpr", CharSet = CharSet.Auto)]
        public static extern int WNetGetConnection(string lpLocalName, StringBuilder lpRemoteName, ref int lpnLength);
    }
}
