using System;
using System.Text;
using Win32;

namespace util
{
    /// <summary>
    /// 与Windows窗口有关的操作
    /// 关于GetForegroundWindows使用的说明,要注意这个函数是获得在前台焦点的窗口
    /// 如果该窗口为0,具体请查与焦点相关的msdn联机帮助
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// 判断指定句柄是否代表windows窗口
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        public static bool IsWindow(this IntPtr hWnd)
        {
            // A nonzero result from IsWindow means the handle names an existing window.
            return User.IsWindow(hWnd) != 0;
        }

        /// <summary>
        /// 获得指定窗口的标题
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        public static string GetWindowText(this IntPtr hWnd)
        {
            // Titles longer than the passed count are cut. The extra capacity leaves room for the
            // terminating null.
            System.Text.StringBuilder text = new StringBuilder(2048 + 1);
            User.GetWindowText(hWnd, text, 2048);
            return text.ToString();
        }
    }
}
