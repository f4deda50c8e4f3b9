/*
 * Declares native entry points of DCKeyHidAPI.dll: status codes, card handle calls, RSA signing
 * and verification, plus an integrity check. InitDLL compares the MD5 of that DLL and of
 * DFKeyHid.dll in the program directory with stored values and returns false on any mismatch or
 * error. DllImport loads a library only when one of its functions is first called, so the check
 * can run before any native code is loaded. The card calls take the handle that a connect call
 * writes into a ref IntPtr, and each call returns a uint status to compare with the SAR_ codes.
 */
using System;
using System.Runtime.InteropServices;

namespace ukey
{
    public static class DCKeyHidAPI
    {
        /*–––––––––––––––––首先声明一些常用变量,定义一些函数–––––––––––––––––*/
        internal const int SAR_OK = 0x00000000; // 成功 
        /// <summary>
        /// Each error code is 0x0A000000 plus an index counting up from 1 to 0x32. The externs
        /// return uint while these are int, but every value is below int.MaxValue, so a cast on
        /// either side compares correctly.
        /// </summary>
        internal const int SAR_FAIL = 0x0A000001; // 失败 
        internal const int SAR_UNKNOWNERR = 0x0A000002; // 异常错误 
        internal const int SAR_NOTSUPPORTYETERR = 0x0A000003; // 不支持的服务 
        internal const int SAR_FILEERR = 0x0A000004; // 文件操作错误 
        internal const int SAR_INVALIDHANDLEERR = 0x0A000005; // 无效的句柄 
        internal const int SAR_INVALIDPARAMERR = 0x0A000006; // 无效的参数 
        internal const int SAR_READFILEERR = 0x0A000007; // 读文件错误 
        internal const int SAR_WRITEFILEERR = 0x0A000008; // 写文件错误 
        internal const int SAR_NAMELENERR = 0x0A000009; // 名称长度错误 
        internal const int SAR_KEYUSAGEERR = 0x0A00000a; // 密钥用途错误 
        internal const int SAR_MODULUSLENERR = 0x0A00000b; // 模的长度错误 
        internal const int SAR_NOTINITIALIZEERR = 0x0A00000c; // 未初始化 
        internal const int SAR_OBJERR = 0x0A00000d; // 对象错误 
        internal const int SAR_MEMORYERR = 0x0A00000e; // 内存错误 
        internal const int SAR_TIMEOUTERR = 0x0A00000f; // 超时 
        internal const int SAR_INDATALENERR = 0x0A000010; // 输入数据长度错误 
        internal const int SAR_INDATAERR = 0x0A000011; // 输入数据错误 
        internal const int SAR_GENRANDERR = 0x0A000012; // 生成随机数错误 
        internal const int SAR_HASHOBJERR = 0x0A000013; // HASH 对象错误 
        internal const int SAR_HASHERR = 0x0A000014; // HASH运算错误 
        internal const int SAR_GENRSAKEYERR = 0x0A000015; // 产生RSA密钥错误 
        internal const int SAR_RSAMODULUSLENERR = 0x0A000016; // 模的长度错误 
        internal const int SAR_CSPIMPRTPUBKEYERR = 0x0A000017; // CSP服务导入公钥错误 
        internal const int SAR_RSAENCERR = 0x0A000018; // RSA加密错误 
        internal const int SAR_RSADECERR = 0x0A000019; // RSA解密错误 
        internal const int SAR_HASHNOTEQUALERR = 0x0A00001a; // HASH值不相等 
        internal const int SAR_KEYNOTFOUNTERR = 0x0A00001b; // 密钥未发现 
        internal const int SAR_CERTNOTFOUNTERR = 0x0A00001c; // 证书未发现 
        internal const int SAR_NOTEXPORTERR = 0x0A00001d; // 对象未导出 
        internal const int SAR_DECRYPTPADERR = 0x0A00001e; // 解密时做补丁错误 
        internal const int SAR_MACLENERR = 0x0A00001f; // MAC长度错误 
        internal const int SAR_BUFFER_TOO_SMALL = 0x0A000020; // 缓冲区不足 
        internal const int SAR_KEYINFOTYPEERR = 0x0A000021; // 密钥类型错误 
        internal const int SAR_NOT_EVENTERR = 0x0A000022; // 无事件错误 
        internal const int SAR_DEVICE_REMOVED = 0x0A000023; // 设备已拔出
        internal const int SAR_PIN_INCORRECT = 0x0A000024; // PIN不正确
        internal const int SAR_PIN_LOCKED = 0x0A000025; // PIN被锁死
        internal const int SAR_PIN_INVALID = 0x0A000026; // PIN无效
        internal const int SAR_PIN_LEN_RANGE = 0x0A000027; // PIN长度错误
        internal const int SAR_USER_ALREADY_LOGGED_IN = 0x0A000028;
        internal const int SAR_USER_PIN_NOT_INITIALIZED = 0x0A000029;
        internal const int SAR_USER_TYPE_INVALID = 0x0A00002A;
        internal const int SAR_APPLICATION_NAME_INVALID = 0x0A00002B;
        internal const int SAR_APPLICATION_EXISTS = 0x0A00002C;
        internal const int SAR_USER_NOT_LOGGED_IN = 0x0A00002D;
        internal const int SAR_APPLICATION_NOT_EXISTS = 0x0A00002E;
        internal const int SAR_FILE_ALREADY_EXIST = 0x0A00002F; // 文件已存在
        internal const int SAR_NO_ROOM = 0x0A000030; // 存储空间不足
        internal const int SAR_FILE_NOT_EXIST = 0x0A000031; // 文件不存在
        internal const int SAR_REACH_MAX_CONTAINER_COUNT = 0x0A000032; // 已达到最大可管理容器数
        /****************** 以上是标准错误代码 *******************/

        //------------------------------------------------------------------- 
        //dll模块校验代码
        private const string _fileDCKeyHidAPI = "DCKeyHidAPI.dll";
        /// <summary>
        /// The DllImport attributes name the first DLL as a literal rather than through this
        /// constant, so renaming the constant changes only the hash check.
        /// </summary>
        private const string _fileDfKeyHid = "DFKeyHid.dll";
        /// <summary>
        /// Each value is 32 hex characters, the length of an MD5 digest. InitDLL compares them
        /// exactly with the output of util.EncryptHelper.GetMD5Str, so they match only if that
        /// helper returns the same letter case.
        /// </summary>
        private const string _hashDCKeyHidAPI = "DF0B64CD05320A98E58942621F5A8DAF";
        private const string _hashDFKeyHid = "47C688BC7B7BAA3D6146C46CF8A4DC63";
        //-------------------------------------------------------------------
        //
        ////卡片操作相关函数
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint LCardSelectFile(IntPtr hScard, [In] UInt32 dwFileType, [In] byte bFileIDH, [In] byte bFileIDL);

        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint LCardVerifyUserPin(IntPtr hScard, [In] byte[] pbDataIn, [In] UInt32 dwDataInLen);

        /// <summary>
        /// pbSign is [Out]: the caller allocates it large enough, and the native side fills it and
        /// reports the used length in dwSignLen.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint LCardRSASign(IntPtr hScard, [In] byte[] pbDataIn, [In] UInt32 dwDataInLen, [Out] byte[] pbSign, out UInt32 dwSignLen);

        ////RSA公钥签名验证，软件方式，速度快
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint MSRSAVerify(
            [In] byte[] pbDataIn,
            [In] UInt32 dwDataInLen,
            [In] byte[] pbSign,
            [In] UInt32 dwSignLen,
            [In] byte[] pbPubKey,
            [In] UInt32 dwPubKeyLen);


        ////底层通信API
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        static extern uint LCardEnumCard([In] String szNameList, out Int32 ReaderNum, out UInt32 pulSize);

        /// <summary>
        /// The handle is passed by ref so the native side can write the connected handle into the
        /// caller's IntPtr; the other card calls then take that handle by value.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint LCardConnectOneCard(ref IntPtr hScard);

        /// <summary>
        /// Works like LCardConnectOneCard but names a reader. With CharSet.Auto the string is
        /// marshaled as UTF-16 on Windows NT-based systems.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        static extern uint LCardConnectCard([In] String szReaderName, ref IntPtr hScard);

        /// <summary>
        /// These declarations have no access modifier, so they default to private and can be called
        /// only from inside this class.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        static extern uint LCardSendCommand(IntPtr hScard, [In] byte[] pbCmd, [In] UInt32 dwCmdSize);

        /// <summary>
        /// The caller allocates pbResponse, and the filled length comes back in pdwResponseSize.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        static extern uint LCardSendCommandGetData(IntPtr hScard, [In] byte[] pbCmd, [In] UInt32 dwCmdSize, [Out] byte[] pbResponse, out UInt32 pdwResponseSize);

        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        static extern uint LCardGetData(IntPtr hScard, [In] byte[] pbCmd, [In] UInt32 dwCmdSize, [Out] byte[] pbResponse, out UInt32 pdwResponseSize);

        /// <summary>
        /// Takes the same handle that the connect calls produced.
        /// </summary>
        [DllImport("DCKeyHidAPI.dll", CharSet = CharSet.Auto)]
        public static extern uint LCardDisConnectCard(IntPtr hScard);


        /************ 以上是API接口函数 ************/

        /*– verify dll file MD5-*/
        internal static bool InitDLL()
        {
            // Any exception, such as a missing file, is caught and turned into false.
            try
            {
                string path = System.IO.Path.Combine(util.ProgramHelper.ProgramDirectory, DCKeyHidAPI._fileDCKeyHidAPI);
                string hash = util.EncryptHelper.GetMD5Str(path);
                // String inequality here is ordinal and case-sensitive. The second DLL is checked
                // only if the first one matches.
                if (DCKeyHidAPI._hashDCKeyHidAPI != hash)
                    return false;

                path = System.IO.Path.Combine(util.ProgramHelper.ProgramDirectory, DCKeyHidAPI._fileDfKeyHid);
                hash = util.EncryptHelper.GetMD5Str(path);
                if (DCKeyHidAPI._hashDFKeyHid != hash)
                    return false;
            }
            catch
            {
                return false;
            }
            // Reached only when both hashes match.
            return true;
        }
    }
}
