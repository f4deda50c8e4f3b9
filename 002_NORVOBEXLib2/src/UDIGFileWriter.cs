/*
 * Packs a set of input files into one container file and can then zip and mail it. Files are
 * registered in a path-to-name map. Sync then writes a fixed header of access options read from
 * ufa, a random key, per-entry offset, length and CRC tables, and an MD5 of all that, and appends
 * the XOR-scrambled entries staged in a temporary file. Sync also builds the default mail subject
 * and body that the Mail* properties fall back to, so it must run before SendMailOut.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;

namespace NORVOBEXLib2
{
	internal class UDIGFileWriter
	{
		public static readonly string OUTPUT_FILE_Extension = ".udig";

		/// <summary>
		/// Size of the fixed name area at the start of every entry; the entry's content begins at
		/// this byte.
		/// </summary>
		private readonly uint FILE_HEADER_LENGTH = FileInfos.MAX_FILEPATH_LENGTH;

		public static string EXE_PATH = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>
		/// Static, so setting CacheFolder changes it for every instance.
		/// </summary>
		public static string JPG_CACHE_DIR = AppDomain.CurrentDomain.BaseDirectory + "temp\\";

		/// <summary>
		/// Staging file for scrambled entries; Sync deletes and recreates it on each run.
		/// </summary>
		private string jpgData = EXE_PATH + "\\jpgData";

		/// <summary>
		/// Maps source path to stored entry name; adding a path again replaces its earlier name, so
		/// each path is packed once.
		/// </summary>
		private readonly Dictionary<string, string> _documents = new Dictionary<string, string>();

		public string body = "";

		public string subject = "";

		private UDIGFileArgus ufa;

		private FileStream des_file_stream;

		private BinaryWriter des_file_bWriter;

		private byte[] keys;

		/// <summary>
		/// Path of the .zip beside the output file, set by Sync and by SendMailOut.
		/// </summary>
		private string appzip = "";

		private string _smtpAddr = "smtp.163.com";

		private int _smtpPort = 25;

		private string _smtpUserName = "sender@mail.example";

		private string _smtpUserPwd = "<SMTP_PASSWORD>";

		private string _mailFrom = string.Empty;

		private string _mailSubject = string.Empty;

		private string _mailBody = string.Empty;

		public string CacheFolder
		{
			get
			{
				return JPG_CACHE_DIR;
			}
			set
			{
				JPG_CACHE_DIR = value;
			}
		}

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

		public string ZipFile
		{
			get
			{
				return appzip;
			}
		}

		/// <summary>
		/// Setters in this group ignore null, empty or zero input and keep the earlier value.
		/// </summary>
		public string SmtpHost
		{
			get
			{
				return _smtpAddr;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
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

		public string SmtpUsername
		{
			get
			{
				return _smtpUserName;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_smtpUserName = value;
				}
			}
		}

		public string SmtpPassword
		{
			get
			{
				return _smtpUserPwd;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_smtpUserPwd = value;
				}
			}
		}

		/// <summary>
		/// Falls back to SmtpUsername when no sender was set.
		/// </summary>
		public string MailFrom
		{
			get
			{
				if (!string.IsNullOrEmpty(_mailFrom))
				{
					return _mailFrom;
				}
				return SmtpUsername;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_mailFrom = value;
				}
			}
		}

		/// <summary>
		/// Falls back to the subject built by Sync, so it stays empty until Sync runs.
		/// </summary>
		public string MailSubject
		{
			get
			{
				if (!string.IsNullOrEmpty(_mailSubject))
				{
					return _mailSubject;
				}
				return subject;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_mailSubject = value;
				}
			}
		}

		public string MailBody
		{
			get
			{
				if (!string.IsNullOrEmpty(_mailBody))
				{
					return _mailBody;
				}
				return body;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_mailBody = value;
				}
			}
		}

		public void ClearFiles()
		{
			_documents.Clear();
		}

		public void AddFile(string filePath, string fileName)
		{
			_documents[filePath] = fileName;
		}

		/// <summary>
		/// Entry names are bare file names, so two paths with the same file name give two entries
		/// with equal names.
		/// </summary>
		public void AddFiles(string[] filePath)
		{
			foreach (string path in filePath)
			{
				_documents[path] = Path.GetFileName(path);
			}
		}

		public void Sync()
		{
			int count = _documents.Count;
			body = "您好!\r\n    该文件共有" + $"{count}个文档；\r\n";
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
			// Binding is stored as one byte: 0 for any carrier, 1 for USB, 2 for a computer.
			byte bindFlag = 0;
			if (ufa.bindType == BindTypes.USB)
			{
				bindFlag = 1;
				body += "    该文档只能在指定的USB盘上阅读；\r\n";
			}
			else if (ufa.bindType == BindTypes.COMP)
			{
				bindFlag = 2;
				body += "    该文档只能在指定的计算机上阅读；\r\n";
			}
			else
			{
				body += "    该文档可以在任何载体上阅读；\r\n";
			}
			byte passwdFlag = 0;
			if (ufa.hadPasswdLimit)
			{
				passwdFlag = 1;
				body += "    阅读该文档需要密码，";
				body = !string.IsNullOrEmpty(ufa.userName) ? body + "用户名为" + ufa.userName + " " : body;
				body = body + "密码为" + ufa.passwd + "；\r\n";
			}
			byte markFlag = 0;
			if (ufa.hadMark)
			{
				markFlag = 1;
			}
			byte timeLimitFlag = 0;
			if (ufa.hadAccessTimeLimit)
			{
				timeLimitFlag = 1;
				body = body + "    该文档有阅读时间限制，从" + string.Format("授权时间：从{0}年{1}月{2}日{3}时{4}分 到{5}年{6}月{7}日{8}时{9}分", from_year, from_month, from_day, from_hour, from_min, to_year, to_month, to_day, to_hour, to_min) + "。\r\n";
			}
			byte openTimesFlag = 0;
			int numberOfOpenTimes = 0;
			if (ufa.hadOpenTimesLimit)
			{
				openTimesFlag = 1;
				numberOfOpenTimes = ufa.numberOfOpenTimes;
			}
			// Ends as 1 or 0 depending on isReadOnly; the starting 1 is always overwritten.
			byte readOnlyFlag = 1;
			if (ufa.isReadOnly)
			{
				readOnlyFlag = 1;
			}
			else
			{
				readOnlyFlag = 0;
			}
			var reserved = new byte[15];
			byte[] ownerSign = new byte[50];
			// Owner text is encoded with Encoding.Default and cut to 50 bytes: a 60-byte name
			// keeps its first 50 bytes, and a shorter one leaves zero padding.
			if (ufa.ower_sign != null && ufa.ower_sign != string.Empty)
			{
				byte[] ownerBytes = Encoding.Default.GetBytes(ufa.ower_sign);
				Array.Copy(ownerBytes, ownerSign, (ownerBytes.Length <= 50) ? ownerBytes.Length : 50);
				body = body + "    文档所有者为" + ufa.ower_sign + "。如程序不能执行，请先下载安装微软的.Net Frame\r\n";
			}
			body = body + "    " + DateTime.Now.ToString();
			byte[] passwdHash = new byte[16];
			// Stays 16 zero bytes when there is no password, so the header keeps its size;
			// otherwise it is the MD5 of userName followed by passwd.
			if (ufa.hadPasswdLimit)
			{
				string credentials = ufa.userName + ufa.passwd;
				MD5 md5 = MD5.Create();
				passwdHash = md5.ComputeHash(Encoding.Default.GetBytes(credentials));
			}
			byte[] markData = new byte[40];
			if (ufa.hadMark)
			{
				byte[] markBytes = Encoding.Default.GetBytes(ufa.mark);
				Array.Copy(markBytes, markData, (markBytes.Length <= 40) ? markBytes.Length : 40);
			}
			uint headerField = 0u;
			// FileMode.Create truncates an existing output file.
			des_file_stream = new FileStream(ufa.des_file_name, FileMode.Create, FileAccess.ReadWrite);
			des_file_bWriter = new BinaryWriter(des_file_stream);
			subject = "来自 " + ufa.ower_sign + " 的邮件";
			// The field order and sizes below form the header layout a reader must match: a zero
			// uint, ten Int32 date parts, the entry count, version, five flag bytes, the open
			// count, then fixed-size byte blocks.
			des_file_bWriter.Write(headerField);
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
			des_file_bWriter.Write(count);
			des_file_bWriter.Write(ufa.version);
			des_file_bWriter.Write(timeLimitFlag);
			des_file_bWriter.Write(bindFlag);
			des_file_bWriter.Write(passwdFlag);
			des_file_bWriter.Write(markFlag);
			des_file_bWriter.Write(openTimesFlag);
			des_file_bWriter.Write(numberOfOpenTimes);
			// A null bindData is written as 16 zero bytes so that later fields keep their offsets.
			if (ufa.bindData == null)
			{
				ufa.bindData = new byte[16];
			}
			des_file_bWriter.Write(ufa.bindData);
			des_file_bWriter.Write(passwdHash);
			des_file_bWriter.Write(markData);
			des_file_bWriter.Write(ownerSign);
			des_file_bWriter.Write(readOnlyFlag);
			des_file_bWriter.Write(reserved);
			// Fresh random bytes on every run, written into the header just before the tables; the
			// entries are scrambled with them.
			keys = new byte[20];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(keys);
			}
			des_file_bWriter.Write(keys);
			var offsets = new uint[count];
			var lengths = new uint[count];
			var crcs = new uint[count];
			// Entry data starts after the header, three uint tables of count entries each, and the
			// 16-byte MD5; with count 2 this adds 2*4*3+16 = 40 bytes to the header length.
			var offset = (uint)des_file_stream.Length;
			offset += (uint)(count * 4 * 3 + 16);
			File.Delete(jpgData);
			var jpgStream = new FileStream(jpgData, FileMode.Create, FileAccess.Write);
			var jpgWriter = new BinaryWriter(jpgStream);
			int index = 0;
			foreach (var filePath in _documents.Keys)
			{
				try
				{
					var fileName = _documents[filePath];
					var input = new FileStream(filePath, FileMode.Open, FileAccess.Read);
					var binaryReader = new BinaryReader(input);
					offsets[index] = offset;
					// Each entry is the name area plus the file content, so a 100-byte file yields
					// 100 + FILE_HEADER_LENGTH bytes.
					lengths[index] = (uint)input.Length + FILE_HEADER_LENGTH;
					var buffer = new byte[lengths[index]];
					byte[] nameBytes = Encoding.Default.GetBytes(fileName);
					// The encoded name must fit in FILE_HEADER_LENGTH bytes or Array.Copy throws;
					// the rest of the name area stays zero.
					Array.Copy(nameBytes, buffer, nameBytes.Length);
					var content = binaryReader.ReadBytes((int)input.Length);
					Array.Copy(content, 0L, buffer, FILE_HEADER_LENGTH, input.Length);
					// XOR with keys[i % 19]: byte 19 uses keys[0] again, so only the first 19 key
					// bytes are applied.
					for (var i = 0; i < lengths[index]; i++)
					{
						buffer[i] ^= keys[i % 19];
					}
					// The CRC is taken over the scrambled bytes, not the original content.
					var zssCrc = new zssCrc32();
					zssCrc.Crc(buffer);
					crcs[index] = zssCrc.crc;
					offset += lengths[index];
					jpgWriter.Write(buffer);
					binaryReader.Close();
					input.Close();
				}
				catch (Exception ex)
				{
					// Failures are logged and rethrown, which ends Sync.
					Console.WriteLine(ex.Message);
					throw ex;
				}
				index++;
			}
			jpgWriter.Close();
			jpgStream.Close();
			// The tables are written after the loop because offsets, lengths and CRCs are only
			// known once every file has been read.
			for (int k = 0; k < count; k++)
			{
				des_file_bWriter.Write(offsets[k]);
			}
			for (int k = 0; k < count; k++)
			{
				des_file_bWriter.Write(lengths[k]);
			}
			for (int k = 0; k < count; k++)
			{
				des_file_bWriter.Write(crcs[k]);
			}
			// The MD5 covers everything written so far, meaning the header, key and tables, but
			// not the entry data.
			des_file_stream.Seek(0L, SeekOrigin.Begin);
			var length = (int)des_file_stream.Length;
			var data = new byte[length];
			des_file_stream.Read(data, 0, length);
			var fileMd5 = MD5.Create();
			var hash = fileMd5.ComputeHash(data);
			des_file_stream.Seek(0L, SeekOrigin.End);
			des_file_stream.Write(hash, 0, 16);
			des_file_stream.Seek(0L, SeekOrigin.End);
			// Staged entries are appended in chunks that reuse data, whose size is the
			// header-plus-tables length; for example, a 300-byte header and 700 staged bytes give
			// two 300-byte chunks and a 100-byte remainder.
			var jpgInput = new FileStream(jpgData, FileMode.Open);
			var chunks = (int)jpgInput.Length / length;
			for (int j = 0; j < chunks; j++)
			{
				jpgInput.Read(data, 0, length);
				des_file_stream.Write(data, 0, length);
			}
			length = (int)jpgInput.Length % length;
			if (length != 0)
			{
				jpgInput.Read(data, 0, length);
				des_file_stream.Write(data, 0, length);
			}
			jpgInput.Close();
			des_file_bWriter.Close();
			des_file_stream.Close();
			// When needZiped is set, the zip replaces the container, which is deleted.
			appzip = Path.GetDirectoryName(ufa.des_file_name) + "\\" + Path.GetFileNameWithoutExtension(ufa.des_file_name) + ".zip";
			if (ufa.needZiped)
			{
				var zipProvider = new ZipClass();
				zipProvider.ZipFile(ufa.des_file_name, appzip, 6);
				File.Delete(ufa.des_file_name);
			}
		}

		/// <summary>
		/// Zips the output now if Sync did not, marks it as zipped, stores the receivers and mails
		/// the zip; nothing is sent unless needMailOut is set.
		/// </summary>
		public void SendMailOut(List<string> receiver)
		{
			appzip = Path.GetDirectoryName(ufa.des_file_name) + "\\" + Path.GetFileNameWithoutExtension(ufa.des_file_name) + ".zip";
			if (!ufa.needZiped)
			{
				var zipProvider = new ZipClass();
				zipProvider.ZipFile(ufa.des_file_name, appzip, 6);
			}
			ufa.needZiped = true;
			ufa.MailReceivers = receiver;
			SendMailOut(appzip);
		}

		/// <summary>
		/// Sends one mail over SSL with the zip attached; the first receiver is passed to the
		/// constructor and the rest are added to To.
		/// </summary>
		private void SendMailOut(string appzip)
		{
			if (ufa.needMailOut)
			{
				var smtpClient = new SmtpClient(SmtpHost, SmtpPort);
				smtpClient.UseDefaultCredentials = false;
				smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
				smtpClient.EnableSsl = true;
				smtpClient.Credentials = new System.Net.NetworkCredential(SmtpUsername, SmtpPassword);
				// An empty receiver list throws before anything is sent.
				if (ufa.MailReceivers.Count < 1)
				{
					throw new Exception("没有指定收件人");
				}
				string firstReceiver = ufa.MailReceivers[0];
				var mailMessage = new MailMessage(MailFrom, firstReceiver);
				for (int i = 1; i < ufa.MailReceivers.Count; i++)
				{
					mailMessage.To.Add(ufa.MailReceivers[i]);
				}
				var attachment = new Attachment(appzip);
				mailMessage.Attachments.Add(attachment);
				mailMessage.Subject = MailSubject;
				mailMessage.SubjectEncoding = Encoding.UTF8;
				mailMessage.Body = MailBody;
				mailMessage.BodyEncoding = Encoding.UTF8;
				mailMessage.IsBodyHtml = false;
				mailMessage.Priority = MailPriority.High;
				// Client and message are both disposed after Send, also when Send throws.
				using (smtpClient)
				using (mailMessage)
				{
					smtpClient.Send(mailMessage);
				}
			}
		}

		public void CloseFile()
		{
		}

		/// <summary>
		/// Closes the output stream and writer if they are still referenced, and swallows every
		/// exception so the finalizer never throws.
		/// </summary>
		~UDIGFileWriter()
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
			catch
			{
			}
		}
	}
}
