using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;
using util;
using util.wfUtil;
using Xunit;

namespace Tests
{
    public class UtilTests : TempFolderTests
    {
        [Fact]
        public void PathHelper_resolves_dot_and_dotdot_against_the_current_path()
        {
            string current = Path.Combine(_dir, "a", "b");
            // Each ".." climbs one folder and "." stays put, e.g. "..\\..\\x.txt" from a\\b lands
            // in _dir.
            Assert.Equal(Path.Combine(_dir, "a", "x.txt"), PathHelper.GetAbsolutePath(current, "..\\x.txt"));
            Assert.Equal(Path.Combine(current, "x.txt"), PathHelper.GetAbsolutePath(current, ".\\x.txt"));
            Assert.Equal(current, PathHelper.GetAbsolutePath(current, "."));
            Assert.Equal(Path.Combine(_dir, "x.txt"), PathHelper.GetAbsolutePath(current, "..\\..\\x.txt"));
            // Climbing above a root throws; Assert.Throws requires exactly Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => PathHelper.GetAbsolutePath("C:\\", "..\\x.txt"));
            // ".hidden" is a name, not a dot segment.
            Assert.Equal(Path.Combine(current, ".hidden"), PathHelper.GetAbsolutePath(current, ".hidden"));
            Assert.Equal(Path.Combine(_dir, "a"), PathHelper.GetAbsolutePath(current, ".."));
            Assert.True("C:\\a".IsAbsolutePath());
            Assert.False(PathHelper.ValidateFileName("a?b"));
        }

        [Fact]
        public void PathHelper_tells_children_patterns_and_devices_apart_by_whole_names()
        {
            Assert.True("C:\\a\\x".IsChildPathOf("C:\\a\\"));
            // Names are compared whole, so C:\\ab is not under C:\\a.
            Assert.False("C:\\ab\\x".IsChildPathOf("C:\\a"));
            Assert.True(PathHelper.IsPatternMatch("a.doc", "*.doc"));
            // "*.doc" must not match ".docx", and "+" is taken literally.
            Assert.False(PathHelper.IsPatternMatch("a.docx", "*.doc"));
            Assert.True(PathHelper.IsPatternMatch("a+b.doc", "a+b.doc"));

            // the drive letters' devices, as QueryDosDevice names them on a machine with ten volumes
            var devices = (System.Collections.Generic.Dictionary<char, string>)typeof(PathHelper).GetField("_DevDos", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            devices['C'] = "\\Device\\HarddiskVolume1";
            // HarddiskVolume10 begins with HarddiskVolume1's name; only a whole-component match
            // yields D:.
            devices['D'] = "\\Device\\HarddiskVolume10";
            try
            {
                Assert.Equal("D:\\a.txt", "\\Device\\HarddiskVolume10\\a.txt".QueryDeviceName());
            }
            finally
            {
                // The map is static, so it is emptied even when the assert fails, leaving no fake
                // devices for other tests.
                devices.Clear();
            }
        }

        [Fact]
        public void EncryptHelper_round_trips_strings_data_and_files()
        {
            Assert.Equal("机密 text", EncryptHelper.Decrypt(EncryptHelper.Encrypt("机密 text")));

            byte[] key = new byte[16];
            byte[] data = { 1, 2, 3, 4, 5 };
            // With true, EncryptData writes the key it used back through ref, and that key
            // decrypts.
            byte[] sealedData = EncryptHelper.EncryptData(data, ref key, true);
            Assert.NotEqual(new byte[16], key);
            Assert.Equal(data, EncryptHelper.DecryptData(sealedData, key));

            string plain = Path.Combine(_dir, "plain"), sealedFile = Path.Combine(_dir, "sealed"), back = Path.Combine(_dir, "back");
            File.WriteAllBytes(plain, new byte[1000]);
            // With false, the key is passed in, and the same key decrypts the file.
            EncryptHelper.EncryptFile(plain, sealedFile, ref key, false);
            EncryptHelper.DecryptFile(sealedFile, back, key);
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));
            Assert.Equal(EncryptHelper.GetMD5Str(plain), EncryptHelper.GetMD5Str(back));
            // An MD5 is 16 bytes, so 32 hex characters.
            Assert.Equal(32, EncryptHelper.GetMD5StrOfString("x").Length);
        }

        [Fact]
        public void IniHelper_writes_reads_deletes_and_falls_back_to_defaults()
        {
            var ini = new IniHelper(Path.Combine(_dir, "a.ini"));
            // The default is returned while the file does not exist yet.
            Assert.Equal("none", ini.ReadString("OPTIONS", "password", "none"));
            ini.WriteString("OPTIONS", "password", "密码");
            ini.WriteInt("OPTIONS", "openTimes", 3);
            ini.WriteString("SmtpArgus", "Host", "127.0.0.1");
            // Section and key names match regardless of case, so this overwrites "密码".
            ini.WriteString("options", "PASSWORD", "new");
            Assert.Equal("new", ini.ReadString("OPTIONS", "password", null));
            Assert.Equal(3, ini.ReadInt("OPTIONS", "openTimes", 0));
            // A second instance reads the value back, so writes reach the file itself.
            Assert.Equal("127.0.0.1", new IniHelper(Path.Combine(_dir, "a.ini")).ReadString("SmtpArgus", "Host", ""));
            // A value that is not a number gives the default.
            Assert.Equal(7, ini.ReadInt("OPTIONS", "password", 7));
            Assert.Equal("", ini.ReadString("SmtpArgus", "openTimes", ""));

            ini.DelKey("OPTIONS", "password");
            // Deleting a key that is not there does not throw.
            ini.DelKey("OPTIONS", "missing");
            Assert.Null(ini.ReadString("OPTIONS", "password", null));
            Assert.Equal(3, ini.ReadInt("OPTIONS", "openTimes", 0));
        }

        [Fact]
        public void StringHelper_and_IdentifyHelper_tell_their_cases_apart()
        {
            Assert.Equal(StringEmptyConditions.Both, StringHelper.IsAllEmpty("", ""));
            Assert.Equal(StringEmptyConditions.OnlyOne, StringHelper.IsAllEmpty("a", ""));
            Assert.Equal(StringEmptyConditions.None, StringHelper.IsAllEmpty("a", "b"));
            Assert.Equal("a;b", StringHelper.UnSplit(new[] { "a", "b" }, ';'));
            Assert.Equal("", StringHelper.UnSplit(new string[0], ';'));
            Assert.True(IdentifyHelper.IsAllEquals(1, 1, 1));
            Assert.False(IdentifyHelper.IsAllEquals(1, 1, 2));
            // With no arguments the result is false; two nulls count as equal.
            Assert.False(IdentifyHelper.IsAllEquals());
            Assert.True(IdentifyHelper.IsAllEquals(null, null));
            Assert.False(IdentifyHelper.IsAllEquals(null, 1));
        }

        [Fact]
        public void NetworkHelper_validates_addresses_and_lists_macs()
        {
            Assert.True(NetworkHelper.IsAValidIPAddress("192.168.0.1"));
            Assert.False(NetworkHelper.IsAValidIPAddress("192.168.0"));
            // Each part must be 0..255.
            Assert.False(NetworkHelper.IsAValidIPAddress("192.168.0.256"));
            Assert.True(NetworkHelper.ValidateEmailAddr("a.b@mail.example"));
            Assert.False(NetworkHelper.ValidateEmailAddr("a@b@mail.example"));
            // A non-ASCII local part is refused.
            Assert.False(NetworkHelper.ValidateEmailAddr("名@mail.example"));
            Assert.True(NetworkHelper.IsLocalIP("LocalHost"));
            // Any 127.x.x.x address counts as local, and "localhost" matches in any case.
            Assert.True(NetworkHelper.IsLocalIP("127.0.0.2"));
            // MACs come as 12 hex characters without separators; at least one adapter is needed.
            Assert.Contains(NetworkHelper.GetMacAddresses(), m => m.Length == 12);
        }

        /// <summary>
        /// read() under zh-CN, the culture of the product's users, while point() has aimed a time
        /// reader's TIME_SERVER setting at port on this machine; both are put back afterwards.
        /// </summary>
        private static DateTime ReadTime(int port, Action<IPEndPoint> point, Func<DateTime> read)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            // The setting is static; point(null) in the finally keeps later tests away from a port
            // that is about to close.
            point(new IPEndPoint(IPAddress.Loopback, port));
            try
            {
                return read();
            }
            finally
            {
                point(null);
                // The culture is put back even when read throws.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The time a reader gets from the daytime server stand-in, started on a free port.
        /// </summary>
        internal static DateTime ReadTimeFromStandIn(Action<IPEndPoint> point, Func<DateTime> read)
        {
            TcpListener server = TimeServer.StandIn.Start(0);
            try
            {
                return ReadTime(((IPEndPoint)server.LocalEndpoint).Port, point, read);
            }
            finally
            {
                // Stopped even when read throws, so the port is freed.
                server.Stop();
            }
        }

        /// <summary>
        /// The time a reader gets when its setting points at a local port where nothing listens.
        /// </summary>
        internal static DateTime ReadTimeWithNothingListening(Action<IPEndPoint> point, Func<DateTime> read)
        {
            var unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            int port = ((IPEndPoint)unused.LocalEndpoint).Port;
            // The port is released at once, so a connection to it is refused.
            unused.Stop();
            return ReadTime(port, point, read);
        }

        [Fact]
        public void NetworkHelper_GetCurrentTime_reads_the_local_time_from_the_daytime_server()
        {
            DateTime now = ReadTimeFromStandIn(server => NetworkHelper.TIME_SERVER = server, NetworkHelper.GetCurrentTime);
            // A ±1 minute window absorbs the time taken by the call.
            Assert.InRange(now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void NetworkHelper_GetCurrentTime_gives_MinValue_when_no_server_answers()
        {
            Assert.Equal(DateTime.MinValue, ReadTimeWithNothingListening(server => NetworkHelper.TIME_SERVER = server, NetworkHelper.GetCurrentTime));
        }

        [Fact]
        public void FileHelper_and_DirectoryHelper_measure_and_copy()
        {
            Assert.Equal("0 KB", FileHelper.GetFileSizeKB(0));
            // Sizes round up to whole KB: 1025 bytes is just over 1 KB, so "2 KB"; 0 stays "0 KB".
            Assert.Equal("2 KB", FileHelper.GetFileSizeKB(1025));
            // Month, day and hour are not zero-padded, minutes are, and seconds are dropped.
            Assert.Equal("2012-1-2 3:04", FileHelper.GetDateStr(new DateTime(2012, 1, 2, 3, 4, 5)));

            string source = Path.Combine(_dir, "src");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllBytes(Path.Combine(source, "a"), new byte[10]);
            File.WriteAllBytes(Path.Combine(source, "sub", "b"), new byte[5]);
            // 10 + 5 = 15: the file in sub is counted too.
            Assert.Equal(15, DirectoryHelper.GetDirSize(source));
            DirectoryHelper.CopyDirectory(new DirectoryInfo(source), new DirectoryInfo(Path.Combine(_dir, "copy")));
            Assert.Equal(15, DirectoryHelper.GetDirSize(Path.Combine(_dir, "copy")));

            // shell32's SHFILEINFO: an icon handle, then a 4-byte icon index and attributes
            Assert.Equal(IntPtr.Size + 4 + 4 + 260, (int)Marshal.OffsetOf(typeof(FileHelper.SHFILEINFO), "szTypeName"));
        }

        [Fact]
        public void PrintHelper_Wait4File_ends_when_the_file_stays_the_same_even_empty()
        {
            string file = Path.Combine(_dir, "print.prn");
            // An empty file whose size never changes must still end the wait.
            File.WriteAllBytes(file, new byte[0]);
            // a wait that never ends throws once the folder is deleted after the test: not here
            var wait = new Thread(() => { try { PrintHelper.Wait4File(file); } catch (IOException) { } }) { IsBackground = true };
            wait.Start();
            // Ten seconds bound a wait that would otherwise hang the run.
            Assert.True(wait.Join(10000));
        }

        [Fact]
        public void DiskHelper_finds_unused_letters_and_free_space()
        {
            string[] unused = DiskHelper.GetUnusedDrive();
            // Unused letters come from Z down to A; this assumes both are free here.
            Assert.Equal("Z:", unused[0]);
            Assert.Equal("A:", unused[unused.Length - 1]);
            Assert.True(DiskHelper.GetAvaliableFreeSpaceOfDrive(_dir) > 0);
            // The letter is taken from inside the parentheses of a volume name.
            Assert.Equal("D:", DiskHelper.GetDiskID("Data (D:)"));
            Assert.Equal("D:", DiskHelper.GetDiskID("D:"));

            const string mountPoints = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2";
            // The parent key is created first so the label has somewhere to go.
            Registry.CurrentUser.CreateSubKey(mountPoints).Close();
            try
            {
                DiskHelper.ModifyLabelOfNetworkDrive(@"\\srv\share", "共享");
                // Backslashes of the share path become '#', so \\\\srv\\share is stored as
                // ##srv#share.
                using (RegistryKey share = Registry.CurrentUser.OpenSubKey(mountPoints + @"\##srv#share"))
                    Assert.Equal("共享", share.GetValue("_LabelFromReg"));
            }
            finally
            {
                // With false, a missing key does not throw.
                Registry.CurrentUser.DeleteSubKeyTree(mountPoints + @"\##srv#share", false);
            }
        }

        [Fact]
        public void ProgramHelper_names_the_folder_of_the_programs_own_files()
        {
            Assert.Equal(Path.GetDirectoryName(typeof(UtilTests).Assembly.Location), ProgramHelper.ProgramDirectory);

            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // Writing under HKLM needs the rights to do so.
            Registry.LocalMachine.CreateSubKey(run).Close();
            try
            {
                Assert.True(ProgramHelper.SetAutoRun("UtilTests", "/opt/a.exe"));
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(run))
                    Assert.Equal("/opt/a.exe", key.GetValue("UtilTests"));
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(run, true))
                    key.DeleteValue("UtilTests", false);
            }
        }

        [Fact]
        public void HardWareHelper_reports_free_memory()
        {
            // More than 1 MiB, i.e. 1,048,576 bytes.
            Assert.True(HardWareHelper.GetFreeMemoryOfBytes() > 1024UL * 1024);
        }

        /// <summary>
        /// A subclass only to reach the protected OnKeyDown.
        /// </summary>
        private class EnterTextBox : TextBoxEx
        {
            public void PressEnter()
            {
                OnKeyDown(new KeyEventArgs(Keys.Enter));
            }
        }

        [Fact]
        public void TextBoxEx_enter_moves_to_the_next_control_or_clicks_the_action_button()
        {
            using (var form = new Form())
            {
                var box = new EnterTextBox();
                var next = new TextBox();
                var button = new Button();
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                form.Controls.AddRange(new Control[] { box, next, button });
                // Shown so the controls have handles and focus can move.
                form.Show();
                box.ActionButton = button;
                // With only ActionButton set, Enter clicks it.
                box.PressEnter();
                Assert.Equal(1, clicks);

                box.NextControl = next;
                box.Focus();
                // Once NextControl is set, Enter moves focus there and no click is added.
                box.PressEnter();
                Assert.Equal(1, clicks);
                Assert.True(next.Focused);
            }
        }

        [Fact]
        public void FileListView_names_types_and_image_keys_from_the_extension()
        {
            var list = new FileListView();
            // The type is the upper-cased extension followed by 文件; with no extension it is just
            // 文件.
            Assert.Equal("PDF 文件", list.GetFileType("C:\\doc\\a.pdf"));
            Assert.Equal("文件", list.GetFileType("README"));
            // The image key is the extension, lower-cased, dot included.
            Assert.Equal(".jpg", list.GetImageKeyByName("Photo.JPG"));
            Assert.Equal(View.Details, list.View);
        }
    }
}
