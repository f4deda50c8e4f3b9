/*
 * Controls parts of the Windows shell and reports on the OS. ShowTaskbar shows or hides the window
 * of class Shell_TrayWnd. ShowDesktop hides or shows the "Program Manager" window, and while it is
 * hidden keeps a mouse hook installed whose handler swallows clicks on the desktop window. The
 * hook handle and delegate are static fields shared by ShowDesktop and both hook procedures;
 * calling ShowDesktop(true) removes the hook. Is32Bit asks WMI for the processor address width,
 * and GetWindowsVersion maps Environment.OSVersion to a WindowsVersion value.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using Win32;
namespace util
{
    public class WindowsHelper
    {
        /// <summary>
        /// 隐藏或显示任务栏
        /// </summary>
        /// <param name="visible"></param>
        public static void ShowTaskbar(bool visible)
        {
            IntPtr handle = User.FindWindow("Shell_TrayWnd", null);

            if (visible)
            {
                User.ShowWindow(handle, 5);//SW_SHOW
            }
            else
            {
                User.ShowWindow(handle, 0);//SW_HIDE
            }
        }

        /// <summary>
        /// 隐藏显示桌面前台图标
        /// </summary>
        /// <param name="visible"></param>
        public static int ShowDesktop(bool visible)
        {
            var vers = new Win32.OSVERSIONINFO();
            vers.dwOSVersionInfoSize = Marshal.SizeOf(typeof(Win32.OSVERSIONINFO));
            Kernel.GetVersionEx(ref vers);
            int SPNum = 0;
            // The text after "Service Pack" (12 characters) is parsed as the number, so "Service
            // Pack 3" gives 3. Without that text, SPNum stays 0.
            int SPIndex = vers.szCSDVersion.IndexOf("Service Pack", StringComparison.CurrentCultureIgnoreCase);
            if (SPIndex != -1)
            {
                SPNum = int.Parse(vers.szCSDVersion.Substring(SPIndex + 12).Trim());
            }
            // The low-level hook is chosen on platform id 2 when the major version is above 4, or
            // when it is 4 with service pack 3 or later. Otherwise the ordinary mouse hook is
            // used.
            bool ifOnlyForNTUp = vers.dwPlatformId == 2 && (((vers.dwMajorVersion == 4) && (SPNum >= 3)) || (vers.dwMajorVersion > 4));

            if (!visible)
            {

                // A hook is installed only when none is held, so repeated hide calls do not stack
                // hooks. The delegate is stored in hookProc within the same expression.
                if (hHook == IntPtr.Zero)
                {
                    hHook = WindowsHelper.SetWindowsHookEx(
                        ifOnlyForNTUp ? 14 : 7,//WH_MOUSE_LL : WH_MOUSE
                        hookProc = ifOnlyForNTUp ? new HookProc(WindowsHelper.LowLevelMouseHookProc) : new HookProc(WindowsHelper.MouseHookProc),
                        Kernel.GetModuleHandle(System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName),
                        0);
                    // When the hook cannot be set, the method returns 0 before the window is
                    // hidden.
                    if (hHook == IntPtr.Zero)
                    {
                        return 0;
                    }

                }
            }
            else
            {
                // Showing always unhooks and clears hHook, even when no hook had been set.
                User.UnhookWindowsHookEx(hHook);
                hHook = IntPtr.Zero;
            }

            //SWP_SHOWWINDOW : SWP_HIDEWINDOW, each | SWP_NOZORDER | SWP_NOMOVE | SWP_NOSIZE
            return User.SetWindowPos(User.FindWindow(null, "Program Manager"), IntPtr.Zero, 0, 0, 0, 0, visible ? 0x47 : 0x87);
        }

        static int LowLevelMouseHookProc(int nCode, Int32 wParam, IntPtr lParam)
        {

            Win32.MSLLHOOKSTRUCT hookMsg = (Win32.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.MSLLHOOKSTRUCT));
            // The event's screen point is turned into the window under the cursor.
            IntPtr hWnd = User.WindowFromPoint(hookMsg.pt);
            // A left or right button-down over the desktop window returns 1 and is consumed. Other
            // events, and any negative nCode, go on to the next hook.
            if ((nCode >= 0) && (wParam == 0x201 || wParam == 0x204))//WM_LBUTTONDOWN, WM_RBUTTONDOWN
            {
                if (hWnd == User.GetDesktopWindow())
                {
                    return 1;
                }
            }
            return User.CallNextHookEx(hHook, nCode, wParam, lParam);

        }

        static int MouseHookProc(int nCode, Int32 wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {

                Win32.MOUSEHOOKSTRUCT hookMsg = (Win32.MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.MOUSEHOOKSTRUCT));

                // The ordinary hook consumes only a left double-click whose target is the desktop
                // window; everything else is passed on.
                if (wParam == 0x203 && hookMsg.hwnd == User.GetDesktopWindow())//WM_LBUTTONDBLCLK
                {
                    return 1;
                }
            }

            return User.CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
    CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern IntPtr SetWindowsHookEx(
      int idHook,
        HookProc lpfn,
      IntPtr hInstance,
    int threadId);
        public delegate int HookProc(Int32 nCode, Int32 wParam, IntPtr lParam);
        /// <summary>
        /// Handle of the installed hook, zero when none is set. Both hook procedures pass it to
        /// CallNextHookEx.
        /// </summary>
        static IntPtr hHook = IntPtr.Zero;
        // kept while the hook is set, so the collector leaves the delegate that Windows calls
        static HookProc hookProc;
        static IntPtr hInst = IntPtr.Zero;

        /// <summary>
        /// 返回是true,如果当前操作系统是32位的
        /// </summary>
        /// <returns></returns>
        public static bool Is32Bit()
        {
            var connection = new ConnectionOptions();
            var scope = new ManagementScope("\\\\localhost", connection);
            var query = new ObjectQuery("select AddressWidth from Win32_Processor");
            string bit = null;
            using (var searcher = new ManagementObjectSearcher(scope, query))
            using (var infos = searcher.Get())
            {
                // Each processor returned overwrites bit, so the last one decides. "32" gives
                // true; any other value, or no result, gives false.
                foreach (ManagementObject info in infos)
                {
                    bit = info["AddressWidth"].ToString();
                }
            }

            if (!string.IsNullOrEmpty(bit) && bit.Equals("32", StringComparison.CurrentCultureIgnoreCase))
                return true;

            return false;
        }

        public static WindowsVersion GetWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            // The 9x platform is mapped by minor version (0, 10, 90) and NT by major and then
            // minor version. Any combination not listed, such as major 6 minor 2 or major 10,
            // gives WindowsVersion.None.
            switch (os.Platform)
            {
                case PlatformID.Win32Windows://win32 包括win95, win98 and winMe
                    {
                        switch (os.Version.Minor)
                        {
                            case 0:
                                {

                                    return WindowsVersion.Win95;
                                }
                            case 10:
                                {

                                    switch (os.Version.Revision.ToString())
                                    {
                                        case "2222A ":
                                            return WindowsVersion.Win98V2;
                                        default:
                                            return WindowsVersion.Win98;
                                    }

                                }
                            case 90:
                                {
                                    return WindowsVersion.WinMe;
                                }
                        }
                        break;
                    }
                case PlatformID.Win32NT:
                    {
                        switch (os.Version.Major)
                        {
                            case 3:
                                return WindowsVersion.WinNT3_5;
                            case 4:
                                return WindowsVersion.WinNT4;
                            case 5:
                                {
                                    switch (os.Version.Minor)
                                    {
                                        case 0:
                                            return WindowsVersion.Win2000;
                                        case 1:
                                            return WindowsVersion.WinXp;
                                        case 2:
                                            return WindowsVersion.Win2003;
                                    }
                                    break;
                                }
                            case 6://vista 或win7
                                {
                                    switch (os.Version.Minor)
                                    {
                                        case 0:
                                            return WindowsVersion.WinVista;
                                        case 1:
                                            return WindowsVersion.Win7;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }
            return WindowsVersion.None;
        }
    }
}
