/*
 * Wraps one INI file of options, and each property reads or writes its key through an IniHelper at
 * the moment it is used, so nothing is cached. Document options such as the password, open count,
 * time window, bind device and output files live in the OPTIONS section. Mail settings live in
 * SmtpArgus and are read-only here. Setting IniFilePath builds the helper, so it must happen
 * before any other property is used, and both constructors do it first. Several setters delete
 * their key instead of writing an empty or zero value, and the getters' defaults turn a missing
 * key back into that same value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NORVOBEXLib2;
using System.Security.Cryptography;
namespace UOClient {
    class NORVOBEXArgsFile {
        string iniFilePath;
        util.IniHelper iniFile;

        public string IniFilePath {
            get {
                return iniFilePath;
            }
            set {
                // Each assignment creates a new helper, so later reads and writes go to the new
                // file.
                iniFilePath = value;
                iniFile = new util.IniHelper(iniFilePath);
            }
        }

        string defaultSection = "OPTIONS";

        string _keyOfOpenPwd = "password";
        string _keyOfOpenTimes = "openTimes";

        string _keyOfReadStartTime = "startTime";
        string _keyOfReadEndTime = "endTime";

        string _keyOfGALRALIXFile = "galralixFile";
        string _keyOfOutFiles = "files";
        char _spliterOfFiles = ';';

        string smtpSection = "SmtpArgus";

        public static readonly string DefaultIniFilePath = System.IO.Path.Combine(util.ProgramHelper.ProgramDirectory, "data.ini");

        /// <summary>
        /// The file at the default path, with the options an earlier run left in it.
        /// </summary>
        public NORVOBEXArgsFile() {
            IniFilePath = DefaultIniFilePath;
        }

        public NORVOBEXArgsFile(string filePath) {
            IniFilePath = filePath;
        }

        /// <summary>
        /// Deletes the file at IniFilePath but keeps the helper, so later property access still
        /// targets that same path.
        /// </summary>
        public void Remove() {
            System.IO.File.Delete(iniFilePath);
        }

        public string Password {
            get {
                return iniFile.ReadString(defaultSection, _keyOfOpenPwd, string.Empty);
            }
            set {
                // Null or empty removes the key, and the getter then returns string.Empty, so both
                // come back as the same value.
                if (string.IsNullOrEmpty(value)) {
                    iniFile.DelKey(defaultSection, _keyOfOpenPwd);
                    return;
                }
                iniFile.WriteString(defaultSection, _keyOfOpenPwd, value);
            }
        }

        public BindTypes BindType {
            get {
                // A missing key defaults to "none". Matching ignores case, so "Computer" or
                // "UDISK" also select a bind type, and any other text gives None.
                string str = iniFile.ReadString(defaultSection, "bindDevice", "none");
                if ("computer".Equals(str, StringComparison.CurrentCultureIgnoreCase)) {
                    return BindTypes.COMP;
                }

                if ("udisk".Equals(str, StringComparison.CurrentCultureIgnoreCase)) {
                    return BindTypes.USB;
                }

                return BindTypes.None;
            }

        }

        public byte[] BindData {
            get {
                // BindType rereads the file on each call, so this getter can read it twice. For
                // either bind type the result is the MD5 of the stored bindData text, encoded with
                // Encoding.Default, with each of its 16 bytes XORed with 103. An empty or missing
                // bindData gives null, and so does None.
                if (BindType == BindTypes.COMP) {
                    MD5CryptoServiceProvider hmd5 = new MD5CryptoServiceProvider();
                    string uuid = iniFile.ReadString(defaultSection, "bindData", string.Empty);
                    if (uuid == string.Empty) {
                        return null;
                    }
                    byte[] hash = hmd5.ComputeHash(Encoding.Default.GetBytes(uuid));
                    for (int i = 0; i < 16; i++) {
                        hash[i] ^= 103;
                    }
                    return hash;
                }

                if (BindType == BindTypes.USB) {
                    MD5CryptoServiceProvider hmd5 = new MD5CryptoServiceProvider();
                    
                    string uuid = iniFile.ReadString(defaultSection, "bindData", string.Empty);
                    if (uuid == string.Empty) {
                        return null;
                    }
                    byte[] hash = hmd5.ComputeHash(Encoding.Default.GetBytes(uuid));
                    for (int i = 0; i < 16; i++) {
                        hash[i] ^= 103;
                    }
                    return hash;
                }

                return null;
            }
        }

        public int OpenTimes {
            get {
                return iniFile.ReadInt(defaultSection, _keyOfOpenTimes, 0);
            }
            set {
                // Zero or negative deletes the key, and the getter's default of 0 then reads it
                // back as 0.
                if (value <= 0) {
                    iniFile.DelKey(defaultSection, _keyOfOpenTimes);
                    return;
                }
                iniFile.WriteInt(defaultSection, _keyOfOpenTimes, value);
            }
        }

        /// <summary>
        /// 使用该文档的起始时间
        /// </summary>
        public DateTime StartTime {
            get {
                // new DateTime(0) marks an unset value: a missing, empty or unparsable entry all
                // read back as it.
                string str = iniFile.ReadString(defaultSection, _keyOfReadStartTime, string.Empty);
                if (string.IsNullOrEmpty(str))
                    return new DateTime(0);

                try {
                    // DateTime.Parse uses the current culture, which has to accept the yyyy-M-d
                    // H:mm form the setter writes.
                    return DateTime.Parse(str);
                }
                catch (Exception) {
                    return new DateTime(0);
                }
            }
            set {
                // Comparing Ticks alone ignores DateTimeKind, so any zero-tick value deletes the
                // key. Only hours and minutes are written, so seconds and fractions are lost and a
                // value read back can be earlier than the one set.
                if (value.Ticks == new DateTime(0).Ticks) {
                    iniFile.DelKey(defaultSection, _keyOfReadStartTime);
                    return;
                }
                iniFile.WriteString(defaultSection, _keyOfReadStartTime, string.Format("{0:yyyy-M-d H:mm}", value));
            }
        }
        /// <summary>
        /// 使用该文档的结束时间, new DateTime(0)表示未设
        /// </summary>
        public DateTime EndTime {
            // Follows the same format, marker and parse rules as StartTime, applied to the endTime
            // key.
            get {
                string str = iniFile.ReadString(defaultSection, _keyOfReadEndTime, string.Empty);
                if (string.IsNullOrEmpty(str))
                    return new DateTime(0);

                try {
                    return DateTime.Parse(str);
                }
                catch (Exception) {
                    return new DateTime(0);
                }
            }
            set {
                if (value.Ticks == new DateTime(0).Ticks) {
                    iniFile.DelKey(defaultSection, _keyOfReadEndTime);
                    return;
                }
                iniFile.WriteString(defaultSection, _keyOfReadEndTime, string.Format("{0:yyyy-M-d H:mm}", value));
            }
        }

        /// <summary>
        /// 申请的阅读器授权文件路径
        /// </summary>
        public string GALRALIXFile {
            get {
                return iniFile.ReadString(defaultSection, _keyOfGALRALIXFile, string.Empty);
            }
            set {
                iniFile.WriteString(defaultSection, _keyOfGALRALIXFile, value);
            }
        }

        /// <summary>
        /// 申请的阅读器授权文件列表
        /// </summary>
        public string[] Files {
            get {
                // Entries are split on ';' and empty ones are dropped, so ";a;;b;" reads as two
                // files and a missing key gives an empty array.
                string str = iniFile.ReadString(defaultSection, _keyOfOutFiles, string.Empty);
                return str.Split(new char[] { _spliterOfFiles }, StringSplitOptions.RemoveEmptyEntries);
            }
            set {
                // The array is joined by util.StringHelper.UnSplit using the same ';' separator
                // the getter splits on.
                iniFile.WriteString(defaultSection, _keyOfOutFiles, util.StringHelper.UnSplit(value, _spliterOfFiles));
            }
        }

        public bool NeedMailOut {
            get {
                // Builds the whole receiver list from the file on each call and is true once at
                // least one non-empty entry exists.
                if (MailReceivers.Count == 0) {
                    return false;
                }
                return true;
            }
        }

        public List<string> MailReceivers {
            get {
                // A new list is built on every call, so changes made to it are not saved.
                // Splitting follows the same rule as Files: "a;;b" gives two receivers.
                List<string> list = new List<string>();
                string str = iniFile.ReadString(smtpSection, "Receivers", string.Empty);
                if (string.IsNullOrEmpty(str))
                    return list;
                string[] arrstrs = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in arrstrs) {
                    list.Add(s);
                }
                return list;
            }
        }

        /// <summary>
        /// The SMTP getters have no setters. Missing keys give empty strings, or 0 for Port.
        /// </summary>
        public string SmtpHost {
            get {
                return iniFile.ReadString(smtpSection, "Host", string.Empty);
            }
        }

        public int SmtpPort {
            get {
                return iniFile.ReadInt(smtpSection, "Port", 0);
            }
        }

        public string SmtpUsername {
            get {
                return iniFile.ReadString(smtpSection, "UserName", string.Empty);
            }
        }

        public string SmtpPassword {
            get {
                return iniFile.ReadString(smtpSection, "Password", string.Empty);
            }
        }

        public string MailSubject {
            get {
                return iniFile.ReadString(smtpSection, "Subject", string.Empty);
            }
        }

        public string MailFrom {
            get {
                return iniFile.ReadString(smtpSection, "From", string.Empty);
            }
        }

        public string MailBody {
            get {
                return iniFile.ReadString(smtpSection, "Body", string.Empty);
            }
        }
    }
}
