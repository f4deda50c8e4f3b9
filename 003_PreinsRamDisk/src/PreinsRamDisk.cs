/*
 * Needs at least 200 MB free and an unused drive letter, then rewrites the DriveLetter entry of
 * RRAMDISK.INF in the working directory with the first free letter; each failed check returns its
 * own exit code before any file changes.
 */
using System;
using System.Linq;
using System.IO;
using util;
namespace PreinsRamDisk
{
    /// <summary>
    /// Returned from Main as the process exit code.
    /// </summary>
    enum EXIT_CODE
    {
        SUCCESS = 0,
        MEM_OVERFLOW = 1,
        NONE_DIRVE_UNUSED = 2,
        INF_FILE_NOT_FOUND = 3,
    }
    class Program
    {
        const UInt64 MEMORY_MIN_MB = 200;
        static int Main(string[] args)
        {
            UInt64 free_byte = HardWareHelper.GetFreeMemoryOfBytes();
            // Integer division truncates, so 209,715,199 bytes gives 199 MB and fails the check.
            UInt64 free_mb = free_byte / 1024 / 1024;
            Console.WriteLine(free_mb + "/" + MEMORY_MIN_MB);
            if (free_mb < MEMORY_MIN_MB)
            {
                return (int)EXIT_CODE.MEM_OVERFLOW;
            }
            string[] drive_name = DiskHelper.GetUnusedDrive();
            if (drive_name.Length == 0)
            {
                return (int)EXIT_CODE.NONE_DIRVE_UNUSED;
            }
            string driveLetter = drive_name[0];
            string src_path = "RRAMDISK.INF";
            string tmp = "temp.dat";

            if(!File.Exists(src_path))
            {
                return (int)EXIT_CODE.INF_FILE_NOT_FOUND;
            }
            //INFファイルを開く
            using (System.IO.StreamReader sr = new System.IO.StreamReader(src_path))
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tmp))
            {
                String s = null;
                while ((s = sr.ReadLine()) != null)
                {
                    // Any line containing DriveLetter is rewritten whole with the new letter; all
                    // other lines are copied unchanged.
                    if (s.Contains("DriveLetter"))
                    {
                        Console.WriteLine("Letter:" + driveLetter);
                        s = "HKR, \"Parameters\", \"DriveLetter\",       %REG_SZ%,    \"{0}\"";
                        s = string.Format(s, driveLetter);
                    }
                    sw.WriteLine(s);
                }

            }

            // Runs after both streams close, so temp.dat is complete before it replaces the INF.
            File.Delete(src_path);
            File.Move(tmp, src_path);

            return (int)EXIT_CODE.SUCCESS;
        }
    }
}
