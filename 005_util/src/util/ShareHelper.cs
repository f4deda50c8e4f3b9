/*
 * Manages local network shares through Netapi32, and the guest-sharing setting through the
 * registry. Share grants a user full control on a directory, then publishes it as a disk share
 * whose security descriptor lists only that user. EnumNetShares lists current shares except IPC$,
 * and CancelShare removes a share by name. The three forceguest methods write or read one DWORD
 * under the LSA key, and the two writers confirm their write by reading the value back.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace util
{
    public static class ShareHelper
    {
        #region 共享

        #region 设置共享
        /// <summary>
        /// 新建共享文件夹的错误信息  
        /// </summary>  
        private enum NetError : uint
        {
            NERR_Success = 0,
            NERR_BASE = 2100,
            NERR_UnknownDevDir = (NERR_BASE + 16),
            /// <summary>
            /// Returned when the share name already exists; Share treats it as success.
            /// </summary>
            NERR_DuplicateShare = (NERR_BASE + 18),
            NERR_BufTooSmall = (NERR_BASE + 23)
        };

        /// <summary>  
        /// 添加新shared资源  
        /// </summary>  
        /// <param name="strServer">分享资源主机名</param>  
        /// <param name="dwLevel">502表示修改共享文件夹的访问权限</param>  
        /// <param name="buf">共享属性信息(包含安全属性)</param>  
        /// <param name="parm_err">错误代码 </param>  
        /// <returns>0:正常;非0:有误</returns>  
        [DllImport("Netapi32.dll")]
        private static extern uint NetShareAdd(
                [MarshalAs(UnmanagedType.LPWStr)]
                string strServer,
                int dwLevel,
                ref SHARE_INFO_502 buf,
                out uint parm_err);
        #endregion
        #region 删除共享
        /// <summary>
        /// 删除共享
        /// </summary>
        /// <param name="strServer"></param>
        /// <param name="strNetName"></param>
        /// <param name="reserved"></param>
        /// <returns></returns>
        [DllImport("netapi32.dll", SetLastError = true)]
        private static extern uint NetShareDel([MarshalAs(UnmanagedType.LPWStr)] string strServer,
       [MarshalAs(UnmanagedType.LPWStr)] string strNetName, int reserved);

        #endregion

        #region 获取共享

        /// <summary>
        /// Asks NetShareEnum to allocate one buffer large enough for every entry, so EnumNetShares
        /// makes a single call.
        /// </summary>
        private const uint MAX_PREFERRED_LENGTH = 0xFFFFFFFF;
        private const int NERR_Success = 0;

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(
             [MarshalAs(UnmanagedType.LPWStr)] string ServerName,
             int level,
             ref IntPtr bufPtr,
             uint prefmaxlen,
             ref int entriesread,
             ref int totalentries,
             ref int resume_handle);

        /// <summary>
        /// Releases the buffer that NetShareEnum allocated.
        /// </summary>
        [DllImport("netapi32.dll", SetLastError = true)]
        static extern NET_API_STATUS NetApiBufferFree(IntPtr bufPtr);
        #endregion

        #endregion 共享

        #region set&getShare

        /// <summary>  
        /// 共享文件夹  
        /// </summary>  
        /// <param name="Directory">共享的文件夹，需实例化DirectoryInfo</param>  
        /// <param name="ShareName">共享名</param>  
        /// <param name="UserName">赋予访问的用户名</param>  
        /// <returns>成功返回true 失败返回false</returns>  
        public static bool Share(this DirectoryInfo Directory, string ShareName, string UserName)
        {
            bool shared = false;

            //为共享文件夹添加访问用户及权限  
            DirectorySecurity dSecurity = Directory.GetAccessControl(AccessControlSections.Access);

            // SetAccessRule drops any existing allow rules for this user before adding
            // FullControl, so the file system ACL and the share descriptor built below grant the
            // user the same right.
            dSecurity.SetAccessRule(new FileSystemAccessRule(UserName, FileSystemRights.FullControl, AccessControlType.Allow));
            Directory.SetAccessControl(dSecurity);

            //定义共享文件夹的属性，用于NetShareAdd方法传参  
            SHARE_INFO_502 shareInfo = new SHARE_INFO_502();
            shareInfo.shi502_netname = ShareName;
            // Level-502 info describing a disk share at the directory's full path; access to the
            // share itself is decided by the descriptor attached below.
            shareInfo.shi502_type = SHARE_TYPE.STYPE_DISKTREE;
            shareInfo.shi502_remark = null;
            shareInfo.shi502_permissions = 127;
            shareInfo.shi502_max_uses = -1;
            shareInfo.shi502_current_uses = 0;
            shareInfo.shi502_path = Directory.FullName;
            shareInfo.shi502_reserved = 0;
            //定义新共享文件夹的安全属性，用于写到shareInfo.shi502_security_descriptor中，必须始终存在  
            DirectorySecurity dSecuritys = new DirectorySecurity();
            // A fresh descriptor whose only rule allows this user, used solely for the share, not
            // for the folder.
            dSecuritys.SetAccessRule(new FileSystemAccessRule(UserName, FileSystemRights.FullControl, AccessControlType.Allow));
            byte[] security_descriptors = dSecuritys.GetSecurityDescriptorBinaryForm();

            //固定内存并取得安全描述符的指针  
            GCHandle pinnedData = GCHandle.Alloc(security_descriptors, GCHandleType.Pinned);
            // The byte array is pinned so the garbage collector cannot move it while native code
            // reads the pointer; it stays pinned until NetShareAdd has returned.
            IntPtr pinnedAddress = pinnedData.AddrOfPinnedObject();
            shareInfo.shi502_security_descriptor = pinnedAddress;

            //定义输出参数parm_err就当低级别错误查询
            uint parm_err;
            //调用NetShareAdd方法共享文件夹  
            uint retVal = NetShareAdd(null, 502, ref shareInfo,
            out parm_err);

            // A duplicate name also counts as shared, even if that name already points at another
            // path; parm_err is not inspected.
            if ((uint)NetError.NERR_Success == retVal
              || (uint)NetError.NERR_DuplicateShare == retVal)
            {
                shared = true;
            }

            //释放存储  
            pinnedData.Free();
            return shared;
        }

        public static void GetSharedFolders()
        {
        }

        /// <summary>
        /// 获取本机共享对象
        /// </summary>
        public static SHARE_INFO_2[] EnumNetShares()
        {
            int entriesread = 0;
            int totalentries = 0;
            int resume_handle = 0;
            // Entries sit back to back in the native buffer, so this size is the step from one
            // entry to the next.
            int nStructSize = Marshal.SizeOf(typeof(SHARE_INFO_2));
            //存放共享对象(共享文件夹和打印机)信息块的地址  
            IntPtr bufPtr = IntPtr.Zero;
            List<SHARE_INFO_2> shrInfo = new List<SHARE_INFO_2>();

            //得到共享对象(共享文件夹和打印机)信息并赋给bufferPtr  
            int ret = NetShareEnum(null, 2, ref bufPtr,
            MAX_PREFERRED_LENGTH, ref entriesread, ref totalentries,
            ref resume_handle);

            // On any non-zero status nothing is read and an empty array is returned; resume_handle
            // is never used for a second call.
            if (ret == NERR_Success)
            {
                IntPtr currentPtr = bufPtr;
                for (int i = 0; i < entriesread; i++)
                {
                    //遍历每块内存获取共享资源信息  
                    SHARE_INFO_2 shi2 = (SHARE_INFO_2)Marshal.PtrToStructure(currentPtr,
                    typeof(SHARE_INFO_2));
                    // IPC$ is skipped by a case-insensitive match; every other entry is kept.
                    if (!shi2.shi2_netname.Equals("IPC$", StringComparison.CurrentCultureIgnoreCase))
                    {
                        shrInfo.Add(shi2);
                    }
                    //移动到下个地址指针  
                    currentPtr = new IntPtr(currentPtr.ToInt64() + nStructSize);
                }
                //释放内存  
                NetApiBufferFree(bufPtr);
            }
            return shrInfo.ToArray();
        }

        /// <summary>
        /// 取消共享
        /// </summary>
        /// <param name="ShareName"></param>
        /// <returns></returns>
        public static bool CancelShare(string ShareName)
        {
            // A null server name targets the local machine; any non-zero status returns false.
            return NetShareDel(null, ShareName, 0) == NERR_Success;
        }

        #endregion


        /// <summary>
        /// 取消guest共享
        /// </summary>
        public static bool CancelSimpleFileShare()
        {
            // Opened writable, so the write needs rights under HKLM; a missing key returns false
            // before anything is written.
            RegistryKey lsaKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Lsa", true);
            if (lsaKey == null)
            {
                return false;
            }
            // Writes 0, flushes, then reads the value back. The result is true only if the stored
            // value parses as 0; a missing or non-numeric value lands in the catch and returns
            // false.
            lsaKey.SetValue("forceguest", 0, RegistryValueKind.DWord);
            lsaKey.Flush();
            object value = lsaKey.GetValue("forceguest");
            try
            {
                if (int.Parse(value.ToString()) == 0)
                {
                    lsaKey.Close();
                    return true;
                }
            }
            catch
            {
                lsaKey.Close();
                return false;
            }
            lsaKey.Close();
            return false;
        }
        /// <summary>
        /// 开启guest功能
        /// </summary>
        public static bool UseSimpleFileShare()
        {
            RegistryKey lsaKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Lsa", true);
            if (lsaKey == null)
            {
                return false;
            }
            // Same steps as CancelSimpleFileShare, with 1 as the value written and confirmed.
            lsaKey.SetValue("forceguest", 1, RegistryValueKind.DWord);
            lsaKey.Flush();
            object value = lsaKey.GetValue("forceguest");
            try
            {
                if (int.Parse(value.ToString()) == 1)
                {
                    lsaKey.Close();
                    return true;
                }
            }
            catch
            {
                lsaKey.Close();
                return false;
            }
            lsaKey.Close();
            return false;
        }
        /// <summary>
        /// 判断是否开启 guest共享
        /// </summary>
        /// <returns></returns>
        public static bool IsUsingSimpleFileShare()
        {
            // Starts as true, so a missing or non-numeric forceguest value still reports guest
            // sharing as on; only a stored 0 gives false.
            bool usingSimpleShare = true;

            // Opened read-only, unlike the two methods above, which open the same key for writing.
            RegistryKey lsaKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Lsa");
            if (lsaKey != null)
            {
                object value = lsaKey.GetValue("forceguest");
                try
                {
                    // A missing value leaves value null, so ToString throws; the empty catch keeps
                    // the default.
                    if (int.Parse(value.ToString()) == 0)
                    {
                        usingSimpleShare = false;
                    }
                }
                catch
                {
                }
            }
            lsaKey.Close();
            return usingSimpleShare;

        }
    }
}
