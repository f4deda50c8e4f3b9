using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using NORVOBEXLib2;
using NORVOBEXLib2.NORVOBEXWrapper1;
using util;
using Xunit;

namespace Tests
{
    public class NORVOBEXLib2Tests : TempFolderTests
    {
        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// MD5 of the text XORed with 0x67, as the package stores a binding.
        /// </summary>
        internal static byte[] BindHash(string text)
        {
            return MD5.Create().ComputeHash(Encoding.Default.GetBytes(text)).Select(b => (byte)(b ^ 0x67)).ToArray();
        }

        private static byte[] Slice(byte[] data, int offset, int length)
        {
            return data.Skip(offset).Take(length).ToArray();
        }

        [Fact]
        public void GenNORVOBEXFile_writes_each_option_into_the_header_and_each_document_after_it()
        {
            string pdf = Write("a.pdf", "%PDF-1.4 first"), empty = Write("c.doc", ""), jpg = Write("b.jpg", "second document");
            var start = new DateTime(2020, 1, 2, 3, 4, 0);
            var till = new DateTime(2030, 5, 6, 7, 8, 0);
            var args = new GALRALIXFileArgs
            {
                OutputFile = Path.Combine(_dir, "out.galralix"),
                Files = new[] { pdf, empty, jpg },
                HasDateTimeLimit = true, StartTime = start, TillTime = till,
                ComputerMac = "001122334455", UsbSerialNumber = "USB123",
                HasPassword = true, Password = "pw",
                HasWaterMark = true, WaterMark = "mark",
                OwerSign = "owner",
                HasOpenNumLimit = true, OpenNumber = 5,
                IsReadOnly = true, CanPrint = true
            };
            Assert.Equal(0, NORVOBEXWrapper1.GenNORVOBEXFile(args));

            byte[] p = File.ReadAllBytes(args.OutputFile);
            int[] times = Enumerable.Range(0, 10).Select(i => BitConverter.ToInt32(p, 4 + 4 * i)).ToArray();
            Assert.Equal(new[] { 2020, 1, 2, 3, 4, 2030, 5, 6, 7, 8 }, times);
            Assert.Equal(3u, BitConverter.ToUInt32(p, 44));
            Assert.Equal(new byte[] { 19, 1, 3, 1, 1, 1 }, Slice(p, 48, 6));
            Assert.Equal(5, BitConverter.ToInt32(p, 54));
            Assert.Equal(BindHash("USB123"), Slice(p, 58, 16));
            Assert.Equal(BindHash("001122334455"), Slice(p, 74, 16));
            Assert.Equal(MD5.Create().ComputeHash(Encoding.Default.GetBytes("pw")), Slice(p, 90, 16));
            Assert.Equal("mark", Encoding.Default.GetString(Slice(p, 106, 40)).TrimEnd('\0'));
            Assert.Equal("owner", Encoding.Default.GetString(Slice(p, 146, 50)).TrimEnd('\0'));
            Assert.Equal(new byte[] { 1, 1 }, Slice(p, 196, 2));

            byte[] keys = Slice(p, 212, 20);
            int table = 232, count = 3;
            Assert.Equal(MD5.Create().ComputeHash(p, 0, table + 12 * count), Slice(p, table + 12 * count, 16));
            string[] files = { pdf, empty, jpg };
            for (int i = 0; i < count; i++)
            {
                int offset = (int)BitConverter.ToUInt32(p, table + 4 * i);
                int length = (int)BitConverter.ToUInt32(p, table + 4 * (count + i));
                uint crc = BitConverter.ToUInt32(p, table + 4 * (2 * count + i));
                byte[] stored = Slice(p, offset, length);
                var crc32 = new zssCrc32();
                crc32.Crc(stored);
                Assert.Equal(crc, crc32.crc);
                byte[] plain = stored.Select((b, j) => (byte)(b ^ keys[j % 19])).ToArray();
                Assert.Equal(files[i], Encoding.Default.GetString(plain, 0, 1024).TrimEnd('\0'));
                Assert.Equal(File.ReadAllBytes(files[i]), plain.Skip(1024).ToArray());
            }
        }

        [Fact]
        public void GenNORVOBEXFile_refuses_no_file_and_a_missing_file()
        {
            var args = new GALRALIXFileArgs { OutputFile = Path.Combine(_dir, "out.galralix"), Files = new string[0] };
            Assert.Equal(1, NORVOBEXWrapper1.GenNORVOBEXFile(args));
            Assert.Equal("没有指定文件", NORVOBEXWrapper1.ErrorMessage);

            string missing = Path.Combine(_dir, "missing.pdf");
            args.Files = new[] { missing };
            Assert.Equal(1, NORVOBEXWrapper1.GenNORVOBEXFile(args));
            Assert.Equal("没有找到文件" + missing, NORVOBEXWrapper1.ErrorMessage);
        }

        [Fact]
        public void crc32_is_the_standard_one()
        {
            var crc = new zssCrc32();
            crc.Crc(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal(0xCBF43926u, crc.crc);
        }

        [Fact]
        public void NeedZiped_leaves_only_the_zip_holding_the_package()
        {
            var args = new GALRALIXFileArgs { OutputFile = Path.Combine(_dir, "out.galralix"), Files = new[] { Write("a.pdf", "x") }, NeedZiped = true };
            Assert.Equal(0, NORVOBEXWrapper1.GenNORVOBEXFile(args));
            Assert.False(File.Exists(args.OutputFile));
            using (var zip = new ZipFile(Path.Combine(_dir, "out.zip")))
            {
                ZipEntry entry = zip.Cast<ZipEntry>().Single();
                Assert.Equal("out.galralix", entry.Name);
                Assert.Equal(232 + 12 + 16 + 1024 + 1, entry.Size);
            }
        }

        [Fact]
        public void NeedMailOut_sends_the_zip_to_every_receiver()
        {
            using (var smtp = new SmtpServer())
            {
                var args = new GALRALIXFileArgs
                {
                    OutputFile = Path.Combine(_dir, "out.galralix"),
                    Files = new[] { Write("a.pdf", "x") },
                    OwerSign = "owner",
                    NeedMailOut = true,
                    SmtpHost = "127.0.0.1",
                    SmtpPort = smtp.Port,
                    MailReceivers = new List<string> { "one@mail.example", "two@mail.example" }
                };
                Assert.Equal(0, NORVOBEXWrapper1.GenNORVOBEXFile(args));
                smtp.Dispose();
                Assert.True(smtp.Secured);
                Assert.Equal(new[] { "one@mail.example", "two@mail.example" }, smtp.Recipients);
                Assert.Contains("out.zip", smtp.Data);
                Assert.True(File.Exists(Path.Combine(_dir, "out.zip")));
            }
        }

        [Fact]
        public void NetWorkTime_reads_the_local_time_from_the_daytime_server()
        {
            DateTime now = UtilTests.ReadTimeFromStandIn(server => NetWorkTime.TIME_SERVER = server, () => NetWorkTime.Now);
            Assert.InRange(now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void NetWorkTime_falls_back_to_2012_01_02_when_no_server_answers()
        {
            Assert.Equal(new DateTime(2012, 1, 2), UtilTests.ReadTimeWithNothingListening(server => NetWorkTime.TIME_SERVER = server, () => NetWorkTime.Now));
        }

        [Fact]
        public void FileTypesHelper_knows_the_types_that_can_be_sent_out()
        {
            Assert.Equal(NORVOBEXFileTypes.PDF, FileTypesHelper.GetFileType("a.PDF"));
            Assert.Equal(NORVOBEXFileTypes.Word, FileTypesHelper.GetFileType("a.docx"));
            Assert.Equal(NORVOBEXFileTypes.PPT, FileTypesHelper.GetFileType("a.ppt"));
            Assert.Equal(NORVOBEXFileTypes.Excel, FileTypesHelper.GetFileType("a.xlsx"));
            Assert.Equal(NORVOBEXFileTypes.Image, FileTypesHelper.GetFileType("a.jpeg"));
            Assert.Equal(NORVOBEXFileTypes.None, FileTypesHelper.GetFileType("a.txt"));
            Assert.True(FileTypesHelper.IsFileCanSendOut("a.png"));
            Assert.False(FileTypesHelper.IsFileCanSendOut("a.exe"));
        }

        [Fact]
        public void NORVOBEXArgsFile_keeps_its_options_in_the_ini_file()
        {
            string path = Path.Combine(_dir, "data.ini");
            File.WriteAllText(path, "[OPTIONS]\npassword=old\n");
            var options = new NORVOBEXArgsFile(path);
            Assert.Equal("old", options.Password);
            Assert.Equal(0, options.OpenTimes);
            Assert.Equal(new DateTime(0), options.StartTime);
            Assert.Equal(BindTypes.None, options.BindType);
            Assert.Null(options.BindData);
            Assert.False(options.NeedMailOut);

            options.Password = "pw";
            options.OpenTimes = 3;
            options.StartTime = new DateTime(2020, 1, 2, 3, 4, 59);
            options.Files = new[] { "a.pdf", "b.doc" };
            Assert.Equal("pw", options.Password);
            Assert.Equal(3, options.OpenTimes);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 0), options.StartTime);
            Assert.Equal(new[] { "a.pdf", "b.doc" }, options.Files);
            options.OpenTimes = 0;
            options.Password = "";
            Assert.Equal(0, options.OpenTimes);
            Assert.Equal("", options.Password);

            var ini = new IniHelper(path);
            ini.WriteString("OPTIONS", "bindDevice", "Computer");
            ini.WriteString("OPTIONS", "bindData", "001122334455");
            ini.WriteString("SmtpArgus", "Receivers", "one@mail.example;two@mail.example");
            ini.WriteInt("SmtpArgus", "Port", 2525);
            Assert.Equal(BindTypes.COMP, options.BindType);
            Assert.Equal(BindHash("001122334455"), options.BindData);
            Assert.True(options.NeedMailOut);
            Assert.Equal(2, options.MailReceivers.Count);
            Assert.Equal(2525, options.SmtpPort);
            ini.WriteString("OPTIONS", "bindDevice", "udisk");
            Assert.Equal(BindTypes.USB, options.BindType);
        }

        private static int RunPreinsRamDisk(string folder)
        {
            string exe = Path.Combine(ProgramHelper.ProgramDirectory, "PreinsRamDisk.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void PreinsRamDisk_rewrites_the_drive_letter_lines_or_exits_3_without_the_inf()
        {
            Assert.Equal(3, RunPreinsRamDisk(_dir));

            string inf = Path.Combine(_dir, "RRAMDISK.INF");
            File.WriteAllLines(inf, new[] { "[Add]", "HKR, \"Parameters\", \"DriveLetter\", %REG_SZ%, \"R:\"", "HKR, \"Parameters\", \"Size\", 1" });
            Assert.Equal(0, RunPreinsRamDisk(_dir));
            string[] lines = File.ReadAllLines(inf);
            Assert.Equal("HKR, \"Parameters\", \"DriveLetter\",       %REG_SZ%,    \"" + DiskHelper.GetUnusedDrive()[0] + "\"", lines[1]);
            Assert.Equal("HKR, \"Parameters\", \"Size\", 1", lines[2]);
            Assert.False(File.Exists(Path.Combine(_dir, "temp.dat")));
        }
    }
}
