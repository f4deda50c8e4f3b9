/*
 * Packs a set of documents into one container file that starts with a fixed binary header of
 * reading restrictions, and can zip the result and mail it. A caller configures the writer through
 * Create with a GALRALIXFileArgs value, may reset or add source files, and then calls Sync. Sync
 * writes the header, an address/length/CRC table, an MD5 of everything written so far, and then
 * each document's name-prefixed, XOR-scrambled bytes. Sync also builds the default mail subject
 * and body that MailSubject and MailBody fall back to, so SendMailOut should follow Sync. SMTP
 * settings start from built-in defaults, and Create replaces them only with non-empty, non-zero
 * values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Net.Mail;

namespace NORVOBEXLib2
{
    /// <summary>
    /// Holds one packing job's state between calls: the queued sources, the copy of args taken by
    /// Create, the output streams used during Sync, the random key, and the zip path.
    /// </summary>
    public class GALRALIXFileWriter
    {
        /// <summary>
        /// Size of the name area placed in front of each document's bytes, so a document's data
        /// always starts this many bytes into its record.
        /// </summary>
        private UInt32 FILE_HEADER_LENGTH = FileInfos.MAX_FILEPATH_LENGTH;
        public static readonly String OUTPUT_FILE_Extension = ".galralix";
        /// <summary>
        /// Maps a source path to the name stored in its record; because the path is the key, adding
        /// the same path twice keeps one entry with the latest name.
        /// </summary>
        private Dictionary<String, String> _documents = new Dictionary<string, string>();
        /// <summary>
        /// Copy of the struct passed to Create, read by Sync and SendMailOut; changes made to it
        /// here, such as filled-in bind data or NeedZiped, do not reach the caller's value.
        /// </summary>
        private GALRALIXFileArgs args;
        private FileStream des_file_stream;
        private BinaryWriter des_file_bWriter;
        /// <summary>
        /// Built by Sync and returned by MailBody and MailSubject when no explicit text was set.
        /// </summary>
        private String _body = "";
        private String _subject = "";
        public String ZipFile
        {
            get
            {
                return appzip;
            }
        }
        /// <summary>
        /// Path of a zip next to the output file, with the same base name and a .zip extension; set
        /// by Sync and again by SendMailOut.
        /// </summary>
        private String appzip = "";

        /// <summary>
        /// Stores args and copies the mail settings only when NeedMailOut is set; each property
        /// setter drops empty or zero values, so settings left unset keep the defaults. Any listed
        /// Files are queued through AddFiles under their bare file names.
        /// </summary>
        public void Create(GALRALIXFileArgs args)
        {
            this.args = args;
            if (args.NeedMailOut)
            {
                SmtpHost = args.SmtpHost;
                SmtpPort = args.SmtpPort;
                SmtpUsername = args.SmtpUserName;
                SmtpPassword = args.SmtpPassword;
                MailFrom = args.MailFrom;
                MailSubject = args.MailSubject;
                MailBody = args.MailBody;
            }

            if (args.Files != null)
            {
                AddFiles(args.Files);
            }

        }

        public void ClearFiles()
        {
            _documents.Clear();
        }

        public void AddFile(String filePath, String fileName)
        {
            // Replaces any earlier name for the same path.
            _documents[filePath] = fileName;
        }
        /// <summary>
        /// Stores only the file-name part as the record name, so a path ending in \docs\a.pdf is
        /// stored as a.pdf; a null array throws in the foreach.
        /// </summary>
        public void AddFiles(String[] filePath)
        {
            foreach (String f in filePath)
            {
                _documents[f] = Path.GetFileName(f);
            }
        }
        /// <summary>
        /// Writes the whole output file in one pass and must run after Create, because it reads
        /// args throughout. Record data is first scrambled into a temp file so that each record's
        /// offset, length and CRC can be written into the header tables before the data itself.
        /// </summary>
        public void Sync()
        {
            uint file_count = (uint)_documents.Count;

            // The document count goes into both this body text and the header.
            _body = "您好!\r\n    该文件共有" + String.Format("{0}个文档；\r\n", file_count);


            // The start and end fields are written to the header even when no date limit is set;
            // in that case they hold whatever StartTime and TillTime contain, which for a default
            // DateTime is year 1, month 1, day 1, 0:00.
            int starty, startM, startd, starth, startm, endy, endM, endd, endh, endm;
            starty = args.StartTime.Year;
            startM = args.StartTime.Month;
            startd = args.StartTime.Day;
            starth = args.StartTime.Hour;
            startm = args.StartTime.Minute;

            endy = args.TillTime.Year;
            endM = args.TillTime.Month;
            endd = args.TillTime.Day;
            endh = args.TillTime.Hour;
            endm = args.TillTime.Minute;

            // Bind type uses one bit per binding: 0x01 for a USB disk, 0x02 for a computer, 0x03
            // for both, and 0x00 for none.
            byte bindtype = 0x00;
            if (args.HasBindUSBDisk && args.HasBindComputer)
            {
                bindtype = 0x03;
                _body += "    该文档只能在指定的计算机和U盘上阅读；\r\n";
            }
            else if (args.HasBindComputer)
            {
                bindtype = 0x02;
                _body += "    该文档只能在指定的计算机上阅读；\r\n";
            }
            else if (args.HasBindUSBDisk)
            {
                bindtype = 0x01;
                _body += "    该文档只能在指定的USB盘上阅读；\r\n";
            }
            else
            {
                _body += "    该文档可以在任何载体上阅读；\r\n";
            }

            // The header stores only the MD5 of the password, but the mail body includes the
            // password text itself.
            byte haspassword = 0x00;
            if (args.HasPassword)
            {
                haspassword = 0x01;
                _body += "    阅读该文档需要密码，";
                _body += "密码为" + (args.Password) + "；\r\n";
            }

            byte haswatermark = 0x00;
            if (args.HasWaterMark)
            {
                haswatermark = 0x01;
            }

            byte hasdateTimelimit = 0x00;
            if (args.HasDateTimeLimit)
            {
                hasdateTimelimit = 0x01;
            }
            if (hasdateTimelimit != 0)
            {
                _body += "    该文档有阅读时间限制，从";
                _body += String.Format("授权时间：从{0}年{1}月{2}日{3}时{4}分 到{5}年{6}月{7}日{8}时{9}分", starty, startM, startd, starth, startm, endy, endM, endd, endh, endm) + "。\r\n";
            }

            byte hasOpenNumLimit = 0x00;
            // Stays 0 unless an open-count limit is requested.
            int openNumber = 0;

            if (args.HasOpenNumLimit)
            {
                hasOpenNumLimit = 0x01;
                openNumber = args.OpenNumber;
            }


            // The read-only and print permissions are each stored as a single byte, 1 or 0.
            byte readonly_p = 1;
            if (args.IsReadOnly)
            {
                readonly_p = 1;
            }
            else
            {
                readonly_p = 0;
            }

            byte print_p = (byte)(args.CanPrint ? 1 : 0);

            // Written as zeros so that the header keeps a fixed size.
            byte[] reserved = new byte[14];/// 14字节保留
            byte[] owersign = new byte[50];/// 文档拥有者

            // The owner sign is truncated or zero-padded to exactly 50 bytes of Encoding.Default
            // text: a 60-byte name keeps its first 50 bytes, and a 10-byte name is followed by 40
            // zeros.
            if (!String.IsNullOrEmpty(args.OwerSign))
            {
                byte[] owersign_bytes = Encoding.Default.GetBytes(args.OwerSign);
                Array.Copy(owersign_bytes, owersign, owersign_bytes.Length > 50 ? 50 : owersign_bytes.Length);
                _body += "    文档所有者为" + args.OwerSign + "。如程序不能执行，请先下载安装微软的.Net Frame\r\n";
            }

            _body += "    " + DateTime.Now.ToString();

            // Without a password this field is 16 zero bytes. With one, it is the MD5 of the
            // password's Encoding.Default bytes, so the same text can hash differently on a system
            // with another code page.
            byte[] encodedWordsOpenPassword = new byte[16];///阅读密码
            if (args.HasPassword)
            {
                MD5 md5 = MD5.Create();
                encodedWordsOpenPassword = md5.ComputeHash(Encoding.Default.GetBytes(args.Password));
            }

            // Truncated or zero-padded to 40 bytes, in the same way as the owner sign.
            byte[] waterMark = new byte[40];///阅读水印
            if (args.HasWaterMark)
            {
                byte[] waterMarkBytes = Encoding.Default.GetBytes(args.WaterMark);
                Array.Copy(waterMarkBytes, waterMark, waterMarkBytes.Length > 40 ? 40 : waterMarkBytes.Length);
            }

            /// -start---------------galralix headers---------------------------------------- ----
            UInt32 signature = 0u;
            // FileMode.Create replaces any existing output file. ReadWrite access is needed
            // because the header is read back later to compute its MD5.
            des_file_stream = new FileStream(args.OutputFile, FileMode.Create, FileAccess.ReadWrite);
            des_file_bWriter = new BinaryWriter(des_file_stream);
            // If the owner sign is null, the concatenation simply leaves that part of the subject
            // empty.
            _subject = "来自 " + args.OwerSign + " 的邮件";

            // Field order and widths form the layout: a 4-byte signature, ten 4-byte date ints, a
            // 4-byte count, a 1-byte version, five 1-byte flags and a 4-byte open count, followed
            // by the fixed-size byte blocks.
            des_file_bWriter.Write(signature);
            des_file_bWriter.Write(starty);
            des_file_bWriter.Write(startM);
            des_file_bWriter.Write(startd);
            des_file_bWriter.Write(starth);
            des_file_bWriter.Write(startm);
            des_file_bWriter.Write(endy);
            des_file_bWriter.Write(endM);
            des_file_bWriter.Write(endd);
            des_file_bWriter.Write(endh);
            des_file_bWriter.Write(endm);
            des_file_bWriter.Write(file_count);
            des_file_bWriter.Write(args.Version);
            des_file_bWriter.Write(hasdateTimelimit);
            des_file_bWriter.Write(bindtype);
            des_file_bWriter.Write(haspassword);
            des_file_bWriter.Write(haswatermark);
            des_file_bWriter.Write(hasOpenNumLimit);
            des_file_bWriter.Write(openNumber);

            // Missing bind data is written as 16 zero bytes so that the offsets after it do not
            // shift; this changes only this writer's copy of args.
            if (args.UsbBindData == null)
            {
                args.UsbBindData = new byte[16];
            }
            des_file_bWriter.Write(args.UsbBindData);

            if (args.ComputerBindData == null)
            {
                args.ComputerBindData = new byte[16];
            }
            des_file_bWriter.Write(args.ComputerBindData);

            des_file_bWriter.Write(encodedWordsOpenPassword);
            des_file_bWriter.Write(waterMark);
            des_file_bWriter.Write(owersign);
            des_file_bWriter.Write(readonly_p);
            des_file_bWriter.Write(print_p);
            des_file_bWriter.Write(reserved);

            // Twenty fresh random bytes are stored in the header and used below to scramble every
            // record, so each Sync produces different data bytes for the same input.
            keys = new byte[20];
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            rng.GetBytes(keys);
            des_file_bWriter.Write(keys);

            UInt32[] fileAddress = new UInt32[file_count];
            UInt32[] fileRealLength = new UInt32[file_count];
            UInt32[] fileCrc32 = new UInt32[file_count];

            // Offsets are absolute from the start of the output file: the current header length,
            // plus three 4-byte tables per document, plus the 16-byte MD5. With 16-byte bind
            // blocks the header is 232 bytes, so with 2 documents the first record starts at 232 +
            // 24 + 16 = 272.
            UInt32 file_start_address = (UInt32)des_file_stream.Length;
            file_start_address += file_count * 4 * 3 + 16;
            // Records are staged in a temp file because their table entries have to be written to
            // the output before their data.
            String tmp_file = Path.GetTempFileName();
            File.Delete(tmp_file);
            FileStream tmp_files_stream = new FileStream(tmp_file, FileMode.Create, FileAccess.Write);
            BinaryWriter tmp_files_bWriter = new BinaryWriter(tmp_files_stream);

            int fileIndex = 0;
            foreach (String file in _documents.Keys)
            {
                try
                {
                    String fileName = _documents[file];
                    FileStream appFileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                    BinaryReader appFileBinaryReader = new BinaryReader(appFileStream);
                    fileAddress[fileIndex] = file_start_address;

                    // The record length is the name area plus the file length; for example, a
                    // 1000-byte file gives 1000 + FILE_HEADER_LENGTH bytes.
                    fileRealLength[fileIndex] = (UInt32)appFileStream.Length + FILE_HEADER_LENGTH;

                    Byte[] temp_buf = new byte[fileRealLength[fileIndex]];
                    // The name bytes fill the start of the name area and the rest stays zero. The
                    // encoded name is expected to fit within FILE_HEADER_LENGTH bytes, because the
                    // content copy writes from that offset onward.
                    byte[] fileNameBytes = Encoding.Default.GetBytes(fileName);
                    Array.Copy(fileNameBytes, temp_buf, fileNameBytes.Length);
                    byte[] buf = appFileBinaryReader.ReadBytes((int)appFileStream.Length);
                    Array.Copy(buf, 0, temp_buf, FILE_HEADER_LENGTH, appFileStream.Length);

                    // The whole record, name area included, is XORed with the key. The index j %
                    // 19 cycles through key bytes 0 to 18, so record byte 19 uses key[0] again.
                    for (int j = 0; j < fileRealLength[fileIndex]; j++)
                    {
                        temp_buf[j] = (byte)(temp_buf[j] ^ keys[j % (20 - 1)]);
                    }

                    // The CRC is taken over the scrambled bytes, which are exactly the bytes
                    // stored in the file.
                    zssCrc32 crc32Writer = new zssCrc32();
                    crc32Writer.Crc(temp_buf);
                    fileCrc32[fileIndex] = crc32Writer.crc;

                    // Advancing by the record length makes each next address follow the previous
                    // record with no gap.
                    file_start_address += fileRealLength[fileIndex];

                    tmp_files_bWriter.Write(temp_buf);
                    appFileBinaryReader.Close();
                    appFileStream.Close();
                }
                catch (Exception exc)
                {
                    // Any failure, such as a missing or unreadable file, is printed and rethrown,
                    // so Sync stops at the first bad document.
                    Console.WriteLine(exc.Message);
                    throw exc;
                }
                fileIndex++;
            }

            tmp_files_bWriter.Close();
            tmp_files_stream.Close();

            // The tables are written as all addresses, then all lengths, then all CRCs, each in
            // the same dictionary order that was used to fill the temp file.
            for (int i = 0; i < file_count; i++)
            {
                des_file_bWriter.Write(fileAddress[i]);
            }
            for (int i = 0; i < file_count; i++)
            {
                des_file_bWriter.Write(fileRealLength[i]);
            }
            for (int i = 0; i < file_count; i++)
            {
                des_file_bWriter.Write(fileCrc32[i]);
            }


            /// -end-----------------galralix headers---------------------------------------- ----

            /// --start--------------md5-------------------------------------------------
            des_file_stream.Seek(0, SeekOrigin.Begin);

            // The MD5 covers the header plus the tables but not the record data copied afterwards.
            // This length is also reused as the copy buffer size below.
            int max_len = (int)des_file_stream.Length;
            byte[] filebytes = new byte[max_len];
            des_file_stream.Read(filebytes, 0, max_len);
            MD5 code = MD5.Create();
            byte[] filemd5 = code.ComputeHash(filebytes);

            // The 16-byte hash sits directly after the tables; it is the +16 counted into the
            // first record address.
            des_file_stream.Seek(0, SeekOrigin.End);
            des_file_stream.Write(filemd5, 0, 16);
            /// -end----------------md5--------------------------------------------------
            des_file_stream.Seek(0, SeekOrigin.End);

            /// -start---------------copy the files----------
            FileStream tmpstream = new FileStream(tmp_file, FileMode.Open);
            long filelen = tmpstream.Length;
            int maxlen = max_len;
            // Copies the staged records in buffer-sized chunks and then the remainder: with a
            // 256-byte buffer and 1000 bytes of records, that is 3 chunks of 256 and a final 232.
            int maxcount = (int)(filelen / maxlen);
            for (int i = 0; i < maxcount; i++)
            {
                tmpstream.Read(filebytes, 0, maxlen);
                des_file_stream.Write(filebytes, 0, maxlen);
            }
            maxlen = (int)(filelen % maxlen);
            if (maxlen != 0)
            {
                tmpstream.Read(filebytes, 0, maxlen);
                des_file_stream.Write(filebytes, 0, maxlen);
            }
            tmpstream.Close();
            File.Delete(tmp_file);

            /// -end------------copy the files-------------------

            des_file_bWriter.Close();
            des_file_stream.Close();

            // The zip path is always computed, even when no zip is made.
            appzip = Path.GetDirectoryName(args.OutputFile) + "\\" + Path.GetFileNameWithoutExtension(args.OutputFile) + ".zip";

            // When zipping is requested, the zip replaces the output file, which is deleted.
            if (args.NeedZiped)
            {
                ZipClass zip = new ZipClass();
                zip.ZipFile(args.OutputFile, appzip, 6);
                File.Delete(args.OutputFile);
            }

        }

        /// <summary>
        /// The SMTP properties ignore null, empty or zero assignments, so a missing setting keeps
        /// the current value, starting from the built-in defaults below.
        /// </summary>
        public String SmtpHost
        {
            get
            {
                return _smtpAddr;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _smtpAddr = value;
                }
            }
        }
        public int SmtpPort
        {
            get
            {
                return _smtpPort;
            }
            set
            {
                if (value != 0)
                {
                    _smtpPort = value;
                }
            }
        }

        public String SmtpUsername
        {
            get
            {
                return _smtpUserName;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _smtpUserName = value;
                }
            }
        }
        public String SmtpPassword
        {
            get
            {
                return _smtpUserPwd;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _smtpUserPwd = value;
                }
            }
        }
        private string _smtpAddr = "smtp.163.com";
        private int _smtpPort = 25;
        private string _smtpUserName = "sender@mail.example";
        private string _smtpUserPwd = "<SMTP_PASSWORD>";

        private String _mailFrom = String.Empty;
        /// <summary>
        /// Falls back to SmtpUsername when no sender was set.
        /// </summary>
        public String MailFrom
        {
            get
            {
                if (!String.IsNullOrEmpty(_mailFrom))
                {
                    return _mailFrom;
                }
                else
                {
                    return SmtpUsername;
                }
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _mailFrom = value;
                }
            }
        }
        private String _mailSubject = String.Empty;
        /// <summary>
        /// Falls back to the subject built by Sync, which is empty before Sync runs.
        /// </summary>
        public String MailSubject
        {
            get
            {
                if (!String.IsNullOrEmpty(_mailSubject))
                {
                    return _mailSubject;
                }
                else
                {
                    return _subject;
                }
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _mailSubject = value;
                }
            }
        }

        private String _mailBody = String.Empty;
        /// <summary>
        /// Falls back to the body text built by Sync.
        /// </summary>
        public String MailBody
        {
            get
            {
                if (!String.IsNullOrEmpty(_mailBody))
                {
                    return _mailBody;
                }
                else
                {
                    return _body;
                }
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _mailBody = value;
                }
            }
        }

        /// <summary>
        /// Makes sure a zip exists and then mails it. If Sync did not zip, the zip is made now and
        /// the output file is kept; if it did, the existing zip is reused. Setting NeedZiped and
        /// the receivers affects only this writer's copy of args, and mail still goes out only if
        /// args.NeedMailOut was set at Create.
        /// </summary>
        public void SendMailOut(List<String> receiver)
        {
            appzip = Path.GetDirectoryName(args.OutputFile) + "\\" + Path.GetFileNameWithoutExtension(args.OutputFile) + ".zip";
            if (!args.NeedZiped)
            {
                ZipClass zip = new ZipClass();
                zip.ZipFile(args.OutputFile, appzip, 6);
            }
            args.NeedZiped = true;
            args.MailReceivers = receiver;
            SendMailOut(appzip);
        }

        /// <summary>
        /// Sends one message with SSL and the configured credentials to every receiver, with the
        /// zip attached, and disposes the client and message afterwards. The first receiver becomes
        /// the constructor's To address and the rest are added to it; an empty list throws before
        /// anything is sent.
        /// </summary>
        private void SendMailOut(String appzip)
        {
            if (!args.NeedMailOut)
            {
                return;
            }
            SmtpClient client = new SmtpClient(SmtpHost, SmtpPort);//邮件服务器，端口号
            client.UseDefaultCredentials = false;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.EnableSsl = true;
            client.Credentials = new NetworkCredential(SmtpUsername, SmtpPassword);

            if (args.MailReceivers.Count < 1)
            {
                throw new Exception("没有指定收件人");
            }
            String first = args.MailReceivers[0];
            MailMessage message = new MailMessage(MailFrom, first);
            for (int i = 1; i < args.MailReceivers.Count; i++)
            {
                message.To.Add(args.MailReceivers[i]);
            }

            Attachment data = new Attachment(appzip);
            message.Attachments.Add(data);

            message.Subject = MailSubject;
            message.SubjectEncoding = Encoding.UTF8;
            message.Body = MailBody;
            message.BodyEncoding = Encoding.UTF8;
            message.IsBodyHtml = false;
            message.Priority = MailPriority.High;

            // Send is synchronous, so a failed delivery reaches the caller as an exception.
            using (client)
            using (message)
            {
                client.Send(message);
            }
        }

        public void CloseFile()
        {
        }

        /// <summary>
        /// Closes the output stream and writer if they are still referenced, for example when Sync
        /// threw partway through; any exception from closing is swallowed.
        /// </summary>
        ~GALRALIXFileWriter()
        {
            try
            {
                if (des_file_stream != null)
                {
                    des_file_stream.Close();
                    des_file_stream = null;
                }
                if (des_file_bWriter != null)
                {
                    des_file_bWriter.Close();
                    des_file_bWriter = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The 20-byte scrambling key generated by Sync; it is null until Sync runs.
        /// </summary>
        byte[] keys;
    }

    /// <summary>
    /// Options for one output file. Because this is a struct, it is copied on every assignment and
    /// call, so setters such as ComputerMac must be applied to the variable that is later passed
    /// on.
    /// </summary>
    public struct GALRALIXFileArgs
    {
        private String _macAddress;
        private byte[] _compData;

        public Boolean HasDateTimeLimit { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime TillTime { get; set; }
        public Boolean HasPassword { get; set; }
        public String Password { get; set; }
        public Boolean HasWaterMark { get; set; }
        public String WaterMark { get; set; }
        public Boolean HasBindComputer { get; set; }
        /// <summary>
        /// Setting the MAC also derives the 16-byte computer bind data, which is the MD5 of its
        /// Encoding.Default bytes with every byte XORed with 0x67, and turns computer binding on;
        /// assigning null throws from GetBytes.
        /// </summary>
        public String ComputerMac
        {
            get { return _macAddress; }
            set
            {
                _macAddress = value;
                MD5 md5 = MD5.Create();
                _compData = md5.ComputeHash(Encoding.Default.GetBytes(value));
                for (int i = 0; i < 16; i++)
                {
                    _compData[i] = (byte)(_compData[i] ^ 0x67);
                }
                HasBindComputer = true;
            }
        }
        /// <summary>
        /// Internal, so callers supply this data only through ComputerMac; the writer fills it with
        /// zeros when it is unset.
        /// </summary>
        internal byte[] ComputerBindData
        {
            get { return _compData; }
            set { _compData = value; }
        }
        public Boolean HasBindUSBDisk { get; set; }
        private String _usbSerialNumber;
        /// <summary>
        /// Derives the USB bind data the same way as ComputerMac and turns USB binding on.
        /// </summary>
        public String UsbSerialNumber
        {
            get { return _usbSerialNumber; }
            set
            {
                _usbSerialNumber = value;
                MD5 md5 = MD5.Create();
                _usbData = md5.ComputeHash(Encoding.Default.GetBytes(value));
                for (int i = 0; i < 16; i++)
                {
                    _usbData[i] = (byte)(_usbData[i] ^ 0x67);
                }
                HasBindUSBDisk = true;
            }
        }

        internal byte[] UsbBindData
        {
            get { return _usbData; }
            set { _usbData = value; }
        }
        public Boolean HasOpenNumLimit { get; set; }
        public int OpenNumber { get; set; }
        public String OutputFile { get; set; }
        public String OwerSign { get; set; }
        public Boolean IsReadOnly { get; set; }
        public Boolean CanPrint { get; set; }
        public String[] Files { get; set; }
        /// <summary>
        /// Written as a single byte in the header.
        /// </summary>
        public byte Version { get; set; }
        public Boolean NeedZiped { get; set; }
        public Boolean NeedMailOut { get; set; }
        private byte[] _usbData;
        /// <summary>
        /// Mail fields are plain fields; Create copies them into the writer's settings only when
        /// NeedMailOut is true.
        /// </summary>
        public List<String> MailReceivers;

        public string MailSubject;
        public string MailFrom;
        public string MailBody;
        public string SmtpHost;
        public int SmtpPort;
        public string SmtpUserName;
        public string SmtpPassword;
    }
}
