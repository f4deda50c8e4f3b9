using System;
using System.Runtime.InteropServices;

namespace util
{
    /// <summary>
    /// shell32's SHGetFileInfo, as IconReader calls it.
    /// </summary>
    public class Shell32
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            /// <summary>
            /// When an icon is asked for, the caller must free it with DestroyIcon.
            /// </summary>
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// 260 is MAX_PATH; both sizes fix the layout, so cbFileInfo must be
            /// Marshal.SizeOf(SHFILEINFO).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
