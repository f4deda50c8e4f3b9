using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
namespace NORVOBEX
{
    class Utility
    {

    }

    public struct  FileInfos
    {
        public static  int MAX_FILEPATH_LENGTH=1024;
        public static int MAX_FILENAME_LENGTH = 256; 
        public string fileName;
        public byte[] fileData;

    }
    public class FileTypes
    {
        private static int fileType_none = 0;
        private static int fileType_pdf = 1;
        private static int fileType_word = 2;
        private static int fileType_ppt = 3;
        private static int fileType_image = 4;
        private static int fileType_Excel = 5;
        public static int None
        {
            get { return FileTypes.fileType_none; }
        }


        public static int PDF
        {
            get { return FileTypes.fileType_pdf; }
        }

        public static int WORD
        {
            get { return FileTypes.fileType_word; }
        }
        public static int PPT
        {
            get { return FileTypes.fileType_ppt; }
        }
        public static int IMG
        {
            get { return FileTypes.fileType_image; }
        }

        public static int Excel
        {
            get { return FileTypes.fileType_Excel; }
        }

        private int cur_type;
        /// <summary>
        /// 当前的文件类型
        /// </summary>
        public int FileType
        {
            get { return cur_type; }
    }

       
            
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fileName">填入文件名，文档名，内部用fileExt字段做匹配</param>
       public FileTypes(string fileName)
       {
           cur_type= GetFileType(fileName);
       }
        public static int GetFileType(string fileName)
        {
            //文件类型判断
            if (IsPPT(fileName))
            {
                return FileTypes.PPT;
            }
            else if (IsPDF(fileName))
            {
                return FileTypes.PDF;
            }
            else if (IsWord(fileName))
                return FileTypes.WORD;
            else if (IsImage(fileName))
                return FileTypes.IMG;
            else if (IsExcel(fileName))
                return FileTypes.Excel;
            else
                return FileTypes.None;
        }

        public static bool IsPPT(string fileName)
        {

            if (fileName.EndsWith(".ppt", true, CultureInfo.CurrentCulture) || fileName.EndsWith(".pptx", true, CultureInfo.CurrentCulture))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsWord(string fileName)
        {
            if (fileName.EndsWith(".doc", true, CultureInfo.CurrentCulture) || fileName.EndsWith(".docx", true, CultureInfo.CurrentCulture))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsPDF(string fileName)
        {
            if (fileName.EndsWith(".pdf", true, CultureInfo.CurrentCulture))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsImage(string fileName)
        {
            if (fileName.EndsWith(".jpg", true, CultureInfo.CurrentCulture) ||
                fileName.EndsWith(".gif", true, CultureInfo.CurrentCulture) ||
                fileName.EndsWith(".png", true, CultureInfo.CurrentCulture) ||
                fileName.EndsWith(".tif", true, CultureInfo.CurrentCulture) ||
                fileName.EndsWith(".bmp", true, CultureInfo.CurrentCulture)
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsExcel(string fileName)
        {
            if (fileName.EndsWith(".xls", true, CultureInfo.CurrentCulture) || fileName.EndsWith(".xlsx", true, CultureInfo.CurrentCulture))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
    /// <summary>
    /// 文件对象处理类
    /// </summary>
    public class FileUtility
    {

        /// <summary>
        /// 文件名称排序方法
        /// </summary>
        /// <param name="input">要排序的文件名数组</param>
        /// <returns>排序后文件名数组</returns>
        public static string[] SortFileName(string[] input)
        {
            Regex rx1 = new Regex(@"(\D*)(\d*)");
            string[] sortKeys = new string[input.Length];
            for (int i = 0; i < sortKeys.Length; i++)
            {
                Match m1 = rx1.Match(Path.GetFileNameWithoutExtension(input[i]));
                sortKeys[i] = m1.Groups[1].Value + m1.Groups[2].Value.PadLeft(64);
            }
            Array.Sort(sortKeys, input);
            return input;
        }
        public static Array SortFileArray(Array input)
        {
            Regex rx1 = new Regex(@"(\D*)(\d*)");
            string[] sortKeys = new string[input.Length];
            for (int i = 0; i < sortKeys.Length; i++)
            {
                Match m1 = rx1.Match(Path.GetFileNameWithoutExtension((string)input.GetValue(i)));
                sortKeys[i] = m1.Groups[1].Value + m1.Groups[2].Value.PadLeft(64);
            }
            Array.Sort(sortKeys, input);
            return input;
        }
    }

    /// <summary>
    /// 目录操作类.
    /// </summary>
    public class DirUtility
    {
        public DirUtility()
        {
        }
        /// <summary>
        /// 程序目录
        /// </summary>
        public static string APP_PATH = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// 临时缓存文件目录
        /// </summary>
        public static string TMP_FILE_CACHE_DIR = AppDomain.CurrentDomain.BaseDirectory + @"temp\";

    }
}
