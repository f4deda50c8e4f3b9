/*
 * Holds the settings for producing a protected file: an access time window, user name and
 * password, a mark, an open-count limit, computer or USB binding, read-only and print flags,
 * compression, and mail delivery. The two binding setters hash a raw identifier into a masked
 * 16-byte digest and set the matching binding flag.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace NORVOBEXLib2
{
	internal struct UDIGFileArgus
	{
		public bool hadAccessTimeLimit;

		public int from_year;

		public int from_month;

		public int from_day;

		public int from_hour;

		public int from_min;

		public int to_year;

		public int to_month;

		public int to_day;

		public int to_hour;

		public int to_min;

		public bool hadPasswdLimit;

		public string userName;

		public string passwd;

		public bool hadMark;

		public string mark;

		public BindTypes bindType;

		public byte[] bindData;

		private byte[] compData;

		private byte[] usbData;

		public bool hadOpenTimesLimit;

		public int numberOfOpenTimes;

		public string des_file_name;

		public string ower_sign;

		public bool needZiped;

		public byte version;

		public bool isReadOnly;

		public bool CanPrint;

		public bool needMailOut;

		public List<string> MailReceivers;

		public string SmtpHost;

		public int SmtpPort;

		public string SmtpUserName;

		public string SmtpPassword;

		public string MailSubject;

		public string MailFrom;

		public string MailBody;

		public bool IsBindComputer { get; set; }

		public string ComputerMacaddress
		{
			set
			{
				// A null value or any hashing failure is swallowed, leaving compData and
				// IsBindComputer as they were.
				try
				{
					MD5 md5 = MD5.Create();
					compData = md5.ComputeHash(Encoding.Default.GetBytes(value));
					// MD5 gives exactly 16 bytes, so the loop XORs every byte with 103. Because
					// Encoding.Default is used, the input bytes depend on the system code page.
					for (int i = 0; i < 16; i++)
					{
						compData[i] ^= 103;
					}
					IsBindComputer = true;
				}
				catch
				{
				}
			}
		}

		public byte[] ComputerBindData
		{
			get
			{
				return compData;
			}
			set
			{
				compData = value;
			}
		}

		public bool IsBindUSBDisk { get; set; }

		public string UsbSerialNumber
		{
			set
			{
				// This works the same way as ComputerMacaddress, but fills usbData and
				// IsBindUSBDisk.
				try
				{
					MD5 md5 = MD5.Create();
					usbData = md5.ComputeHash(Encoding.Default.GetBytes(value));
					for (int i = 0; i < 16; i++)
					{
						usbData[i] ^= 103;
					}
					IsBindUSBDisk = true;
				}
				catch
				{
				}
			}
		}

		public byte[] UsbBindData
		{
			get
			{
				return usbData;
			}
			set
			{
				usbData = value;
			}
		}

		public string[] Files { get; set; }
	}
}
