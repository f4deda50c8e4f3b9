/*
 * Reads drive information from WMI (Win32_LogicalDisk, Win32_LogicalDiskToPartition,
 * Win32_DiskDrive), from the Mpr connection call, from DriveInfo and from the current user's
 * registry. The drive-list properties filter Win32_LogicalDisk by DriveType: 3 for local disks, 4
 * for network drives, 2 for removable ones. The USB properties then map each drive letter to a
 * physical disk number through GetDiskAndPartitionNumber and keep a drive only when that disk's
 * InterfaceType is "USB". The network info properties pass each letter from the network lists to
 * WNetGetConnection to get its remote path. Every property runs a fresh query on each read, and no
 * result is cached.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
// 添加
using System.Management;  // 获取硬盘序列号|容量
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace util
{
    /// <summary>
    /// 磁盘信息
    /// </summary>
    public class DiskHelper
    {
        /// <summary>
        /// 获取diskname里的名称
        /// </summary>
        public static string GetDiskID(string diskName){
            // For "Data (E:)" the last ")" is found, then the last "(" at index 5, and
            // Substring(6, 2) gives "E:". A name with no ")" comes back unchanged. With ")" but no
            // "(", pos becomes -1 and the first two characters are returned.
            int pos = diskName.LastIndexOf(")");
            if (pos == -1){return diskName;}
            pos = diskName.LastIndexOf("(");
            return diskName.Substring(pos + 1, 2);
        }

        /// <summary>
        /// 获取本地可用的磁盘
        /// </summary>
        public static string[] AvaliableLogicalDrivesOfLocalHDD
        {
            get
            {
                List<string> result = new List<string>();
                // The Size != null test leaves out local drives that report no size; results are
                // letters such as "C:".
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk where Size != null and DriveType=3");
                foreach (ManagementObject mo in searcher.Get())
                {
                    string diskID = mo["DeviceID"].ToString();
                    result.Add(diskID);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// 获取可用的网络磁盘
        /// </summary>
        public static string[] AvaliableNetworkDrive
        {
            get
            {
                List<string> result = new List<string>();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk where Size != null and DriveType=4");
                foreach (ManagementObject mo in searcher.Get())
                {
                    string diskID = mo["DeviceID"].ToString();
                    result.Add(diskID);
                }
                return result.ToArray();
            }
        }

        public static string[] NetworkDrive
        {
            get
            {
                List<string> result = new List<string>();
                // Same as AvaliableNetworkDrive but without the Size test, so network drives that
                // report no size are listed too.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk where DriveType=4");
                foreach (ManagementObject mo in searcher.Get())
                {
                    string diskID = mo["DeviceID"].ToString();
                    result.Add(diskID);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// 获取可用网络磁的Info
        /// </summary>
        public static Dictionary<string, string> AvaliableNetworkDriveInfos
        {
            get
            {
                Dictionary<string, string> infos = new Dictionary<string, string>();
                // capacity is one variable passed by ref to every call in the loop, so a length
                // the call writes back carries into the next drive.
                int capacity = 2048;
                foreach (string drive in AvaliableNetworkDrive)
                {
                    StringBuilder sb = new StringBuilder(2049);
                    // The return code is ignored, so a failed lookup stores whatever the builder
                    // holds, which is empty if the call did not write to it.
                    Win32.Mpr.WNetGetConnection(drive, sb, ref capacity);
                    infos.Add(drive, sb.ToString());
                }
                return infos;
            }
        }

        /// <summary>
        /// 获取网络磁的Info
        /// </summary>
        public static Dictionary<string, string> NetworkDriveInfos
        {
            get
            {
                Dictionary<string, string> infos = new Dictionary<string, string>();
                int capacity = 2048;
                foreach (string drive in NetworkDrive)
                {
                    StringBuilder sb = new StringBuilder(2049);
                    Win32.Mpr.WNetGetConnection(drive, sb, ref capacity);
                    infos.Add(drive, sb.ToString());
                }
                return infos;
            }
        }

        /// <summary>
        /// 获取可用的USB磁盘
        /// </summary>
        public static string[] AvaliableUSBDisk
        {
            get
            {
                List<string> result = new List<string>();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk where Size != null and DriveType=2 and (MediaType=null or MediaType=11)");
                foreach (ManagementObject mo in searcher.Get())
                {
                    string diskID = mo["DeviceID"].ToString();
                    string diskNumber = string.Empty;
                    string partitionNumber = string.Empty;
                    // The disk number stays empty when the letter has no partition mapping. Only
                    // an InterfaceType of exactly "USB" keeps the drive.
                    DiskHelper.GetDiskAndPartitionNumber(diskID, ref diskNumber, ref partitionNumber);
                    string type = GetInterfaceTypeOfDisk(diskNumber);
                    if (type == "USB")
                    {
                        result.Add(diskID);
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// 获取可用的USB磁盘
        /// </summary>
        public static Dictionary<string, string> AvaliableUSBDiskIDAndName
        {
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select DeviceID,VolumeName from Win32_LogicalDisk where Size != null and DriveType=2 and (MediaType=null or MediaType=11)");
                // The using block disposes the WMI result collection once the loop ends.
                using (ManagementObjectCollection results = searcher.Get())
                {
                    foreach (ManagementObject mo in results)
                    {
                        string name = mo["VolumeName"].ToString();
                        // A blank volume label is replaced by a fixed default name.
                        name = string.IsNullOrEmpty(name) ? "可移动磁盘" : name;
                        string diskID = mo["DeviceID"].ToString();
                        string diskNumber = string.Empty;
                        string partitionNumber = string.Empty;
                        DiskHelper.GetDiskAndPartitionNumber(diskID, ref diskNumber, ref partitionNumber);
                        string type = GetInterfaceTypeOfDisk(diskNumber);
                        if (type == "USB")
                        {
                            // The indexer is used rather than Add, so a repeated DeviceID
                            // overwrites its entry instead of throwing.
                            result[diskID] = name;
                        }
                    }
                }
                return result;
            }
        }

        public static bool IsNetworkDriveExists(string devID)
        {
            string str = "select DeviceID from Win32_LogicalDisk where Size != null and DriveType=4 and DeviceID='{0}'";
            // The ID is uppercased, backslashes are doubled and single quotes are escaped, so it
            // can sit inside the quoted WQL string; "z:" becomes "Z:".
            str = string.Format(str, devID.ToUpper().Replace("\\", "\\\\").Replace("'", "\\'"));
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(str);
            if (searcher.Get().Count > 0) { return true; }
            return false;
        }

        /// <summary>
        /// 修改网络磁盘标签
        /// </summary>
        public static void ModifyLabelOfNetworkDrive(string path, string label)
        {
            // The key name is the path with each backslash turned into '#', so \\server\share
            // becomes ##server#share.
            string oldPath = path.Replace("\\", "#");
            string regSubKeyStr = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MountPoints2";
            // Opened writable, so that the child key below can be created under it.
            RegistryKey regSubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regSubKeyStr, true);
            RegistryKey val = regSubKey.OpenSubKey(oldPath, true);
            if (val == null)
            {
                // The key is created only when opening it finds nothing.
                val = regSubKey.CreateSubKey(oldPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            if (val != null)
            {
                object oldLabel = val.GetValue("_LabelFromReg");
                // The value is written only when it differs, compared ignoring case in the current
                // culture, so a change of case alone is not stored.
                if (oldLabel == null || !oldLabel.ToString().Equals(label, StringComparison.CurrentCultureIgnoreCase))
                {
                    val.SetValue("_LabelFromReg", label);
                }
                val.Close();
            }
            regSubKey.Close();
        }

        /// <summary>
        /// 获取指定目录磁盘的可用空间
        /// </summary>
        public static long GetAvaliableFreeSpaceOfDrive(string drive)
        {
            // Any path on the drive works, because only its root is used; D:\data\x resolves to
            // D:\.
            DirectoryInfo dirInfo = new DirectoryInfo(drive);
            string root = dirInfo.Root.Name;
            DriveInfo driveInfo = new DriveInfo(root);
            return driveInfo.AvailableFreeSpace;
        }

        /// <summary>
        /// 获取可用的逻辑盘,按从大到小排序
        /// </summary>
        public static string GetLargestLogicalDrive()
        {
            // Candidates are only local fixed disks that report a size.
            string[] drives = DiskHelper.AvaliableLogicalDrivesOfLocalHDD;

            long[] sizes = new long[drives.Length];
            for (int i = 0; i < drives.Length; i++)
            {
                DriveInfo info = new DriveInfo(drives[i]);
                // Drives are ranked by TotalFreeSpace, not by total size.
                sizes[i] = info.TotalFreeSpace;
            }
            // sizes is the key array, so drives is reordered in step with it, smallest free space
            // first.
            Array.Sort(sizes, drives);  // 从小到大
            string result = string.Empty;
            // The loop walks from the most free space down and stops at the first drive that is
            // not PathHelper.SystemDrive. With C: (system) 50 GB, E: 100 GB and D: 200 GB free,
            // the order is [C, E, D] and D: is returned. If the system drive is the only
            // candidate, it is returned; with no drives the result is empty.
            for (int i = drives.Length - 1; i >= 0; i--)
            {
                result = drives[i];
                if (result != PathHelper.SystemDrive)
                { break; }
            }
            return result;
        }

        /// <summary>
        /// 将驱动器的盘符显示逻辑隐藏起来
        /// </summary>
        public static void HideDrive(string driveID)
        {
            RegistryKey hkcu = Registry.CurrentUser;
            RegistryKey regSubKey = hkcu.OpenSubKey("Software\\MicroSoft\\Windows\\CurrentVersion\\Policies\\Explorer", true);
            // A missing NoDrives value counts as 0, meaning no drive is hidden.
            int oldValue = (int)regSubKey.GetValue("NoDrives", 0); //原先隐藏的值，默认为0
            int valueForDrive = GetValueForDrive(driveID);//需要隐藏的某驱动器对应的值

            // ORing sets only this drive's bit and keeps the bits already set for other drives.
            regSubKey.SetValue("NoDrives", (oldValue | valueForDrive));
            regSubKey.Close();
            hkcu.Close();
        }

        /// <summary>
        /// 将驱动器的盘符还原回去
        /// </summary>
        public static void UnHideDrive(string driveID)
        {
            RegistryKey hkcu = Registry.CurrentUser;
            RegistryKey regSubKey = hkcu.OpenSubKey("Software\\MicroSoft\\Windows\\CurrentVersion\\Policies\\Explorer", true);
            int oldValue = (int)regSubKey.GetValue("NoDrives", 0);//原先隐藏的值，默认为0
            int valueForDrive = GetValueForDrive(driveID);//需要隐藏的某驱动器对应的值

            // ANDing with the complement clears only this drive's bit.
            regSubKey.SetValue("NoDrives", (oldValue & ~valueForDrive));
            regSubKey.Close();
            hkcu.Close();
        }

        /// <summary>    
        /// 获取指定驱动器的在注册表中对应的值
        /// </summary>    
        /// <param name="driveID">磁盘驱动器ID</param>
        private static int GetValueForDrive(string driveID)
        {
            // Only the first character matters, so "d", "d:" and "D:\" all give the same value.
            driveID = driveID.ToUpper();
            char[] i = driveID.ToCharArray();
            int DIndex = i[0];
            // 'A' is 65, so A maps to bit 0 (value 1), C to 4, D to 8 and Z to 2^25. Math.Pow is
            // exact for these powers, so the int cast loses nothing.
            return (int)Math.Pow(2, DIndex - 65);
        }

        /// <summary>
        /// Letters carry a colon so they can be prefix-matched against DriveInfo names such as
        /// "C:\".
        /// </summary>
        private static readonly string[] driveLetters = new string[] {
            "A:", "B:", "C:", "D:", "E:", "F:", "G:",
            "H:", "I:", "J:", "K:", "L:", "M:", "N:",
            "O:", "P:", "Q:", "R:", "S:", "T:", "U:",
            "V:", "W:", "X:", "Y:", "Z:" };

        /// <summary>
        /// 获取没有使用的磁盘
        /// </summary>
        public static string[] GetUnusedDrive()
        {
            List<string> result = new List<string>();

            // GetDrives runs once; only the Select projection is enumerated again for each letter.
            IEnumerable<string> drives = DriveInfo.GetDrives().Select(i => i.Name);
            int len = driveLetters.Length;

            // The loop runs from Z down to A, so the result lists free letters highest first.
            for (int i = (len - 1); i >= 0; i--)
            {
                string drive = driveLetters[i];
                bool used = false;
                foreach (string str in drives)
                {
                    if(str.StartsWith(drive))
                    {
                        used = true;
                        break;
                    }
                }
                if (!used)
                {  result.Add(drive); }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 获取驱动器序列号
        /// </summary>
        public static string GetSerialnumberOfDriver(string driveLetter)
        {
            // A bare letter such as "E" becomes "E:", the form used by the Dependent DeviceID it
            // is compared with.
            driveLetter = driveLetter.EndsWith(":") ? driveLetter : driveLetter + ":";
            string diskNumber = string.Empty;
            string partitionNumber = string.Empty;
            DiskHelper.GetDiskAndPartitionNumber(driveLetter, ref diskNumber, ref partitionNumber);
            // A serial comes back only if the disk is USB; any other disk, or an unmapped letter,
            // gives an empty string.
            return GetSerialNumberOfUdisk(diskNumber);
        }

        /// <summary>
        /// 查询磁盘和分区
        /// </summary>
        private static bool GetDiskAndPartitionNumber(string driveLetter, ref string diskNumber, ref string partitionNumber)
        {
            string[] s ;
            // Every logical-disk-to-partition link is read until one matches, and the match is
            // exact and case-sensitive.
            string query = "SELECT * FROM Win32_LogicalDiskToPartition";
            ManagementObjectSearcher mos = new ManagementObjectSearcher(query);
            foreach (ManagementObject mo in mos.Get())
            {
                s = null;
                // Dependent is a WMI object path, and the value between its first two quotes is
                // the logical disk's DeviceID, such as E:.
                string deviceID = getValueInQuotes(mo["Dependent"].ToString());
                if (deviceID == driveLetter)
                {
                    // The quoted Antecedent value has the form "Disk #1, Partition #0", and the
                    // comma splits it into the disk and partition parts.
                    s = getValueInQuotes(mo["Antecedent"].ToString()).Split(new char[] { ',' });
                    // Removing 6 characters drops "Disk #", leaving "1".
                    diskNumber = s[0].Remove(0, 6).Trim();
                    // After trimming, Substring(11) drops "Partition #", leaving "0".
                    partitionNumber = s[1].Trim().Substring(11);
                    return true;
                }
            }
            // On false both ref outputs keep the values they came in with; callers here ignore the
            // return.
            return false;
        }

        /// <summary>
        /// 获取U盘序列号
        /// </summary>
        private static string GetSerialNumberOfUdisk(string diskNumber)
        {
            // The verbatim string keeps the doubled backslashes that WQL needs, so Name is
            // compared with \\.\PHYSICALDRIVEn.
            string strNum = @"SELECT PNPDeviceID FROM Win32_DiskDrive where Name='\\\\.\\PHYSICALDRIVE{0}' and InterfaceType='USB'";
            strNum = string.Format(strNum, diskNumber);
            ManagementObjectSearcher mos = new ManagementObjectSearcher(strNum);
            foreach (ManagementObject mo in mos.Get())
            {
                string sn = mo["PNPDeviceID"].ToString();
                // The serial is taken as the last backslash-separated segment cut at its first
                // '&'; "USBSTOR\DISK&VEN_X\ABC123&0" gives "ABC123".
                string l1 = sn.Split(new char[] { '\\' }).Last();
                string serNum = l1.Split(new char[] { '&' })[0];
                return serNum;
            }
            return string.Empty;
        }
        
        /// <summary>
        /// 获取硬盘驱动器接口类型
        /// </summary>
        private static string GetInterfaceTypeOfDisk(string diskNumber)
        {
            string strNum = @"SELECT InterfaceType FROM Win32_DiskDrive where Name='\\\\.\\PHYSICALDRIVE{0}'";
            strNum = string.Format(strNum, diskNumber);
            ManagementObjectSearcher mos = new ManagementObjectSearcher(strNum);
            // Only the first matching disk is read; with no match the result is empty.
            foreach (ManagementObject mo in mos.Get())
            {
                return mo["InterfaceType"].ToString();
            }
            return string.Empty;
        }

        private static string getValueInQuotes(string inValue)
        {
            // Returns the text between the first two double quotes; for x.DeviceID="E:" that is
            // E:.
            int Indx1 = inValue.IndexOf("\"");
            int Indx2 = inValue.IndexOf("\"", Indx1 + 1);
            return inValue.Substring(Indx1 + 1, Indx2 - Indx1 - 1);
        }
    }
}
