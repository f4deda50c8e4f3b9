/*
 * Produces System.Drawing icons for files, folders and devices by calling SHGetFileInfo with
 * SHGFI_ICON, taking the flag values from FileHelper.GetFileInfoFlags. Each method builds a flag
 * word and passes a path together with a file attribute so the shell can answer from the
 * attribute. It then clones the returned handle into a managed Icon and releases the shell's
 * handle with User32.DestroyIcon.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;

namespace util
{
    public class IconReader
    {
        public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // Flags start at 0x110 (ICON | USEFILEATTRIBUTES); the additions act like OR because
            // each added bit is distinct and not yet set. A small linked icon gives 0x110 + 0x8000
            // + 0x1 = 0x8111, while the large choice adds zero.
            uint flags = (uint)FileHelper.GetFileInfoFlags.SHGFI_ICON | (uint)FileHelper.GetFileInfoFlags.SHGFI_USEFILEATTRIBUTES;
            if (linkOverlay)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_LINKOVERLAY;

            /* Check the size specified for return. */
            if (IconReader.IconSize.Small == size)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_SMALLICON;
            else
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_LARGEICON;
            // 128 is FILE_ATTRIBUTE_NORMAL, so with SHGFI_USEFILEATTRIBUTES the icon follows the
            // extension of name rather than any file at that path.
            Shell32.SHGetFileInfo(name, 128 /* FILE_ATTRIBUTE_NORMAL */, ref shfi, (uint)Marshal.SizeOf(shfi), flags);
            /* Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly */
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            /* Cleanup */
            User32.DestroyIcon(shfi.hIcon);	/* Requires reference to user32.dll */

            return icon;
        }

        /// <summary>
        /// Used to access system folder icons.
        /// </summary>
        /// <param name="size">Specify large or small icon.</param>
        /// <param name="folderType">Specify open or closed FolderType.</param>
        public static Icon GetFolderIcon(IconSize size, FolderType folderType)
        {
            // Same flag building as GetFileIcon, except SHGFI_OPENICON (0x2) replaces the link
            // overlay and picks the open-folder picture.
            uint flags = (uint)FileHelper.GetFileInfoFlags.SHGFI_ICON | (uint)FileHelper.GetFileInfoFlags.SHGFI_USEFILEATTRIBUTES;

            if (FolderType.Open == folderType)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_OPENICON;

            if (IconReader.IconSize.Small == size)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_SMALLICON;
            else
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_LARGEICON;

            // Get the folder icon
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // ProgramHelper.ProgramPath only supplies a path to pair with directory attribute 16;
            // because the attributes are taken as given, the result is the shell's generic folder
            // icon in the chosen size and state.
            Shell32.SHGetFileInfo(
                ProgramHelper.ProgramPath,
                16, // FILE_ATTRIBUTE_DIRECTORY
                ref shfi,
                (uint)Marshal.SizeOf(shfi),
                flags
                );

            // The shell allocates hIcon for the caller; the clone owns its own handle, so
            // destroying the original on the next line leaves the returned Icon usable.
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            User32.DestroyIcon(shfi.hIcon);		// Cleanup
            return icon;
        }

        /// <summary>
        /// Uses the same flags and attribute as the parameterless overload; only the path handed to
        /// the shell differs.
        /// </summary>
        public static Icon GetFolderIcon(string directoryPath, IconSize size, FolderType folderType)
        {
            uint flags = (uint)FileHelper.GetFileInfoFlags.SHGFI_ICON | (uint)FileHelper.GetFileInfoFlags.SHGFI_USEFILEATTRIBUTES;
            if (FolderType.Open == folderType)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_OPENICON;
            if (IconReader.IconSize.Small == size)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_SMALLICON;
            else
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_LARGEICON;

            // Get the folder icon
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            Shell32.SHGetFileInfo(
                directoryPath,
                16, // FILE_ATTRIBUTE_DIRECTORY
                ref shfi,
                (uint)Marshal.SizeOf(shfi),
                flags
                );

            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            User32.DestroyIcon(shfi.hIcon);		// Cleanup
            return icon;
        }

        /// <summary>
        /// Attribute 64 is FILE_ATTRIBUTE_DEVICE; there is no open state as in the folder methods
        /// and no link overlay as in GetFileIcon.
        /// </summary>
        public static Icon GetDeviceIcon(IconSize size, string devicePath)
        {
            uint flags = (uint)FileHelper.GetFileInfoFlags.SHGFI_ICON | (uint)FileHelper.GetFileInfoFlags.SHGFI_USEFILEATTRIBUTES;
            if (IconReader.IconSize.Small == size)
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_SMALLICON;
            else
                flags += (uint)FileHelper.GetFileInfoFlags.SHGFI_LARGEICON;

            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            Shell32.SHGetFileInfo(
                devicePath,
                64, // FILE_ATTRIBUTE_DEVICE
                ref shfi,
                (uint)Marshal.SizeOf(shfi),
                flags
                );

            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            User32.DestroyIcon(shfi.hIcon);		// Cleanup
            return icon;
        }

        public enum FolderType { Open, Closed }
        public enum IconSize { Large, Small }
    }
    public class User32
    {
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
