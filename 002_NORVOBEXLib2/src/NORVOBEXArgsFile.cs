using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using util;
namespace NORVOBEXLib2
{
    /// <summary>
    /// Reads options and SMTP settings from an INI file. Writes go straight to the file.
    /// </summary>
    public class NORVOBEXArgsFile
    {
        public static readonly string DefaultIniFilePath = Path.Combine(ProgramHelper.ProgramDirectory, "data.ini");
        private string iniFilePath;
        public String IniFilePath
        {
            get { return iniFilePath; }
            // Replaces the helper, so later reads and writes use the new file.
            set 
            {
                iniFilePath = value;
                iniFile = new IniHelper(iniFilePath);
            }
        }

        private IniHelper iniFile;

        private String defaultSection = "OPTIONS";

        private String _keyOfOpenPwd = "password";
        private String _keyOfOpenTimes = "openTimes";
        private String _keyOfReadStartTime = "startTime";
        private String _keyOfReadEndTime = "endTime";
        private String _keyOfGALRALIXFile = "galralixFile";
        private String _keyOfOutFiles = "files";
        private char _spliterOfFiles = ';';

        private String smtpSection = "SmtpArgus";

        public NORVOBEXArgsFile()
        {
            IniFilePath = DefaultIniFilePath;
        }
        public NORVOBEXArgsFile(String filePath)
        {
            IniFilePath = filePath;
         }

        public void Remove() 
        {
            File.Delete(iniFilePath);
        }

        public String Password
        {
            get
            {
                string value = iniFile.ReadString(defaultSection, _keyOfOpenPwd, String.Empty);
                return value;
            }
            set
            {
                // An empty password removes the key rather than storing an empty value.
                if (String.IsNullOrEmpty(value))
                {
                    iniFile.DelKey(defaultSection, _keyOfOpenPwd);
                    return;
                }

                iniFile.WriteString(defaultSection, _keyOfOpenPwd, value);
            }
        }


        public BindTypes BindType
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, "bindDevice", "none");
                // The match ignores case. Any other value, or a missing key, means no binding.
                if ("computer".Equals(value,StringComparison.CurrentCultureIgnoreCase))
                {
                    return BindTypes.COMP;
                }
                else if ("udisk".Equals(value,StringComparison.CurrentCultureIgnoreCase))
                {
                    return BindTypes.USB;
                }
                else
                {
                    return BindTypes.None;
                }
            }
        }
        /// <summary>
        /// Returns null when there is no binding or bindData is empty. Otherwise it gives 16 bytes
        /// made the same way as GALRALIXFileArgs.ComputerMac.
        /// </summary>
        public byte[] BindData
        {
            get
            {
                if (this.BindType == BindTypes.COMP)
                {
                    MD5 md5 = MD5.Create();
                    String computer = iniFile.ReadString(defaultSection, "bindData",string.Empty);
                    if (computer == string.Empty)
                    {
                        return null;
                    }
                    var _compData = md5.ComputeHash(Encoding.Default.GetBytes(computer));
                    for (int i = 0; i < 16; i++)
                    {
                        _compData[i] = (byte)(_compData[i] ^ 0x67);
                    }
                    return _compData;
                }
                else if (this.BindType == BindTypes.USB)
                {
                    MD5 md5 = MD5.Create();
                    String usbSNumber = iniFile.ReadString(defaultSection, "bindData",string.Empty);
                    if (usbSNumber == string.Empty)
                    {
                        return null;
                    }
                    var _usbData = md5.ComputeHash(Encoding.Default.GetBytes(usbSNumber));
                    for (int i = 0; i < 16; i++)
                    {
                        _usbData[i] = (byte)(_usbData[i] ^ 0x67);
                    }
                    return _usbData;
                }
                else
                {
                    return null;
                }
            }
        }

        public int OpenTimes
        {
            get
            {
                int value = iniFile.ReadInt(defaultSection, _keyOfOpenTimes, 0);
                return value;
            }
            set
            {
                // A zero or negative count removes the key, and reading a missing key gives 0.
                if (value <= 0)
                {
                    iniFile.DelKey(defaultSection, _keyOfOpenTimes);
                    return;
                }

                iniFile.WriteInt(defaultSection, _keyOfOpenTimes, value);
            }
        }
        public DateTime StartTime
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, _keyOfReadStartTime, String.Empty);
                // DateTime(0) means unset. A missing or unparsable value both return it.
                if (String.IsNullOrEmpty(value))
                {
                    return new DateTime(0);
                }
                try
                {
                    return DateTime.Parse(value);
                }
                catch (Exception)
                {
                }
                return new DateTime(0);
            }
            set
            {
                // Writing DateTime(0) removes the key. This mirrors the getter.
                if (value.Ticks == new DateTime(0).Ticks)
                {
                    iniFile.DelKey(defaultSection, _keyOfReadStartTime);
                    return;
                }
                // Seconds are dropped. The getter parses with the current culture.
                iniFile.WriteString(defaultSection, _keyOfReadStartTime, String.Format("{0:yyyy-M-d H:mm}", value));
            }
        }
        public DateTime EndTime
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, _keyOfReadEndTime, String.Empty);
                if (String.IsNullOrEmpty(value))
                {
                    return new DateTime(0);
                }
                try
                {
                    return DateTime.Parse(value);
                }
                catch (Exception)
                {
                }
                return new DateTime(0);
            }
            set
            {
                if (value.Ticks == new DateTime(0).Ticks)
                {
                    iniFile.DelKey(defaultSection, _keyOfReadEndTime);
                    return;
                }
                iniFile.WriteString(defaultSection, _keyOfReadEndTime, String.Format("{0:yyyy-M-d H:mm}", value));
            }
        }
        public String GALRALIXFile
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, _keyOfGALRALIXFile, string.Empty);
                return value;
            }
            set
            {
                iniFile.WriteString(defaultSection, _keyOfGALRALIXFile, value);
            }
        }

        /// <summary>
        /// Stored as one ';'-separated string, and empty entries are dropped on read. A path
        /// containing ';' would be split.
        /// </summary>
        public String[] Files
        {
            get
            {
               String value = iniFile.ReadString(defaultSection, _keyOfOutFiles, string.Empty);
               return value.Split(new char[] { _spliterOfFiles }, StringSplitOptions.RemoveEmptyEntries);
            }
            set
            {
                String value2 = StringHelper.UnSplit(value, _spliterOfFiles);
                iniFile.WriteString(defaultSection, _keyOfOutFiles, value2);
            }
        }
        /// <summary>
        /// True when at least one receiver is listed.
        /// </summary>
        public bool NeddMailOut 
        { get {
            if (MailReceivers.Count == 0)
            {
                return false;
            }
            return true;
        } }
        public List<String> MailReceivers {get{
            List<String> result = new List<string>();
            String receivers = iniFile.ReadString(smtpSection, "Receivers", String.Empty);
            if (String.IsNullOrEmpty(receivers))
            {
                return result;
            }
            // Receivers use the same ';' separator as Files.
            String[] receiver = receivers.Split(new char[]{ _spliterOfFiles}, StringSplitOptions.RemoveEmptyEntries);
            foreach (String r in receiver)
            {
                result.Add(r);
            }
            return result;
        }}
        public String SmtpHost { get {
            String smtp = iniFile.ReadString(smtpSection, "Host", string.Empty);
            return smtp;
        } }
        /// <summary>
        /// 0 when missing.
        /// </summary>
        public int SmtpPort { get {
            int value = iniFile.ReadInt(smtpSection, "Port", 0);
            return value;
        } }
        public String SmtpUsername { get {
            String smtp = iniFile.ReadString(smtpSection, "UserName", string.Empty);
            return smtp;
        } }
        public String SmtpPassword { get {
            String smtp = iniFile.ReadString(smtpSection, "Password", string.Empty);
            return smtp;
        } }
        public String MailSubject { get {
            String smtp = iniFile.ReadString(smtpSection, "Subject", string.Empty);
            return smtp;
        } }
        public String MailFrom { get {
            String smtp = iniFile.ReadString(smtpSection, "From", string.Empty);
            return smtp;
        } }
        public String MailBody { get {
            String smtp = iniFile.ReadString(smtpSection, "Body", string.Empty);
            return smtp;
        } }
    }
}
