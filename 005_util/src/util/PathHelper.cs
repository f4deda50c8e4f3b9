/*
 * Windows path helpers for checking and joining paths, working with drive letters, and mapping
 * between drive-letter paths and DOS device paths. QueryDosDevice turns "X:\..." into a path that
 * starts with the device string. RefillDevDosCache runs that query for every letter A–Z to fill
 * the static _DevDos map, and QueryDeviceName uses the map to convert back, refilling it once
 * whenever a lookup misses. SystemDrive is computed on first read and cached. The remote-path
 * helpers join with "/" and the local ones with "\", and the two sort helpers order file names by
 * their trailing number rather than as plain text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Win32;

namespace util
{
    public static class PathHelper
    {
        /// <summary>
        /// 该字符串是否是绝对路径
        /// </summary>
        /// <returns></returns>
        public static bool IsAbsolutePath(this string str)
        {
            // Only the first two characters are checked. "C:\a" and "d:" match, while UNC paths
            // such as "\\server\share" and rooted paths such as "\a" count as not absolute.
            string pattern = @"^[a-zA-Z]:";
            if (Regex.IsMatch(str, pattern))
            {
                return true;
            }

            return false;

        }


        /// <summary>
        /// 基于一个当前路径获得一个相对路径的绝对路径
        /// </summary>
        /// <param name="currentPath">当前路径</param>
        /// <param name="relativePath">相对于当前路径的一个路径，不可以是绝对路径</param>
        /// <returns></returns>
        public static string GetAbsolutePath(string currentPath, string relativePath)
        {

            //当前路径一般都是被规范过的绝对路径，它的格式应该是这样的"C:\"
            if (relativePath.StartsWith(".."))//在.net里进入上一级目录的格式,是这样的 "..\filename.txt"
            {
                // A bare drive such as "C:" or "C:\" has no parent to step up to, so ".." here
                // throws instead of leaving the drive.
                if (IsDrive(currentPath))
                    throw new Exception("路径格式错误.当前路径" + currentPath + ",相对路径" + relativePath);

                // The trailing backslash is removed first so that GetDirectoryName drops the last
                // folder rather than the empty part after the separator: "C:\a\b\" becomes
                // "C:\a\b" and then "C:\a".
                if (currentPath.EndsWith("\\"))
                    currentPath = currentPath.Substring(0, currentPath.Length - 1);

                currentPath = Path.GetDirectoryName(currentPath);//进入上一级目录

                // Exactly ".." leaves nothing to combine. Otherwise the three characters of the
                // leading "..\" are cut, so "..\..\c.txt" becomes "..\c.txt".
                relativePath = relativePath.Length > 2 ? relativePath.Substring(3) : string.Empty; //从"..\x"里取出"x"
            }
            else if (Regex.IsMatch(relativePath, @"^\.([\\/]|$)"))//"."本身或".\x",而不是".x"这样的文件名
            {
                if (relativePath.Length == 1)
                    relativePath = string.Empty;
                else
                    relativePath = relativePath.Substring(2); //从".\x"中取出"x"
            }


            // Each pass strips only one leading "." or ".." segment, so the method recurses while
            // another one remains. Trace: "C:\a\b" with "..\..\c.txt" gives "C:\a" with
            // "..\c.txt", then "C:\" with "c.txt", and finally "C:\c.txt".
            if (Regex.IsMatch(relativePath, @"^\.\.?([\\/]|$)"))
            {
                return GetAbsolutePath(currentPath, relativePath);
            }
            else
            {
                /*
                 * 花点说明,Path.Combine实际上不要求currentPath以";"结尾.这个可以通过试验,和看quickwatch的信息,
                 * Combine过的内容.
                 * currentPath的末尾很容易造成错误,比如currentPath是"C:",实际上C:\和C:是不同的东西.前者代表驱动器的根目录,
                 * 后者代表的是我的电脑,并且前者是目录,后者不是..
                 */
                return Path.Combine(currentPath, relativePath);
            }

        }

        /// <summary>
        /// 返回指定的文件名是否为合法的文件名
        /// 合法的文件名定义为不含有InvalidStrInFilename容器中的元素
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool ValidateFileName(string filename)
        {
            // Null and empty names fail before the scan. A name holding any entry of
            // InvalidStrInFilename, such as "a:b" or "x?.txt", also fails.
            if (filename == null || filename.Length == 0)
                return false;

            foreach (string str in InvalidStrInFilename)
            {
                if (filename.Contains(str))
                    return false;
            }
            return true;
        }



        /// <summary>
        /// 系统驱动,一般是C\D\E\F,诸如是这样的
        /// </summary>
        public static string SystemDrive
        {
            get
            {
                // The value is worked out only on the first read and kept in systemDrive; later
                // reads return it as is.
                if (systemDrive == null)
                {
                    systemDrive = Environment.GetEnvironmentVariable("SystemDrive");
                    if (systemDrive == null)
                    {
                        // When the SystemDrive environment variable is absent, the root of the
                        // desktop folder's path is used instead.
                        string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        systemDrive = new DirectoryInfo(desktopPath).Root.Name;
                    }
                    // The trailing backslash is trimmed so the value always has the form "C:",
                    // whether it came from the variable or from a root name such as "C:\".
                    if (systemDrive.EndsWith("\\"))
                        systemDrive = systemDrive.Substring(0, systemDrive.Length - 1);
                }
                return systemDrive;
            }
        }





        public static string[] UnusedDriveLetters
        {
            get
            {
                List<string> list = new List<string>();
                int len = _driveLetters.Length;
                DriveInfo[] drvs = DriveInfo.GetDrives();
                // Letters are visited from Z: down to A:, so the result is in descending order.
                // With only C: and D: in use, the array runs Z:, Y:, … E:, B:, A:.
                for (int i = len - 1; i >= 0; i--)
                {
                    string letter = _driveLetters[i];
                    bool find = false;
                    foreach (DriveInfo drv in drvs)
                    {
                        // A drive name such as "c:\" is upper-cased and its last character
                        // removed, giving "C:" to compare with the table entry.
                        string name = drv.Name.ToUpper().Substring(0, drv.Name.Length - 1);
                        if (name == letter)
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                        list.Add(letter);

                }
                return list.ToArray();
            }
        }



        /// <summary>
        /// 判断一个路径是否是盘符
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsDrive(string path)
        {
            // True for one letter, a colon and at most one backslash. "C:" and "c:\" match; "C:\a"
            // and "CD:" do not.
            if (Regex.IsMatch(path, @"^[A-Za-z]{1,1}:\\?$"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获得一个绝对路径下的盘符路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDriveLetter(this string path)
        {
            // Returns the first two characters, for example "C:" from "C:\a\b.txt". Returns null
            // when the path does not start with a drive letter.
            if (path.IsAbsolutePath())
            {
                return path.Substring(0, 2);
            }
            else return null;
        }

        /// <summary>
        /// 通过QueryDosDevice把绝对路径转换成DOS设备路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string QueryDosDevice(this string path)
        {
            // A non-absolute path gives null and a failed query gives an empty string.
            // RefillDevDosCache treats both as "no device for this letter".
            if (IsAbsolutePath(path))
            {
                int MAX_PATH = 2048;
                string driveLetter = GetDriveLetter(path);
                StringBuilder sb;
                bool done = false;
                // The query is made with the drive letter alone. A zero result with error 122
                // retries with a buffer 100 characters larger (2048, 2148, 2248, …). Any other
                // zero result returns an empty string, and a nonzero result ends the loop.
                do
                {
                    sb = new StringBuilder(MAX_PATH);
                    int result = Kernel.QueryDosDevice(driveLetter, sb, MAX_PATH);
                    switch (result)
                    {
                        case 0:
                            {
                                //ERROR_INSUFFICIENT_BUFFER:  The data area passed to a system call is too small.
                                if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 122)
                                {
                                    MAX_PATH += 100;
                                    // This break only leaves the switch. done stays false, so the
                                    // do-while repeats with the larger buffer.
                                    break;
                                }
                                //执行错误
                                return string.Empty;
                            }
                        default:
                            {
                                done = true;
                                break;
                            }

                    }
                } while (!done);

                // Whatever follows the two drive characters is appended to the device string, so
                // "C:\Windows" becomes the C: device string followed by "\Windows". A bare drive
                // gives the device string alone.
                if (!IsDrive(path))//加上剩余的目录
                    sb.Append(path.Substring(2));//把C:去掉

                return sb.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps each drive letter to the device string QueryDosDevice returned for it. Only letters
        /// whose query produced text are held, and RefillDevDosCache rebuilds the whole map.
        /// </summary>
        static Dictionary<char, string> _DevDos = new Dictionary<char, string>();
        /// <summary>
        /// The 26 letters that RefillDevDosCache queries, one per pass.
        /// </summary>
        static string devs = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 重新刷新DevDos的缓存区
        /// </summary>
        private static void RefillDevDosCache()
        {
            int devsLen = devs.Length;

            // The map is cleared before refilling, so letters that are no longer mapped drop out
            // and Add never meets a key left from an earlier fill.
            _DevDos.Clear();
            for (int i = 0; i < devsLen; i++)
            {
                string path = (devs[i] + ":").QueryDosDevice();
                if (!string.IsNullOrEmpty(path))
                    _DevDos.Add(devs[i], path);
            }
        }


        /// <summary>
        /// 根据一个DosDevice名称,返回device名称.没有找到,则返回null.
        /// 该方法必须保证windows注册表中该DosDevice是存在的.否则返回null.
        /// </summary>
        /// <param name="DosDevice"></param>
        /// <returns></returns>
        public static string QueryDeviceName(this string DosDevice)
        {
            // a device name matches only up to a separator, so Volume1 is not taken for Volume10
            IEnumerable<string> deviceName = _DevDos.Values.Where(i => (DosDevice + "\\").StartsWith(i + "\\", StringComparison.CurrentCultureIgnoreCase));

            // The map starts empty, so the first lookup always triggers a fill. A later miss may
            // mean drives have changed, so the map is rebuilt once and searched again; a second
            // miss returns null.
            if (deviceName.Count() == 0)
            {
                RefillDevDosCache();
                deviceName = _DevDos.Values.Where(i => (DosDevice + "\\").StartsWith(i + "\\", StringComparison.CurrentCultureIgnoreCase));
                if (deviceName.Count() == 0)
                    return null; // no device
            }

            // The drive letter is found by taking the first matching device string and looking up
            // the entry whose value equals it, ignoring case.
            var devs = _DevDos.Where(i => i.Value.Equals(deviceName.First(), StringComparison.CurrentCultureIgnoreCase));
            if (devs.Count() == 0)
            {
                return null;
            }

            var dev = devs.First();

            // The device prefix is replaced by the letter. If D: maps to device string V, then V +
            // "\a.txt" becomes "D:\a.txt". Replace acts on every occurrence of that string in
            // DosDevice.
            string path = DosDevice.Replace(dev.Value, dev.Key.ToString() + ":");
            return path;

        }




        /// <summary>
        /// ValidateFileName checks these with plain substring matches, so each entry is a single
        /// forbidden character.
        /// </summary>
        public static readonly string[] InvalidStrInFilename = new string[] { @"\", "/", ":", "*", @"?", "\"", "<", ">", "|" };//不可出现在文件名中的字符串

        /// <summary>
        /// Backing cache for SystemDrive; it stays null until the first read.
        /// </summary>
        private static string systemDrive = null;// 驱动器,一般为C:分区,也可为D:或其它,反正是系统驱动器

        /// <summary>
        /// 盘符列表
        /// </summary>
        private readonly static string[] _driveLetters = new string[]{
                "A:",    "B:",    "C:",    "D:",    "E:",    "F:",  "G:",   "H:",   
                "I:",    "J:",    "K:",    "L:",    "M:",    "N:",  "O:",   "P:",
              "Q:",    "R:",    "S:",    "T:",    "U:",    "V:",  "W:",   "X:",
                 "Y:",  "Z:"};

        public static string GetPathName(string path)
        {
            // This is the same drive test as IsDrive. A drive gets a trailing backslash ("C:"
            // becomes "C:\") so that it names the root. Any other path gives its last segment:
            // "C:\a\b.txt" gives "b.txt" and "C:\a\" gives "".
            if (Regex.IsMatch(path, @"^[A-Za-z]{1,1}:\\?$"))
            {
                if (!path.EndsWith("\\"))
                    return path + "\\";
                else
                    return path;
            }
            else
            {
                return Path.GetFileName(path);
            }

        }

        /// <summary>
        /// path2 不要以\为头
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string CombinePath(string path1, string path2)
        {
            // Forward slashes become backslashes in both parts before joining.
            path1 = path1.Replace('/', '\\');
            path2 = path2.Replace('/', '\\');
            // One leading backslash is dropped because Path.Combine returns a rooted path2
            // unchanged, which would discard path1. A lone "\" is kept.
            if (path2.StartsWith("\\") && path2.Length > 1)
                path2 = path2.Substring(1);
            // A bare "C:" gets a backslash first, so "C:" with "x" gives "C:\x" rather than the
            // drive-relative "C:x".
            if (path1.EndsWith(":"))
                return Path.Combine(path1 + @"\", path2);

            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// 远端目录各文件分隔符
        /// </summary>
        private static string RemotePathSeparator = "/";

        /// <summary>
        /// 将两个远端子目录或文件名 组合一个路径(使用RemotePathSeparator)
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string CombineRemotePath(string path1, string path2)
        {
            // A separator is added only when path1 lacks one. After joining, every backslash
            // becomes "/", including any in path1, so "/home" with "a\b" gives "/home/a/b".
            path1 = path1.EndsWith(RemotePathSeparator) ? path1 : path1 + RemotePathSeparator;
            path1 += path2;

            path1 = path1.Replace("\\", RemotePathSeparator);
            return path1;
        }

        /// <summary>
        /// 获得远端目录的父目录
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetRemoteDirectoryName(string path)
        {

            // Everything before the last "/" is the parent: "/a/b" gives "/a", and "/a" leaves "",
            // which becomes "/". The path must contain "/", because otherwise LastIndexOf returns
            // -1 and Substring throws.
            string name = path.Substring(0, path.LastIndexOf('/'));
            if (string.IsNullOrEmpty(name))
                name = "/";
            return name;
        }

        /// <summary>
        /// 判断一个文件是否符合匹配模式
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static bool IsPatternMatch(string fileName, string pattern)
        {
            // The pattern is escaped first so that only "*" keeps a meaning, becoming ".*", while
            // "?" and "." stay literal. For example, "a*.log" becomes "^a.*\.log$", which matches
            // "A1.LOG" because case is ignored.
            pattern = Regex.Escape(pattern);
            pattern = "^" + pattern.Replace(@"\*", @".*") + "$";
            if (Regex.IsMatch(fileName, pattern, RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }

        public static bool IsChildPathOf(this string path, string path2)
        {
            // A null on either side gives false, and an empty parent counts as containing every
            // path.
            if (path == null || path2 == null)
                return false;
            else if (path2 == string.Empty)
                return true;
            else
            {
                // A trailing backslash on the parent is removed so both "C:\a" and "C:\a\" work. A
                // match then needs the same string or the parent plus "\", so "C:\ab" is not under
                // "C:\a". Case must match.
                if (path2.EndsWith("\\"))
                    path2 = path2.Substring(0, path2.LastIndexOf("\\"));
                if (path == path2 || path.StartsWith(path2 + "\\"))
                    return true;
            }

            return false;
        }


        public static bool IsOnePath(string path1, string path2)
        {
            // Both paths get a trailing backslash before the case-insensitive compare, so "C:\A"
            // and "c:\a\" count as one path.
            path1 = path1.EndsWith("\\") ? path1 : path1 + "\\";
            path2 = path2.EndsWith("\\") ? path2 : path2 + "\\";
            return path1.Equals(path2, StringComparison.CurrentCultureIgnoreCase);
        }


        public static string[] SortFileName(string[] input)
        {
            // The groups capture the non-digit text, the digit run just before the extension, and
            // the extension; the extension is left out of the sort key.
            Regex regex = new Regex("(\\D*)(\\d*)(\\.\\w{1,})$");

            string[] result = new string[input.Length];

            for (int i = 0; i < result.Length; i++)
            {
                string fileName = Path.GetFileName(input[i]);


                Match match = regex.Match(fileName);

                // The number is left-padded with spaces to 64 characters, so numbers compare by
                // length first. "file2.txt" gives "file" + 63 spaces + "2", which sorts before
                // "file10.txt" = "file" + 62 spaces + "10". A name without an extension does not
                // match, and its key is 64 spaces.
                result[i] = match.Groups[1].Value + match.Groups[2].Value.PadLeft(64);

            }


            // Array.Sort orders the keys and moves the input items in the same steps, so the array
            // passed in is sorted in place and returned.
            Array.Sort(result, input);
            return input;
        }


        public static Array SortFileArray(Array input)
        {
            Regex regex = new Regex("(\\D*)(\\d*)(\\.\\w{1,})$");

            string[] result = new string[input.Length];

            for (int i = 0; i < result.Length; i++)
            {
                // This uses the same key scheme as SortFileName. Each element must be a string,
                // because it is cast before Path.GetFileName.
                string fileName = Path.GetFileName((string)input.GetValue(i));


                Match match = regex.Match(fileName);

                result[i] = match.Groups[1].Value + match.Groups[2].Value.PadLeft(64);

            }


            Array.Sort(result, input);
            return input;
        }

    }
}
