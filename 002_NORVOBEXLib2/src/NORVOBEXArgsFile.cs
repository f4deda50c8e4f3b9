/*
 * Stores and reads packing options in an INI file, with reading options under an OPTIONS section
 * and mail settings under SmtpArgus. Every property goes straight to the IniHelper on each access,
 * so nothing is cached between calls. Setters that receive an empty value, such as a null or empty
 * string, a count of zero or less, or a zero-tick date, delete the key instead of writing it. The
 * matching getters turn a missing key back into that same empty value, so a value and its absence
 * round-trip consistently.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using util;
namespace NORVOBEXLib2
{
    public class NORVOBEXArgsFile
    {
        /// <summary>
        /// By default the file is data.ini in the program directory.
        /// </summary>
        public static readonly string DefaultIniFilePath = Path.Combine(ProgramHelper.ProgramDirectory, "data.ini");
        private string iniFilePath;
        public String IniFilePath
        {
            get { return iniFilePath; }
            // Changing the path rebinds the helper, so later reads and writes go to the new file.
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
            // Deletes the INI file at the current path.
            File.Delete(iniFilePath);
        }

        public String Password
        {
            get
            {
                return iniFile.ReadString(defaultSection, _keyOfOpenPwd, String.Empty);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    iniFile.DelKey(defaultSection, _keyOfOpenPwd);
                    return;
                }

                iniFile.WriteString(defaultSection, _keyOfOpenPwd, value);
            }
        }


        /// <summary>
        /// Matches bindDevice against computer or udisk, ignoring case; any other text, or a
        /// missing key, means no binding.
        /// </summary>
        public BindTypes BindType
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, "bindDevice", "none");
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
        /// Hashes the bindData text exactly as GALRALIXFileArgs does for ComputerMac and
        /// UsbSerialNumber: the MD5 of its Encoding.Default bytes, with each byte XORed with 0x67.
        /// The same text therefore gives the same 16 bytes. Returns null when there is no binding
        /// or bindData is missing.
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
                    var compData = md5.ComputeHash(Encoding.Default.GetBytes(computer));
                    for (int i = 0; i < 16; i++)
                    {
                        compData[i] = (byte)(compData[i] ^ 0x67);
                    }
                    return compData;
                }
                else if (this.BindType == BindTypes.USB)
                {
                    MD5 md5 = MD5.Create();
                    String usbSNumber = iniFile.ReadString(defaultSection, "bindData",string.Empty);
                    if (usbSNumber == string.Empty)
                    {
                        return null;
                    }
                    var usbData = md5.ComputeHash(Encoding.Default.GetBytes(usbSNumber));
                    for (int i = 0; i < 16; i++)
                    {
                        usbData[i] = (byte)(usbData[i] ^ 0x67);
                    }
                    return usbData;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A missing key reads as 0, and assigning 0 or less removes the key.
        /// </summary>
        public int OpenTimes
        {
            get
            {
                return iniFile.ReadInt(defaultSection, _keyOfOpenTimes, 0);
            }
            set
            {
                if (value <= 0)
                {
                    iniFile.DelKey(defaultSection, _keyOfOpenTimes);
                    return;
                }

                iniFile.WriteInt(defaultSection, _keyOfOpenTimes, value);
            }
        }
        /// <summary>
        /// A zero-tick DateTime means unset, and missing or unparsable text reads back as that
        /// value. The date is stored as year-month-day hour:minutes, so seconds are lost on a round
        /// trip, and parsing uses the current culture.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                String value = iniFile.ReadString(defaultSection, _keyOfReadStartTime, String.Empty);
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
                    iniFile.DelKey(defaultSection, _keyOfReadStartTime);
                    return;
                }
                iniFile.WriteString(defaultSection, _keyOfReadStartTime, String.Format("{0:yyyy-M-d H:mm}", value));
            }
        }
        /// <summary>
        /// Follows the same storage and parsing rules as StartTime.
        /// </summary>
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
                return iniFile.ReadString(defaultSection, _keyOfGALRALIXFile, string.Empty);
            }
            set
            {
                iniFile.WriteString(defaultSection, _keyOfGALRALIXFile, value);
            }
        }

        /// <summary>
        /// Stored as one ';'-joined string. Reading drops empty parts, so a;;b; gives two entries
        /// and a missing key gives an empty array.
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
                iniFile.WriteString(defaultSection, _keyOfOutFiles, StringHelper.UnSplit(value, _spliterOfFiles));
            }
        }
        /// <summary>
        /// True when at least one receiver is configured.
        /// </summary>
        public bool NeedMailOut 
        { get {
            if (MailReceivers.Count == 0)
            {
                return false;
            }
            return true;
        } }
        /// <summary>
        /// Builds a new list on every call from the ';'-separated Receivers key, dropping empty
        /// parts.
        /// </summary>
        public List<String> MailReceivers {get{
            List<String> result = new List<string>();
            String receivers = iniFile.ReadString(smtpSection, "Receivers", String.Empty);
            if (String.IsNullOrEmpty(receivers))
            {
                return result;
            }
            String[] receiver = receivers.Split(new char[]{ _spliterOfFiles}, StringSplitOptions.RemoveEmptyEntries);
            foreach (String r in receiver)
            {
                result.Add(r);
            }
            return result;
        }}
        /// <summary>
        /// The SMTP getters return empty text, or 0 for the port, when a key is missing; the
        /// writer's SMTP setters ignore those values and keep their defaults.
        /// </summary>
        public String SmtpHost { get {
            return iniFile.ReadString(smtpSection, "Host", string.Empty);
        } }
        public int SmtpPort { get {
            return iniFile.ReadInt(smtpSection, "Port", 0);
        } }
        public String SmtpUsername { get {
            return iniFile.ReadString(smtpSection, "UserName", string.Empty);
        } }
        public String SmtpPassword { get {
            return iniFile.ReadString(smtpSection, "Password", string.Empty);
        } }
        public String MailSubject { get {
            return iniFile.ReadString(smtpSection, "Subject", string.Empty);
        } }
        public String MailFrom { get {
            return iniFile.ReadString(smtpSection, "From", string.Empty);
        } }
        public String MailBody { get {
            return iniFile.ReadString(smtpSection, "Body", string.Empty);
        } }
    }
}
