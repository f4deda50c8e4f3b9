/*
 * Wraps two Windows facilities for file-handling code. The first is shell32's SHGetFileInfo,
 * declared here with its result struct and a public flag enum that IconReader reuses. The second
 * is the HKEY_CLASSES_ROOT registry tree, where SetOpenAppForFile links an extension to a program.
 * GetFileType asks the shell for a type name from the extension alone, and two helpers format
 * sizes and times for display. All members are static and keep no state between calls.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace util
{
    public class FileHelper
    {
        #region 固定获取文件图标函数
        /// <summary>
        /// Values are the Win32 file attribute bits; only FILE_ATTRIBUTE_NORMAL is passed here,
        /// while IconReader passes the same numbers as the literals 128, 16 and 64.
        /// </summary>
        [Flags]
        private enum FileAttributeFlags : uint
        {
            FILE_ATTRIBUTE_READONLY = 0x00000001,
            FILE_ATTRIBUTE_HIDDEN = 0x00000002,
            FILE_ATTRIBUTE_SYSTEM = 0x00000004,
            FILE_ATTRIBUTE_DIRECTORY = 0x00000010,
            FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
            FILE_ATTRIBUTE_DEVICE = 0x00000040,
            FILE_ATTRIBUTE_NORMAL = 0x00000080,
            FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
            FILE_ATTRIBUTE_SPARSE_FILE = 0x00000200,
            FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400,
            FILE_ATTRIBUTE_COMPRESSED = 0x00000800,
            FILE_ATTRIBUTE_OFFLINE = 0x00001000,
            FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000,
            FILE_ATTRIBUTE_ENCRYPTED = 0x00004000,
        }
        /// <summary>
        /// SHGetFileInfo fills this through the ref argument; the two strings are fixed inline
        /// buffers of 260 and 80 characters, and callers pass Marshal.SizeOf of this struct as the
        /// buffer size.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;

            // MarshallAs attribute is used to fine tune the copying of the string buffer
            // when the Win32 function is called.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
        /// <summary>
        /// Request bits run from 0x100 upward and modifier bits sit below 0x100, so one value can
        /// ask for an item plus its size or state; SHGFI_LARGEICON is zero, so large is what a
        /// caller gets whenever SHGFI_SMALLICON is absent.
        /// </summary>
        [Flags]
        public enum GetFileInfoFlags : uint
        {
            SHGFI_ICON = 0x000000100,     // get icon 
            SHGFI_DISPLAYNAME = 0x000000200,     // get display name 
            SHGFI_TYPENAME = 0x000000400,     // get type name 
            SHGFI_ATTRIBUTES = 0x000000800,     // get attributes 
            SHGFI_ICONLOCATION = 0x000001000,     // get icon location 
            SHGFI_EXETYPE = 0x000002000,     // return exe type 
            SHGFI_SYSICONINDEX = 0x000004000,     // get system icon index 
            SHGFI_LINKOVERLAY = 0x000008000,     // put a link overlay on icon 
            SHGFI_SELECTED = 0x000010000,     // show icon in selected state 
            SHGFI_ATTR_SPECIFIED = 0x000020000,     // get only specified attributes 
            SHGFI_LARGEICON = 0x000000000,     // get large icon 
            SHGFI_SMALLICON = 0x000000001,     // get small icon 
            SHGFI_OPENICON = 0x000000002,     // get open icon 
            SHGFI_SHELLICONSIZE = 0x000000004,     // get shell size icon 
            SHGFI_PIDL = 0x000000008,     // pszPath is a pidl 
            SHGFI_USEFILEATTRIBUTES = 0x000000010,     // use passed dwFileAttribute 
            SHGFI_ADDOVERLAYS = 0x000000020,     // apply the appropriate overlays 
            SHGFI_OVERLAYINDEX = 0x000000040      // Get the index of the overlay 
        }
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(
        string pszPath,
        int dwFileAttributes,
        ref SHFILEINFO psfi,
        int cbSizeFileInfo,
        int uFlags);
        #endregion
        /// <summary>
        /// Rounds up to whole kilobytes, so any partial kilobyte counts as one: 1500 bytes gives
        /// 1.46, ceiling 2, "2 KB"; 0 gives "0 KB". N0 groups digits by the current culture, so
        /// 1,048,576 bytes shows as "1,024 KB" in an English culture.
        /// </summary>
        public static string GetFileSizeKB(long fileSizeByte)
        {
            return Math.Ceiling(fileSizeByte * 1.00 / 1024).ToString("N0") + " KB";
        }
        /// <summary>
        /// Month, day and hour have no leading zero and the hour uses a 24-hour clock, while
        /// minutes always take two digits; the colon is the culture's time separator.
        /// </summary>
        public static string GetDateStr(DateTime time)
        {
            return time.ToString("yyyy-M-d H:mm");
        }
        /// <summary>
        /// With SHGFI_USEFILEATTRIBUTES the shell works from the path's extension and the NORMAL
        /// attribute instead of opening the file, so the path need not exist.
        /// </summary>
        public static string GetFileType(string path)
        {
            //定义缓存 
            FileHelper.SHFILEINFO shfi = new FileHelper.SHFILEINFO();
            FileHelper.SHGetFileInfo(path,
                                    (int)FileAttributeFlags.FILE_ATTRIBUTE_NORMAL,
                                    ref shfi,
                                    Marshal.SizeOf(shfi),
                                    (int)GetFileInfoFlags.SHGFI_TYPENAME | (int)GetFileInfoFlags.SHGFI_USEFILEATTRIBUTES
                                    );
            return shfi.szTypeName;
        }
        /// <summary>  
        /// 设置文件打开方式档案类型与应用程序关联(主导遗传)  
        /// </summary> 
        /// <param name="houzhui">要关联的文件后缀,如:.txt</param>  
        /// <param name="exepath">应用程序的路径,如:d:\notepad.exe</param>  
        /// <param name="fileType">文件类型(注册表中的类型)</param>  
        /// <param name="fileDesc">注册表中文件类型的说明</param> 
        public static void SetOpenAppForFile(string houzhui, string exepath, string fileType, string fileDesc) ///设置文件打开方式档案类型与应用程序关联  
        {
            // Fills the class key first (default value, DefaultIcon, shell\open\command) and only
            // then points the extension at it, so a failure while building the class key returns
            // before the extension is touched. Each key is opened writable if present and created
            // otherwise.
            RegistryKey hkFileClassKey = Registry.ClassesRoot;//设置文件类型  
            RegistryKey hkKeyType = hkFileClassKey.OpenSubKey(fileType, true);
            if (hkKeyType == null)
                hkKeyType = hkFileClassKey.CreateSubKey(fileType);
            //设置 文件类型{} \ ""值 = "文本文档"
            if (hkKeyType == null)
            {
                hkFileClassKey.Close();
                return;
            }
            hkKeyType.SetValue("", fileDesc, RegistryValueKind.String);
            //设置图标  
            RegistryKey hkFileIcon = hkKeyType.CreateSubKey("DefaultIcon");
            if (hkFileIcon == null)
            {
                hkKeyType.Close();
                hkFileClassKey.Close();
            }
            // ",0" selects the first icon resource inside the executable, e.g. d:\notepad.exe,0.
            hkFileIcon.SetValue("", exepath + ",0", RegistryValueKind.String);
            hkFileIcon.Close();
            //设置文件类型的打开方式  
            RegistryKey hkKeyShell = hkKeyType.CreateSubKey("shell");
            if (hkKeyShell == null)
            {
                hkKeyType.Close();
                hkFileClassKey.Close();
                return;
            }
            RegistryKey hkKeyOpen = hkKeyShell.CreateSubKey("open");
            if (hkKeyOpen == null)
            {
                hkKeyShell.Close();
                hkKeyType.Close();
                hkFileClassKey.Close();
                return;
            }
            RegistryKey hkKeyCommand = hkKeyOpen.CreateSubKey("command");
            if (hkKeyCommand == null)
            {
                hkKeyOpen.Close();
                hkKeyShell.Close();
                hkKeyType.Close();
                hkFileClassKey.Close();
                return;
            }
            // Both paths are quoted so spaces survive, and the shell replaces %1 with the opened
            // file, giving "d:\notepad.exe" "C:\a b.txt".
            hkKeyCommand.SetValue("", "\"" + exepath + "\" \"%1\"", RegistryValueKind.String);
            hkKeyCommand.Close();
            hkKeyOpen.Close();
            hkKeyShell.Close();
            hkKeyType.Close();

            //设置后缀  
            RegistryKey hkKeyHz = hkFileClassKey.OpenSubKey(houzhui, true);
            if (hkKeyHz == null)//文件后缀  
                hkKeyHz = hkFileClassKey.CreateSubKey(houzhui);
            // The extension's default value names the class key written above, e.g. .txt pointing
            // to fileType, which is how the shell reaches the open command and icon.
            if (hkKeyHz != null)
            {
                hkKeyHz.SetValue("", fileType, RegistryValueKind.String);// 此文件类型为 
                hkKeyHz.Close();
                return;
            }
            hkFileClassKey.Close();
        }

    }
}
