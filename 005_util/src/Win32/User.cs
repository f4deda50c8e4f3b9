using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32
{
    /// <summary>
    /// user32 functions used by the window, program and hook helpers.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Either argument may be null to match any window; IntPtr.Zero when none matches.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// A Win32 BOOL: nonzero when hWnd names an existing window.
        /// </summary>
        [DllImport("user32")]
        public static extern int IsWindow(IntPtr hWnd);

        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32")]
        public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        [DllImport("user32")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// POINT goes by value, in screen coordinates.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr WindowFromPoint(POINT Point);

        /// <summary>
        /// A hook procedure returns this to pass the event on to the next hook in the chain.
        /// </summary>
        [DllImport("user32")]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, int wParam, IntPtr lParam);

        [DllImport("user32")]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// What a WH_MOUSE_LL hook receives in lParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MSLLHOOKSTRUCT
    {
        public POINT pt;
        public int mouseData;
        public int flags;
        public int time;
        /// <summary>
        /// ULONG_PTR in Win32, so IntPtr keeps the layout right in both 32 and 64 bit processes.
        /// </summary>
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// What a WH_MOUSE hook receives in lParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MOUSEHOOKSTRUCT
    {
        public POINT pt;
        /// <summary>
        /// The window that will receive the mouse message.
        /// </summary>
        public IntPtr hwnd;
        public int wHitTestCode;
        public IntPtr dwExtraInfo;
    }
}
