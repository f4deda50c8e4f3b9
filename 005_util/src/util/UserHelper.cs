/*
 * Manages local Windows accounts. Account names come either from NetUserEnum at level 0, read
 * record by record from native memory and then released with NetApiBufferFree, or from the WinNT
 * directory provider filtered by schema class. NetUserAdd at level 1 creates accounts and
 * NetUserDel removes them. A name and password are checked either by LogonUser, closing the token
 * it yields, or by binding the WinNT provider with those credentials. The methods are static and
 * independent, and none needs another to be called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Management;
using System.DirectoryServices;

namespace util
{
    /// <summary>
    /// Wraps Netapi32, advapi32 (with kernel32's CloseHandle) and the WinNT directory provider.
    /// Every call targets the local machine, because the server name is null or
    /// Environment.MachineName.
    /// </summary>
    public class UserHelper
    {
        #region API函数和常量

        /// <summary>
        /// Each level-0 record holds one pointer to a wide string, which the Unicode layout turns
        /// into a managed string when PtrToStructure reads the record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USER_INFO_0
        {
            public string Username;
        }

        /// <summary>
        /// Asks NetUserEnum to allocate a buffer large enough for all entries, which is why
        /// GetUsersNames makes one call and never passes resumeHandle back.
        /// </summary>
        internal const Int32 MAX_PREFERRED_LENGTH = -1;

        // Return Codes
        internal const Int32 NERR_Success = 0;
        internal const Int32 NERR_BASE = 2100;
        /// <summary>
        /// 2100 + 51 = 2151.
        /// </summary>
        internal const Int32 NERR_InvalidComputer = NERR_BASE + 51;
        internal const Int32 ERROR_ACCESS_DENIED = 5;
        internal const Int32 ERROR_MORE_DATA = 234;

        // User Filter Constants
        internal const Int32 FILTER_TEMP_DUPLICATE_ACCOUNT = 1;
        /// <summary>
        /// The filter GetUsersNames passes, limiting the list to normal user accounts.
        /// </summary>
        internal const Int32 FILTER_NORMAL_ACCOUNT = 2;
        internal const Int32 FILTER_INTERDOMAIN_TRUST_ACCOUNT = 8;
        internal const Int32 FILTER_WORKSTATION_TRUST_ACCOUNT = 16;
        internal const Int32 FILTER_SERVER_TRUST_ACCOUNT = 32;

        // NetUserEnum the supported levels
        internal const UInt32 USER_PRIV_GUEST = 0;
        /// <summary>
        /// Privilege level given to accounts created by AddUser.
        /// </summary>
        internal const UInt32 USER_PRIV_USER = 1;
        internal const UInt32 USER_PRIV_ADMIN = 2;

        internal const UInt32 UF_SCRIPT = 0x1;
        internal const UInt32 UF_ACCOUNTDISABLE = 0x2;
        internal const UInt32 UF_HOMEDIR_REQUIRED = 0x8;
        internal const UInt32 UF_LOCKOUT = 0x10;
        internal const UInt32 UF_PASSWD_NOTREQD = 0x20;
        internal const UInt32 UF_PASSWD_CANT_CHANGE = 0x40;
        internal const UInt32 UF_ENCRYPTED_TEXT_PASSWORD_ALLOWED = 0x80;
        internal const UInt32 UF_DONT_EXPIRE_PASSWD = 0x10000;
        internal const UInt32 UF_MNS_LOGON_ACCOUNT = 0x20000;
        internal const UInt32 UF_SMARTCARD_REQUIRED = 0x40000;
        internal const UInt32 UF_TRUSTED_FOR_DELEGATION = 0x80000;
        internal const UInt32 UF_NOT_DELEGATED = 0x100000;
        internal const UInt32 UF_USE_DES_KEY_ONLY = 0x200000;
        internal const UInt32 UF_DONT_REQUIRE_PREAUTH = 0x400000;
        internal const UInt32 UF_PASSWORD_EXPIRED = 0x800000;
        internal const UInt32 UF_TRUSTED_TO_AUTHENTICATE_FOR_DELEGATION = 0x1000000;
        internal const UInt32 UF_NO_AUTH_DATA_REQUIRED = 0x2000000;
        internal const UInt32 UF_PARTIAL_SECRETS_ACCOUNT = 0x4000000;
        internal const UInt32 UF_USE_AES_KEYS = 0x8000000;

        // predefined constants for the 'type' of account.
        // Read only
        internal const UInt32 UF_TEMP_DUPLICATE_ACCOUNT = 0x0100;
        internal const UInt32 UF_NORMAL_ACCOUNT = 0x0200;
        internal const UInt32 UF_INTERDOMAIN_TRUST_ACCOUNT = 0x0800;
        internal const UInt32 UF_WORKSTATION_TRUST_ACCOUNT = 0x1000;
        internal const UInt32 UF_SERVER_TRUST_ACCOUNT = 0x2000;

        /// <summary>
        /// Logon type and provider that VerifyUser passes to LogonUser.
        /// </summary>
        internal const Int32 LOGON32_LOGON_INTERACTIVE = 2;
        internal const Int32 LOGON32_PROVIDER_DEFAULT = 0;
        #endregion API函数和常量

        #region 列出所有用户

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        static extern int NetUserEnum(
                    [MarshalAs(UnmanagedType.LPWStr)] string servername,
                    int level, int filter, out IntPtr bufptr,
                    int prefmaxlen, out int entriesread,
                    out int totalentries, out int resume_handle);

        //说明:获取本机所有账户的信息
        public static string[] GetUsersNames()
        {
            int entriesRead, totalEntries, resumeHandle;
            IntPtr bufPtr;
            List<string> userNames = new List<string>();


            // Level 0 matches the USER_INFO_0 records read below, and the filter keeps normal
            // accounts only.
            NetUserEnum(null, 0, FILTER_NORMAL_ACCOUNT, out bufPtr, MAX_PREFERRED_LENGTH,
                out entriesRead, out totalEntries, out resumeHandle);
            if (entriesRead > 0)
            {
                IntPtr offset = bufPtr;
                for (int i = 0; i < entriesRead; i++)
                {
                    USER_INFO_0 temp = (USER_INFO_0)Marshal.PtrToStructure(offset, typeof(USER_INFO_0));
                    // Records are contiguous, so each step adds the struct size, which is one
                    // pointer: 8 bytes in a 64-bit process, putting record 3 at bufPtr + 24. Going
                    // through long keeps the full pointer width.
                    offset = (IntPtr)((long)offset + Marshal.SizeOf(typeof(USER_INFO_0)));
                    userNames.Add(temp.Username);

                }                                                  //获取当前机器所有用户名
                // Freed only after every Username has been copied into userNames, because the
                // native strings live inside this buffer.
                NetApiBufferFree(bufPtr);
            }

            return userNames.ToArray();
        }

        #endregion 列出所有用户

        #region 新建用户
        //====================新建用户=========================
        [DllImport("netapi32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern NET_API_STATUS NetUserAdd(
          [MarshalAs(UnmanagedType.LPWStr)]string servername,
          UInt32 Level,
          ref USER_INFO_1 lpUser,
          out UInt32 parm_err);

        /// <summary>
        /// Level 1 tells NetUserAdd to read a USER_INFO_1. The account gets ordinary user privilege
        /// and no home directory, comment or logon script, and parm_err is received but not used.
        /// Any status other than NERR_Success gives false.
        /// </summary>
        public static bool AddUser(string UserName, string Password)
        {
            USER_INFO_1 usi1 = new USER_INFO_1();
            usi1.sUsername = UserName;
            usi1.sPassword = Password;

            usi1.uiPriv = USER_PRIV_USER;
            usi1.sHome_Dir = null;
            usi1.sComment = null;

            // 0x1 | 0x10000 = 0x10001; UF_DONT_EXPIRE_PASSWD keeps the new password from expiring.
            usi1.uiFlags = UF_SCRIPT | UF_DONT_EXPIRE_PASSWD;
            usi1.sScript_Path = null;
            UInt32 level = 1;
            UInt32 error = 0;
            NET_API_STATUS result = NetUserAdd(null, level, ref usi1, out error);
            return result == NET_API_STATUS.NERR_Success;
        }
        #endregion 新建用户

        #region 删除用户

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern NET_API_STATUS NetUserDel(
        [MarshalAs(UnmanagedType.LPWStr)] string lpServer,
        [MarshalAs(UnmanagedType.LPWStr)] string UserName);

        //=====================删除用户========================
        public static bool DeleteUser(string UserName)
        {
            // NERR_UserNotFound also counts as success, so deleting an account that is already
            // gone returns true and repeated calls agree; every other status returns false.
            NET_API_STATUS Result = NetUserDel(null, UserName);
            if (Result == NET_API_STATUS.NERR_Success || Result == NET_API_STATUS.NERR_UserNotFound)
                return true;
            return false;
        }
        #endregion 删除用户

        #region 列出所有用户(Net版)
        /// <summary>
        /// 获取用户名(方式2)
        /// </summary>
        public static string[] GetUserNamesByDS()
        {
            // The machine object's children include groups and other objects besides users, hence
            // the schema check; no account-type filter applies here as it does in GetUsersNames,
            // so the two lists can differ.
            List<string> userNames = new List<string>();

            using (DirectoryEntry root = new DirectoryEntry("WinNT://" + Environment.MachineName))
            {
                foreach (DirectoryEntry child in root.Children)
                {
                    if (child.SchemaClassName == "User")
                    {
                        userNames.Add(child.Name);
                    }
                    // Each enumerated child is its own DirectoryEntry and is disposed whether or
                    // not it was a user; its name has already been copied.
                    child.Dispose();
                }
            }
            return userNames.ToArray();
        }
        #endregion 列出所有用户(Net版)

        #region 验证当前Windows用户名与密码
        //====================验证指定用户是否合法========================
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hObject);
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool LogonUser(
          String lpszUsername,
          String lpszDomain,
          String lpszPassword,
          int dwLogonType,
          int dwLogonProvider,
          ref IntPtr phToken);
        //说明:验证某用户的账户和口令是否有效
        public static bool VerifyUser(string UserName, string Password)
        {
            // A null domain lets LogonUser resolve the name itself; the interactive logon type
            // means an account without interactive logon rights can fail even with the right
            // password.
            IntPtr ptr = IntPtr.Zero;
            bool IsSuccess = LogonUser(
              UserName, null, Password,
              LOGON32_LOGON_INTERACTIVE,
              LOGON32_PROVIDER_DEFAULT,
              ref ptr);
            // A token exists only when LogonUser succeeds, so the handle is closed only in that
            // case.
            if (IsSuccess)
                CloseHandle(ptr);
            return IsSuccess;
        }
        #endregion 验证当前Windows用户账户

        #region 验证Windows用户名与密码 (哈哈,Net版验证用户名和密码)
        /// <summary>
        /// 验证Windows用户名与密码是否有效
        /// </summary>
        public static bool VerifyUserByDS(string Username, string Password)
        {
            // Creating the entry does not contact the provider; RefreshCache forces the bind with
            // these credentials. Any exception, whether from a wrong password or another bind
            // failure, yields false, and reaching the end of the using block means the bind
            // worked.
            using (DirectoryEntry entry = new DirectoryEntry("WinNT://" + Environment.MachineName, Username, Password))
            {
                try
                {
                    entry.RefreshCache();
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
        #endregion 验证Windows用户名与密码
        //=====================释放系统缓冲区===============================
        [DllImport("Netapi32", CharSet = CharSet.Unicode)]
        static extern int NetApiBufferFree(IntPtr lpBuffer);
    }
}
