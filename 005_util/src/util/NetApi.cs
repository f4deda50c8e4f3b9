using System;
using System.Runtime.InteropServices;

namespace util
{
    /// <summary>
    /// Status codes of the netapi32 calls in ShareHelper and UserHelper.
    /// </summary>
    public enum NET_API_STATUS : uint
    {
        NERR_Success = 0,
        NERR_UserNotFound = 2221
    }

    public enum SHARE_TYPE : uint
    {
        STYPE_DISKTREE = 0
    }

    /// <summary>
    /// NetShareAdd level 502.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHARE_INFO_502
    {
        public string shi502_netname;
        public SHARE_TYPE shi502_type;
        public string shi502_remark;
        public int shi502_permissions;
        public int shi502_max_uses;
        public int shi502_current_uses;
        public string shi502_path;
        public string shi502_passwd;
        public int shi502_reserved;
        public IntPtr shi502_security_descriptor;
    }

    /// <summary>
    /// NetShareEnum level 2; the entries lie back to back, so the layout must be whole.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHARE_INFO_2
    {
        public string shi2_netname;
        public SHARE_TYPE shi2_type;
        public string shi2_remark;
        public int shi2_permissions;
        public int shi2_max_uses;
        public int shi2_current_uses;
        public string shi2_path;
        public string shi2_passwd;
    }

    /// <summary>
    /// NetUserAdd level 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct USER_INFO_1
    {
        public string sUsername;
        public string sPassword;
        public uint uiPasswordAge;
        public uint uiPriv;
        public string sHome_Dir;
        public string sComment;
        public uint uiFlags;
        public string sScript_Path;
    }
}
