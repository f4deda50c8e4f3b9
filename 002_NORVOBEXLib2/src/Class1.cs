/*
 * Packs a set of source files into one protected output file, then optionally zips it and sends it
 * by e-mail. Create copies settings from a UDIGFileArgus and queues the files. Sync then writes a
 * binary header holding the limits, bindings, password hash, mark, owner name and a random key.
 * Next come per-file offset, length and CRC tables and an MD5 of everything before it, and last
 * each file with its name in a fixed-size prefix, XOR-masked with the key. Sync also builds the
 * subject and body that the Mail* properties fall back to, so SendMailOut must run after Sync.
 * NetWorkTime reads the time from a daytime server, and FileTypesHelper classifies files by
 * extension.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Net.Mail;

namespace NORVOBEXLib2
{
    /// <summary>
    /// Holds state for one output file: Create, then Sync, then optionally SendMailOut. Sync reads
    /// the stored UDIGFileArgus, so Create must run first or Sync fails on a null reference.
    /// </summary>
    class UDIGFileWriter2
    {
        /// <summary>
        /// Size of the prefix placed before each file's bytes. It is copied from FileInfos when the
        /// instance is built, so later changes to that static do not affect this writer.
        /// </summary>
        private uint FILE_HEADER_LENGTH = FileInfos.MAX_FILEPATH_LENGTH;
        /// <summary>
        /// Scratch file that Sync fills with the masked file entries before copying them to the end
        /// of the output file; it is rebuilt on every Sync.
        /// </summary>
        private string jpgData = EXE_PATH + "\\jpgData";
        /// <summary>
        /// Maps each source path to the name stored inside its entry. Keying by path means adding
        /// the same path twice keeps one entry with the last name given.
        /// </summary>
        private Dictionary<string, string> _documents = new Dictionary<string, string>();
        /// <summary>
        /// Filled by Sync with a readable summary of the limits; MailBody returns it when no
        /// explicit body was set.
        /// </summary>
        public string body = "";
        public string subject = "";

        /// <summary>
        /// Settings captured by Create and read by Sync and SendMailOut; SendMailOut also writes
        /// needZiped and MailReceivers back into it.
        /// </summary>
        private UDIGFileArgus ufa;
        private FileStream des_file_stream = null;
        private BinaryWriter des_file_bWriter = null;
        /// <summary>
        /// Random masking key created in Sync and written into the header so a reader can unmask
        /// the entries.
        /// </summary>
        private byte[] keys = null;
        /// <summary>
        /// Path of the zip beside the output file, same base name with a .zip extension; it is set
        /// by Sync and again by SendMailOut.
        /// </summary>
        private string appzip = "";

        private string _smtpAddr = "smtp.163.com";
        private int _smtpPort = 25;
        private string _smtpUserName = "sender@mail.example";
        private string _smtpUserPwd = "<SMTP_PASSWORD>";
        private string _mailFrom = string.Empty;
        private string _mailSubject = string.Empty;
        private string _mailBody = string.Empty;

        /// <summary>
        /// Reads and writes the static cache directory, so setting it on one instance changes it
        /// for every instance.
        /// </summary>
        public string CacheFolder
        {
            get
            {
                return UDIGFileWriter2.JPG_CACHE_DIR;
            }
            set
            {
                UDIGFileWriter2.JPG_CACHE_DIR = value;
            }
        }

        /// <summary>
        /// Location of the scratch data file; change it before Sync, because Sync deletes and
        /// recreates whatever path this holds.
        /// </summary>
        public string JpgFilePath
        {
            get
            {
                return jpgData;
            }
            set
            {
                jpgData = value;
            }
        }

        /// <summary>
        /// get the zip file with its name
        /// </summary>
        public string ZipFile
        {
            // Empty until Sync or SendMailOut computes it. The file exists only after zipping has
            // actually run.
            get
            {
                return appzip;
            }
        }

        /// <summary>
        /// Stores the settings, resets the cache folder, copies the mail settings and queues the
        /// files. Call it before Sync.
        /// </summary>
        public void Create(UDIGFileArgus ufa)
        {
            this.ufa = ufa;

            // Deleting recursively and recreating leaves the cache folder present and empty.
            if (Directory.Exists(UDIGFileWriter2.JPG_CACHE_DIR))
            {
                Directory.Delete(UDIGFileWriter2.JPG_CACHE_DIR, true);
            }
            Directory.CreateDirectory(UDIGFileWriter2.JPG_CACHE_DIR);

            // These setters ignore empty strings and a zero port, so unset values in the settings
            // keep the defaults declared above.
            SmtpHost = ufa.SmtpHost;
            SmtpPort = ufa.SmtpPort;
            SmtpUsername = ufa.SmtpUserName;
            SmtpPassword = ufa.SmtpPassword;
            MailFrom = ufa.MailFrom;
            MailSubject = ufa.MailSubject;
            MailBody = ufa.MailBody;


            // 加入文件，如果没有，可置为null
            if (ufa.Files != null)
            {
                // AddFiles runs only when Files is non-null, so Create with null Files leaves
                // earlier queued files in place.
                AddFiles(ufa.Files);
            }
        }

        /// <summary>
        /// Empties the queue so the next Sync writes zero entries unless files are added again.
        /// </summary>
        public void ClearFiles()
        {
            this._documents.Clear();
        }

        /// <summary>
        /// Queues one file under an explicit stored name; a repeated path replaces the earlier
        /// name.
        /// </summary>
        public void AddFile(string filePath, string fileName)
        {
            this._documents[filePath] = fileName;
        }

        /// <summary>
        /// Queues each path with its own file name, e.g. "C:\\docs\\a.pdf" is stored as "a.pdf".
        /// </summary>
        public void AddFiles(string[] filePath)
        {
            foreach (string f in filePath)
            {
                this._documents[f] = Path.GetFileName(f);
            }
        }

        /// <summary>
        /// Writes the output file in four steps: fixed header fields, the masked entries to the
        /// scratch file, the offset, length and CRC tables plus the header's MD5, and then the
        /// scratch data appended in chunks. It zips the result when needZiped is set. Streams are
        /// closed at the end of a normal run.
        /// </summary>
        public void Sync()
        {
            // Fixes the entry count here; the three table arrays and the written count all use
            // this value, so the queue must not change during Sync.
            int docsNum = _documents.Count;  // 加入的文件数量

            // The body collects one line for each active restriction; the subject is set later in
            // this method.
            body = "您好!\r\n    该文件共有" + string.Format("{0}个文档；\r\n", docsNum);

            int from_year = ufa.from_year;
            int from_month = ufa.from_month;
            int from_day = ufa.from_day;
            int from_hour = ufa.from_hour;
            int from_min = ufa.from_min;

            int to_year = ufa.to_year;
            int to_month = ufa.to_month;
            int to_day = ufa.to_day;
            int to_hour = ufa.to_hour;
            int to_min = ufa.to_min;

            // Encodes the binding as 3 for computer and USB, 2 for computer only, 1 for USB only
            // and 0 for none, matching the BindTypes values.
            byte bind_type = 0;

            // bindType is reset on each Sync and changed below only in the combined
            // computer-and-USB case.
            this.ufa.bindType = BindTypes.None;
            if (ufa.IsBindUSBDisk && ufa.IsBindComputer)
            {
                bind_type = 3;
                body += "    该文档只能在指定的计算机和U盘上阅读；\r\n";
                this.ufa.bindType = BindTypes.USB_AND_COMP;
            }
            else if (ufa.IsBindComputer)
            {
                bind_type = 2;
                body += "    该文档只能在指定的计算机上阅读；\r\n";
            }
            else if (ufa.IsBindUSBDisk)
            {
                bind_type = 1;
                body += "    该文档只能在指定的USB盘上阅读；\r\n";
            }
            else
            {
                body += "    该文档可以在任何载体上阅读；\r\n";
            }

            byte has_password = 0;
            // With a password limit the body text includes the password, and the user name when
            // one is set.
            if (ufa.hadPasswdLimit)
            {
                has_password = 1;
                body += "    阅读该文档需要密码，";
                body = (string.IsNullOrEmpty(ufa.userName)) ? body : (body + "用户名为" + ufa.userName + " ");
                body += "密码为" + ufa.passwd + "；\r\n";
            }

            byte has_mark = 0;
            if (ufa.hadMark)
            {
                has_mark = 1;
            }

            byte has_access_time_limit = 0;
            if (ufa.hadAccessTimeLimit)
            {
                has_access_time_limit = 1;
            }
            if (1 == has_access_time_limit)
            {
                body += "    该文档有阅读时间限制，从" + "授权时间：" +
                    string.Format("从{0}年{1}月{2}日{3}时{4}分 到{5}年{6}月{7}日{8}时{9}分", from_year, from_month, from_day, from_hour, from_min, to_year, to_month, to_day, to_hour, to_min) +
                         "。\r\n";
            }

            byte has_times_limit = 0;
            int numberOfTimes = 0;
            if (ufa.hadOpenTimesLimit)
            {
                has_times_limit = 1;
                numberOfTimes = ufa.numberOfOpenTimes;
            }

            // The initial 1 is always replaced by one of the two branches below.
            byte read_only = 1;
            if (ufa.isReadOnly)
            {
                read_only = 1;
            }
            else
            {
                read_only = 0;
            }

            // Print permission is stored as one byte, 1 or 0, right after the read-only byte.
            byte can_print = (ufa.CanPrint ? (byte)1 : (byte)0);
            // Fourteen zero bytes written after the permission bytes, keeping the header layout
            // fixed.
            byte[] reserved = new byte[14];

            // Fixed 50-byte field: longer owner names are cut to 50 bytes and shorter ones are
            // padded with zeros.
            byte[] owner_name = new byte[50];
            if (ufa.ower_sign != null && ufa.ower_sign != string.Empty)
            {
                byte[] bowner_name = Encoding.Default.GetBytes(ufa.ower_sign);
                // Takes at most 50 bytes, e.g. a 60-byte encoded name keeps its first 50 bytes.
                // Multibyte characters in Encoding.Default can be split at the cut.
                Array.Copy(bowner_name, owner_name, (bowner_name.Length) > 50 ? 50 : bowner_name.Length);
                body += "    文档所有者为" + ufa.ower_sign + "。如程序不能执行，请先下载安装微软的.Net Frame\r\n";
            }

            // The body ends with the local time at the moment Sync ran.
            body += "    " + DateTime.Now.ToString();

            // Sixteen zero bytes stay in the header when there is no password; otherwise the field
            // holds the MD5 of user name followed by password.
            byte[] password_matrix = new byte[16];
            if (1 == has_password)
            {
                string laststring = ufa.userName + ufa.passwd;
                MD5 md5 = MD5.Create();
                // A null user name concatenates as empty, so the hash then covers the password
                // alone.
                password_matrix = md5.ComputeHash(Encoding.Default.GetBytes(laststring));
            }
            // Fixed 40-byte mark field, truncated or zero-padded like the owner name.
            byte[] mark = new byte[40];
            if (1 == has_mark)
            {
                byte[] bmark = Encoding.Default.GetBytes(ufa.mark);
                Array.Copy(bmark, mark, (bmark.Length) > 40 ? 40 : bmark.Length);
            }
            // Written as zero in the first four bytes of the header.
            uint aa_len = 0; // reserved for the whole length of des... file.

            // 准备写文件
            des_file_stream = new FileStream(ufa.des_file_name, FileMode.Create, FileAccess.ReadWrite);
            // The stream is opened read-write because the header is later read back to hash it.
            des_file_bWriter = new BinaryWriter(des_file_stream);


            // 特殊的主题，发送时将会被替换
            this.subject = "来自 " + ufa.ower_sign + " 的邮件";

            //要发送的邮件标题绝对不能含有乱码，因为有的Exchange Server服务器不支持含有乱码的邮件主题发送。

            des_file_bWriter.Write(aa_len);
            // Header field order is fixed and a reader must follow it exactly. BinaryWriter stores
            // each int as four little-endian bytes and each byte as one.
            des_file_bWriter.Write(from_year);
            des_file_bWriter.Write(from_month);
            des_file_bWriter.Write(from_day);
            des_file_bWriter.Write(from_hour);
            des_file_bWriter.Write(from_min);
            des_file_bWriter.Write(to_year);
            des_file_bWriter.Write(to_month);
            des_file_bWriter.Write(to_day);
            des_file_bWriter.Write(to_hour);
            des_file_bWriter.Write(to_min);
            des_file_bWriter.Write(docsNum);
            des_file_bWriter.Write(ufa.version);
            des_file_bWriter.Write(has_access_time_limit);
            des_file_bWriter.Write(bind_type);
            des_file_bWriter.Write(has_password);
            des_file_bWriter.Write(has_mark);
            des_file_bWriter.Write(has_times_limit);
            des_file_bWriter.Write(numberOfTimes);
            // Missing binding data is written as 16 zero bytes, keeping the header length
            // independent of the binding options.
            if (ufa.UsbBindData == null)
            {
                ufa.UsbBindData = new byte[16];
            }
            des_file_bWriter.Write(ufa.UsbBindData);
            if (ufa.ComputerBindData == null)
            {
                ufa.ComputerBindData = new byte[16];
            }
            des_file_bWriter.Write(ufa.ComputerBindData);
            des_file_bWriter.Write(password_matrix);
            des_file_bWriter.Write(mark);
            des_file_bWriter.Write(owner_name);
            des_file_bWriter.Write(read_only);
            des_file_bWriter.Write(can_print);
            des_file_bWriter.Write(reserved);

            // Twenty fresh random bytes per Sync, written into the header just before the tables.
            keys = new byte[20];
            RandomNumberGenerator rnd = RandomNumberGenerator.Create();
            rnd.GetBytes(keys);

            // The key goes straight after the reserved bytes, so anyone reading the header gets
            // the key before the tables.
            des_file_bWriter.Write(keys);

            // Index k in these three arrays matches the k-th entry in the scratch data file, in
            // dictionary enumeration order.
            uint[] file_offsets = new uint[docsNum];
            uint[] file_lengths = new uint[docsNum];
            uint[] crc_codes = new uint[docsNum];

            // The current stream length is the size of the fixed header, because nothing else has
            // been written yet.
            uint fileOffset = (uint)des_file_stream.Length;
            // The first entry starts after the three uint tables and the 16-byte MD5; e.g. with 2
            // files that adds 2*4*3+16 = 40 bytes to the header size.
            fileOffset += (uint)(docsNum * 4 * 3 + 16); // crc32, file_offset, file_lenght, md5

            // The previous scratch file is removed; File.Delete does not throw when it is absent.
            File.Delete(jpgData);

            FileStream dataFs = new FileStream(jpgData, FileMode.Create, FileAccess.Write);
            BinaryWriter dataBw = new BinaryWriter(dataFs); 

            #region 写文件条目

            // 迭代每个文件
            int docCounter = 0;

            // Each entry becomes a prefix of FILE_HEADER_LENGTH bytes holding the name, followed
            // by the raw file bytes, all XOR-masked and CRC'd, then appended to the scratch file.
            foreach (string srcFilePath in _documents.Keys)
            {
                try
                {
                    string srcFileName = _documents[srcFilePath]; // 取得原来的文件名

                    FileStream flvFs = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read);
                    BinaryReader flvBr = new BinaryReader(flvFs);
                    
                    // Offsets are absolute positions in the final output file, counted from its
                    // first byte.
                    file_offsets[docCounter] = fileOffset;
                    // Each entry length is the source length plus the prefix, e.g. a 3000-byte
                    // file gives 3000 + 1024 = 4024.
                    file_lengths[docCounter] = (uint)flvFs.Length + FILE_HEADER_LENGTH;
                    
                    // The whole entry is held in memory; prefix bytes after the name stay zero.
                    byte[] target_srcfile = new byte[file_lengths[docCounter]];

                    byte[] filename = Encoding.Default.GetBytes(srcFileName);
                    // The encoded name is copied to the start of the prefix. A name longer than
                    // the prefix does not fit and makes Array.Copy throw.
                    Array.Copy(filename, target_srcfile, filename.Length);

                    // 写入每个文件内容
                    byte[] flv_file_data = flvBr.ReadBytes((int)flvFs.Length);

                    // File content starts exactly at FILE_HEADER_LENGTH, right after the prefix.
                    Array.Copy(flv_file_data, 0, /* begin position of the source array */
                                             target_srcfile, (int)FILE_HEADER_LENGTH, /* begin position of the target array */
                                             flvFs.Length);
                    // Masks the prefix and content alike. Byte j is XORed with keys[j % 19], so
                    // the key cycle repeats every 19 bytes; byte 19 reuses keys[0].
                    for (int j = 0; j < file_lengths[docCounter]; j++)
                    {
                        target_srcfile[j] ^= keys[j % 19];
                    }

                    // The CRC is computed over the masked bytes, so a reader checks it before
                    // unmasking.
                    zssCrc32 crc = new zssCrc32();
                    crc.Crc(target_srcfile);

                    crc_codes[docCounter] = crc.crc;
                    // Moves the running offset past this entry so the next entry starts right
                    // after it.
                    fileOffset += file_lengths[docCounter];

                    dataBw.Write(target_srcfile);

                    flvBr.Close();
                    flvFs.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // Any failure reading or processing a file is logged and rethrown, so Sync
                    // stops and the output file stays incomplete.
                    throw e;
                }

                docCounter++;
            }

            // The scratch file must be closed before it is reopened below for copying.
            dataBw.Close();
            dataFs.Close();
            #endregion

            //计算头文件的编码
            for (int k = 0; k < docsNum; k++)
            {
                // Tables are written as all offsets, then all lengths, then all CRCs, not
                // interleaved per file.
                des_file_bWriter.Write(file_offsets[k]);
            }

            for (int k = 0; k < docsNum; k++)
            {
                des_file_bWriter.Write(file_lengths[k]);
            }
            for (int k = 0; k < docsNum; k++)
            {
                des_file_bWriter.Write(crc_codes[k]);
            }

            // Reads back everything written so far, the fixed header plus the tables, to hash it.
            des_file_stream.Seek(0, SeekOrigin.Begin);
            int length = (int)des_file_stream.Length;
            byte[] md5_data = new byte[length];
            des_file_stream.Read(md5_data, 0, length);
            MD5 md5_2 = MD5.Create();

            // The MD5 covers the header and tables but not the entry data that follows.
            byte[] md5_2code = md5_2.ComputeHash(md5_data);

            des_file_stream.Seek(0, SeekOrigin.End);
            // The 16-byte hash sits right after the tables, which is the +16 counted into the
            // first offset.
            des_file_stream.Write(md5_2code, 0, 16);

            #region append file data to the target file
            des_file_stream.Seek(0, SeekOrigin.End);

            // Copies the scratch data using the header-sized buffer as its chunk size.
            FileStream fr = new FileStream(jpgData, FileMode.Open);
            // Number of full chunks, e.g. 1000 bytes of data with a 300-byte header gives 3 chunks
            // of 300.
            int len = (int)fr.Length / length;
            for (int i = 0; i < len; i++)
            {
                fr.Read(md5_data, 0, length);
                des_file_stream.Write(md5_data, 0, length);
            }

            // Remaining bytes after the full chunks, e.g. 1000 % 300 = 100, copied in one final
            // read.
            length = (int)fr.Length % length;
            if (0 != length)
            {
                fr.Read(md5_data, 0, length);
                des_file_stream.Write(md5_data, 0, length);
            }

            fr.Close();
            #endregion

            // Both writer and stream are closed here, so the output file is complete before it is
            // zipped.
            des_file_bWriter.Close();
            des_file_stream.Close();

            // 压缩文档
            this.appzip = Path.GetDirectoryName(ufa.des_file_name) + "\\" + Path.GetFileNameWithoutExtension(ufa.des_file_name) + ".zip";
            // When zipping runs, only the zip remains because the unzipped output file is deleted
            // afterwards.
            if (ufa.needZiped)
            {
                //将生成的加密文档用相同的文件名压缩成zip
                ZipClass zcp = new ZipClass();
                // Level 6 is passed to ZipClass.ZipFile along with the source and zip paths.
                zcp.ZipFile(ufa.des_file_name, appzip, 6);
                //删除原来的加密文件
                File.Delete(ufa.des_file_name);
            }
        }

        #region Mail Send

        /// <summary>
        /// get or set the smtp host addresss
        /// </summary>
        public string SmtpHost
        {
            get
            {
                return this._smtpAddr;
            }
            set
            {
                // Empty or null values are ignored, so a blank setting never clears the host.
                if (!string.IsNullOrEmpty(value))
                {
                    this._smtpAddr = value;
                }
            }
        }

        /// <summary>
        /// get or set the smpt server's port.
        /// 
        /// default is 25
        /// </summary>
        public int SmtpPort
        {
            get
            {
                return this._smtpPort;
            }
            set
            {
                // Zero is ignored, so an unset port keeps the current value.
                if (value != 0)
                {
                    this._smtpPort = value;
                }
            }
        }

        /// <summary>
        /// get or set the login user name of the smtp server
        /// </summary>
        public string SmtpUsername
        {
            get
            {
                return this._smtpUserName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._smtpUserName = value;
                }
            }
        }

        /// <summary>
        /// get or set the login password of the smtp server
        /// </summary>
        public string SmtpPassword
        {
            get
            {
                return this._smtpUserPwd;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._smtpUserPwd = value;
                }
            }
        }

        /// <summary>
        /// the mail sender, default it is the smtp user name
        /// </summary>
        public string MailFrom
        {
            get
            {
                // Falls back to the SMTP user name when no sender was set.
                if (!string.IsNullOrEmpty(this._mailFrom))
                {
                    return this._mailFrom;
                }

                return this.SmtpUsername;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._mailFrom = value;
                }
            }
        }

        /// <summary>
        /// the mail subject, you can specify it directly,
        /// otherwise the subject of file will be used.
        /// </summary>
        public string MailSubject
        {
            get
            {
                if (!string.IsNullOrEmpty(this._mailSubject))
                {
                    return this._mailSubject;
                }

                // Falls back to the subject built by Sync; before Sync this is empty.
                return this.subject;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._mailSubject = value;
                }
            }
        }

        /// <summary>
        /// the mail body, you can specifiy it directly, 
        /// otherwise the body of the file will be used
        /// </summary>
        public string MailBody
        {
            get
            {
                if (!string.IsNullOrEmpty(this._mailBody))
                {
                    return this._mailBody;
                }

                // Falls back to the body built by Sync, so the mail describes the restrictions
                // when no body was given.
                return this.body;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._mailBody = value;
                }
            }
        }

        /// <summary>
        /// [重载]
        /// 发送邮件(不会自动删除生成的文件)
        /// 
        /// 邮件的信息将取自文件中，包括邮件的主题和信件内容，
        /// 失败则引发异常
        /// 
        /// 邮件服务器的信息需要使用本类的属性进行设置，包括stmp host等
        /// </summary>
        /// <param name="receiver">the arrayList contain the receiver's addresses.</param>
        public void SendMailOut(List<String> receiver)
        {
            // 准备收件人
            this.appzip = Path.GetDirectoryName(ufa.des_file_name) + "\\" + Path.GetFileNameWithoutExtension(ufa.des_file_name) + ".zip";
            // If Sync did not zip, the zip is made now; the output file itself is kept in that
            // case.
            if (!ufa.needZiped)
            {
                ZipClass zcl = new ZipClass();
                zcl.ZipFile(ufa.des_file_name, appzip, 6);
            }

            // Marking it zipped keeps a later call from zipping again.
            ufa.needZiped = true;

            ufa.MailReceivers = receiver;

            // Passes the computed zip path to the private overload, which sends only when
            // needMailOut is set.
            this.SendMailOut(appzip);
        }

        /// <summary>
        /// send the mail out, if it can not finished, exceptions would
        /// be thrown out.
        /// </summary>
        /// <param name="appzip">the target file which will be sent.</param>
        private void SendMailOut(string appzip)
        {
            // Returns without sending when mailing is off, though the zip has already been made by
            // the caller.
            if (!ufa.needMailOut)
            {
                return ;
            }

            //发送邮件
            SmtpClient sc = new SmtpClient(this.SmtpHost, this.SmtpPort);
            // Sends over the network with the given credentials and SSL, never with the logged-in
            // user's credentials.
            sc.UseDefaultCredentials = false;
            sc.DeliveryMethod = SmtpDeliveryMethod.Network;
            sc.EnableSsl = true;
            sc.Credentials = new System.Net.NetworkCredential(this.SmtpUsername, SmtpPassword);

            // An empty receiver list throws here, before any message is built.
            if (ufa.MailReceivers.Count < 1)
            {
                throw new Exception("没有指定收件人");
            }

            // The first receiver goes into the MailMessage constructor and the rest are added to
            // To.
            String mailTo = ufa.MailReceivers[0];

            MailMessage mm = new MailMessage(this.MailFrom, mailTo);
            for (int i = 1; i < ufa.MailReceivers.Count; i++)
            {
                mm.To.Add(ufa.MailReceivers[i]);
            }

            // The zip is attached by path, so it must exist when this runs.
            Attachment att = new Attachment(appzip);
            mm.Attachments.Add(att);

            mm.Subject = MailSubject;
            mm.SubjectEncoding = System.Text.Encoding.UTF8; // 防止乱码
            mm.Body = MailBody;
            mm.BodyEncoding = System.Text.Encoding.UTF8; // 防止乱码
            mm.IsBodyHtml = false;
            mm.Priority = System.Net.Mail.MailPriority.High;
            // Disposes both client and message after sending, which also releases the attachment
            // file.
            using (sc)
            using (mm)
            {
                sc.Send(mm);
            }
        }

        #endregion

        /// <summary>
        /// Has no body; Sync already closes its streams.
        /// </summary>
        public void CloseFile()
        {
        }

        /// <summary>
        /// Closes any streams still referenced when the object is collected. Errors are swallowed,
        /// because exceptions must not escape a finalizer.
        /// </summary>
        ~UDIGFileWriter2()
        {
            try
            {
                // After a normal Sync the fields still point at closed streams; closing them again
                // has no effect.
                if (this.des_file_stream != null)
                {
                    this.des_file_stream.Close();
                    this.des_file_stream = null;
                }

                if (this.des_file_bWriter != null)
                {
                    this.des_file_bWriter.Close();
                    this.des_file_bWriter = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Extension name for output files.
        /// </summary>
        public static readonly string OUTPUT_FILE_Extension = ".udig";
        /// <summary>
        /// Base directory of the running application, used to place the scratch data file.
        /// </summary>
        public static string EXE_PATH = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Shared cache folder that Create deletes and recreates; it is static, so every instance
        /// uses the same folder.
        /// </summary>
        public static string JPG_CACHE_DIR = AppDomain.CurrentDomain.BaseDirectory + "temp\\";
    }

    /// <summary>
    /// Holds the program name shared across the library.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// the program_name
        /// </summary>
        public static string program_name = "示例文档外发控制管理系统";
    }

    /// <summary>
    /// Gets the current time from a TCP daytime service, returning a fixed fallback date on any
    /// failure.
    /// </summary>
    public class NetWorkTime
    {
        /// <summary>
        /// When set, Now reads the time from this daytime server only, in place of the NIST list
        /// and port 13.
        /// </summary>
        public static System.Net.IPEndPoint TIME_SERVER = null;

        public static System.DateTime Now
        {
            get
            {
                // Fallback value returned when no server answers or the reply cannot be parsed.
                System.DateTime local = new System.DateTime(2012, 1, 2);
                try
                {
                    string[,] timeServers = new string[14, 2];
                    // Visiting order over the server table: attempt i connects to the address at
                    // timeServers[order[i], 1].
                    int[] order = new int[] { 2, 3, 4, 8, 9, 6, 11, 5, 10, 0, 1, 7, 12 };
                    timeServers[0, 0] = "time-a.nist.gov";
                    timeServers[0, 1] = "129.6.15.28";
                    timeServers[1, 0] = "time-b.nist.gov";
                    timeServers[1, 1] = "129.6.15.29";
                    timeServers[2, 0] = "time-a.timefreq.bldrdoc.gov";
                    timeServers[2, 1] = "132.163.4.101";
                    timeServers[3, 0] = "time-b.timefreq.bldrdoc.gov";
                    timeServers[3, 1] = "132.163.4.102";
                    timeServers[4, 0] = "time-c.timefreq.bldrdoc.gov";
                    timeServers[4, 1] = "132.163.4.103";
                    timeServers[5, 0] = "utcnist.colorado.edu";
                    timeServers[5, 1] = "128.138.140.44";
                    timeServers[6, 0] = "time.nist.gov";
                    timeServers[6, 1] = "192.43.244.18";
                    timeServers[7, 0] = "time-nw.nist.gov";
                    timeServers[7, 1] = "131.107.1.10";
                    timeServers[8, 0] = "nist1.symmetricom.com";
                    timeServers[8, 1] = "69.25.96.13";
                    timeServers[9, 0] = "nist1-dc.glassey.com";
                    timeServers[9, 1] = "216.200.93.8";
                    timeServers[10, 0] = "nist1-ny.glassey.com";
                    timeServers[10, 1] = "208.184.49.9";
                    timeServers[11, 0] = "nist1-sj.glassey.com";
                    timeServers[11, 1] = "207.126.98.204";
                    timeServers[12, 0] = "nist1.aol-ca.truetime.com";
                    timeServers[12, 1] = "207.200.81.113";
                    timeServers[13, 0] = "nist1.aol-va.truetime.com";
                    timeServers[13, 1] = "64.236.96.53";
                    // Uses the standard daytime port 13 unless TIME_SERVER gives its own port.
                    int port = TIME_SERVER == null ? 13 : TIME_SERVER.Port;
                    string hostAddress;
                    byte[] buffer = new byte[1024];
                    int availableLength = 0;
                    System.Net.Sockets.TcpClient tc = null;
                    string strData = "";
                    // Up to 13 attempts across the list, or exactly one when TIME_SERVER is set.
                    for (int i = 0; i < (TIME_SERVER == null ? 13 : 1); i++)
                    {
                        // Connects by the IP column of the table, so no DNS lookup is needed.
                        hostAddress = TIME_SERVER == null ? timeServers[order[i], 1] : TIME_SERVER.Address.ToString();
                        try
                        {
                            tc = new System.Net.Sockets.TcpClient();
                            tc.Connect(hostAddress, port);
                            System.Net.Sockets.NetworkStream networkStream = tc.GetStream();
                            // Takes one read of up to 1024 bytes, which assumes the whole reply
                            // arrives in that read.
                            availableLength = networkStream.Read(buffer, 0, buffer.Length);
                            tc.Close();
                            // The reply is decoded as ASCII and trimmed; an empty reply moves on
                            // to the next server.
                            strData = System.Text.Encoding.ASCII.GetString(buffer, 0, availableLength).Trim();
                            if (strData.Length != 0)
                            {
                                break;
                            }
                            System.Console.WriteLine("[DEBUG]Get NULL data.");
                        }
                        catch (System.Exception ex)
                        {
                            // Connection or read errors are logged and the loop moves on to the
                            // next server.
                            System.Console.WriteLine("[DEBUG][EXCEPTION]" + ex.Message);
                            if (tc != null)
                                tc.Close();
                        }
                    }
                    char[] separator = new char[] { ' ' };
                    // Splits the reply on spaces; the second and third tokens are taken as date
                    // and time.
                    string[] date = strData.Split(separator);
                    // If every server failed, strData is empty, Split gives one element, and
                    // date[1] throws, which the outer catch turns into the fallback value.
                    local = DateTime.Parse(date[1] + " " + date[2]);
                    // The parsed time is treated as UTC and converted to the local time zone.
                    local = TimeZone.CurrentTimeZone.ToLocalTime(local);
                    return local;
                }
                catch
                {
                    return local;
                }
            }
        }
    }

    /// <summary>
    /// 文件类型帮助类
    /// 
    /// 主要用于识别用户输入的文件的类型
    /// </summary>
    public class FileTypesHelper
    {
        /// <summary>
        /// get forbidden type of the file
        /// </summary>
        /// <param name="fileName">the file to obtained type information</param>
        /// <returns>return</returns>
        public static NORVOBEXFileTypes GetFileType(string fileName)
        {
            // Checks run in the order PPT, PDF, Word, Image, Excel, and the first match wins.
            if (FileTypesHelper.IsPPT(fileName))
            {
                return NORVOBEXFileTypes.PPT;
            }
            else if (FileTypesHelper.IsPDF(fileName))
            {
                return NORVOBEXFileTypes.PDF;
            }
            else if (FileTypesHelper.IsWord(fileName))
            {
                return NORVOBEXFileTypes.Word;
            }
            else if (FileTypesHelper.IsImage(fileName))
            {
                return NORVOBEXFileTypes.Image;
            }
            else if (FileTypesHelper.IsExcel(fileName))
            {
                return NORVOBEXFileTypes.Excel;
            }

            return NORVOBEXFileTypes.None;
        }

        /// <summary>
        /// check the file if it be forbidden to create a new file for sending out.
        /// </summary>
        /// <param name="fileName">the file being about to check</param>
        /// <returns></returns>
        public static bool IsFileCanSendOut(string fileName)
        {
            // Only files with a recognised extension may be sent out; anything classed None is
            // rejected.
            if (NORVOBEXFileTypes.None == FileTypesHelper.GetFileType(fileName))
            {
                return false;
            }

            return true;
        }

        #region private properties
        /// <summary>
        /// Suffixes matched with a culture-aware, case-insensitive EndsWith, e.g. "photo.JPG"
        /// matches ".jpg".
        /// </summary>
        private static readonly string[] imageExts = new string[] { ".bmp", ".dib", ".jpeg", ".jpg", ".jpe", ".jfif", ".gif", ".png", ".tif", ".tiff" };
        private static readonly string[] pdfExts = new string[] { ".pdf" };
        /// <summary>
        /// An entry without a leading dot matches any name ending in those letters, e.g.
        /// "book.xlsx" matches "xlsx".
        /// </summary>
        private static readonly string[] excelExts = new string[] { ".xls", "xlsx" };
        private static readonly string[] pptExts = new string[] { ".ppt", "pptx" };
        private static readonly string[] wordExts = new string[] { ".doc", "docx" };

        /// <summary>
        /// 检查文件是否是PPT
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <returns></returns>
        public static bool IsPPT(string fileName)
        {
            return FileTypesHelper.HasExts(fileName, FileTypesHelper.pptExts);
        }

        /// <summary>
        /// 检查文件是否是word文件
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <returns></returns>
        public static bool IsWord(string fileName)
        {
            return FileTypesHelper.HasExts(fileName, FileTypesHelper.wordExts);
        }

        /// <summary>
        /// 检查文件是否是excel文件
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <returns></returns>
        public static bool IsExcel(string fileName)
        {
            return FileTypesHelper.HasExts(fileName, FileTypesHelper.excelExts);
        }

        /// <summary>
        /// 检查文件是否是pdf文件
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <returns></returns>
        public static bool IsPDF(string fileName)
        {
            return FileTypesHelper.HasExts(fileName, FileTypesHelper.pdfExts);
        }

        /// <summary>
        /// 检查文件是否是图片类(jpg，jpeg，bmp等)
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <returns></returns>
        public static bool IsImage(string fileName)
        {
            return FileTypesHelper.HasExts(fileName, FileTypesHelper.imageExts);
        }

        /// <summary>
        /// 检查文件是否具有exts中的后缀名
        /// </summary>
        /// <param name="fileName">the file to be checked</param>
        /// <param name="exts">the suffix of the file in list</param>
        /// <returns></returns>
        public static bool HasExts(string fileName, string[] exts)
        {
            foreach (String ext in exts)
            {
                // Pure suffix test on the name; file contents are never inspected, and an empty
                // list returns false.
                if (fileName.EndsWith(ext, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// 文档的类型 
    /// </summary>
    public enum NORVOBEXFileTypes
    {
        /// <summary>
        /// Returned by GetFileType when no extension list matches.
        /// </summary>
        None,
        PDF,
        Word,
        PPT,
        Image,
        Excel,
        PostScript
    }

    /// <summary>
    /// 文档外发控制中的绑定类型
    /// </summary>
    public enum BindTypes : byte
    {
        /// <summary>
        /// These values match the bind_type byte that Sync writes into the header.
        /// </summary>
        None = 0,
        USB = 1,
        COMP = 2,
        USB_AND_COMP = 3
    }

    /// <summary>
    /// 文档信息
    /// </summary>
    public struct FileInfos
    {
        /// <summary>
        /// 文件路径的最大长度
        /// </summary>
        public static uint MAX_FILEPATH_LENGTH = 1024;

        /// <summary>
        /// 文件名称的最大长度
        /// </summary>
        public static uint MAX_FILENAME_LENGTH = 256;

        /// <summary>
        /// 文件名称
        /// </summary>
        public string fileName;

        /// <summary>
        /// 文件的原始数据
        /// </summary>
        public byte[] fileData;
    }
}
