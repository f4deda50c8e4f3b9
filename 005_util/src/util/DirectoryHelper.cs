/*
 * Static helpers that set or clear folder attributes, copy a directory tree and add up the bytes
 * under a directory. The copy and size routines walk the tree the same way: handle the files of
 * one folder, then recurse into each subfolder, so recursion depth equals folder depth.
 * CopyDirectory puts the source's contents straight into the destination. The CopyTo extension and
 * the private MoveDir first create a child named after the source under the target and copy into
 * that. No method catches exceptions, so an IO failure stops the walk partway and leaves a partial
 * copy.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Collections.Generic;

namespace util
{
    /// <summary>
    /// 文件夹/目录
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// 隐藏文件夹
        /// </summary>
        public static void HideFolder(string folderPath)
        {
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            // Both Hidden and System are ORed in, so any other attributes the folder already has
            // are kept.
            dir.Attributes |= FileAttributes.Hidden | FileAttributes.System;
        }

        /// <summary>
        /// 显示文件夹
        /// </summary>
        public static void UnHideFolder(string folderPath)
        {
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            // Clears only Hidden; a System flag, including one set by HideFolder, is left as it
            // is.
            dir.Attributes &= ~FileAttributes.Hidden;
        }

        /// <summary>
        /// 文件夹拷贝
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination)
        {
            // Each recursive call reaches this check, which is how every destination subfolder
            // gets created before files are copied into it.
            if (!destination.Exists)
            {  destination.Create();}
            
            //复制所有文件
            FileInfo[] files = source.GetFiles();
            // CopyTo is called without overwrite, so a file of the same name already in the
            // destination raises an IOException.
            foreach (FileInfo info in files)
            { info.CopyTo(System.IO.Path.Combine(destination.FullName,info.Name));}

            //复制所有文件夹
            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                string destSubDir = System.IO.Path.Combine(destination.FullName, dir.Name);
                // The destination subfolder keeps the source subfolder's name, so the tree shape
                // is reproduced level by level.
                CopyDirectory(dir, new DirectoryInfo(destSubDir));
            }
        }

        /// <summary>
        ///  拷贝
        /// </summary>
        public static void CopyTo(this DirectoryInfo dir, string toPath)
        {
            // Unlike CopyDirectory, the copy lands in a new child of toPath named after dir rather
            // than in toPath itself.
            DirectoryInfo toDir = new DirectoryInfo(toPath);
            toDir.CreateSubdirectory(dir.Name);
            
            // For example, dir C:\a\data and toPath D:\bak give sub D:\bak\data, the folder
            // created just above.
            string sub = System.IO.Path.Combine(toPath, dir.Name);

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo info in files)
            {
                string str = System.IO.Path.Combine(sub, info.Name);
                info.CopyTo(str);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo d in dirs)
            {
                // Passing sub as the new target makes each child folder land at sub\childName, one
                // level deeper on every call.
                CopyTo(d, sub);
            }
        }

        /// <summary>
        /// 获取文件夹大小
        /// </summary>
        public static long GetDirSize(string dir)
        {
             // The byte count is a long so that large trees do not overflow; an empty tree returns
             // 0.
             long result = 0;
            //生成一个指定目录的DirectoryInfo类的实例
            DirectoryInfo di = new DirectoryInfo(dir);
            //得到目录下所有文件
            FileInfo[] fis = di.GetFiles();
            //把所有文件的长度加到一起得到文件夹的长度
            foreach (FileInfo a in fis) { result += a.Length; }
            //得到这个文件夹下的所有子文件夹
            DirectoryInfo[] dis = di.GetDirectories();
            foreach (DirectoryInfo d in dis)
            {
                //递归调用这个方法把每个子文件夹台长度加到父文件夹台长度里
                result += GetDirSize(d.FullName);
            }
            // The total counts files at every depth but nothing for the folder entries themselves.
            return result;
        }

        /// <summary>
        /// 复制文件夹到目标目录下
        /// </summary>
        /// <param name="strSource">被移动的目录路</param>
        /// <param name="strDest">移动目标目录路径</param>
        /// <returns>返回0</returns>
        private static int MoveDir(string strSource, string strDest)
        {
            // ret is never changed, so the method always returns 0.
            int ret = 0;
            DirectoryInfo d1 = new DirectoryInfo(strSource);
            DirectoryInfo d2 = new DirectoryInfo(strDest);
            // Creates strDest\name before any recursion or file copy writes into it.
            d2.CreateSubdirectory(d1.Name);
            DirectoryInfo[] d3 = d1.GetDirectories();
            FileInfo[] f1 = d1.GetFiles();
            string strNewDest = string.Empty;
            foreach (DirectoryInfo d4 in d3)
            {
                // Trailing backslashes are trimmed first, so both D:\bak\ and D:\bak give
                // D:\bak\data as the child target.
                strNewDest = strDest.TrimEnd('\\') + "\\" + d1.Name;
                MoveDir(d4.FullName, strNewDest);
            }
            // Files are copied and the source tree is left in place.
            foreach (FileInfo f2 in f1)
            { f2.CopyTo((strDest + "\\" + d1.Name + "\\" + f2.Name));}
            
            return ret;
        }
    }
}
