using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MyControlEx;
using NewExplorer;
using NORVOBEX;
using NORVOBEXLib2;
using NORVOBEXLib2.NORVOBEXWrapper1;
using ProtectionDriver;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reader, with the protection driver's stand-in installed and a script that notes the
    /// file it is started on standing in for the documents' applications.
    /// </summary>
    public class NewExplorerTests : TempFolderTests
    {
        /// <summary>
        /// The reader looks up the applications for images and Word documents under these App Paths
        /// keys. Both point at the script.
        /// </summary>
        private const string AppPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\pbrush.exe";
        private const string WordPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe";
        private const string AdobeReader = @"Applications\AcroRD32.exe\shell\Read\command";
        private readonly string _started;

        public NewExplorerTests()
        {
            // xunit's app domain names its base directory without the closing separator that a
            // program's has, so the temp folder is laid out as UReader.exe has it
            DirUtility.TMP_FILE_CACHE_DIR = util.ProgramHelper.ProgramDirectory + "/temp\\";
            Driver.Install();
            _started = Path.Combine(_dir, "started");
            string app = Path.Combine(_dir, "app.sh");
            // The script appends its first argument to _started, giving one line per document the
            // reader starts.
            File.WriteAllText(app, "#!/bin/sh\necho \"$1\" >> '" + _started + "'\n");
            // The script gets the execute bit so that it can be started directly as an
            // application.
            System.Diagnostics.Process.Start("chmod", "+x " + app).WaitForExit();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPaths))
                key.SetValue("", app);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(WordPaths))
                key.SetValue("", app);
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(AdobeReader))
                key.SetValue("", "\"" + app + "\" \"%1\"");
        }

        /// <summary>
        /// The keys are removed before base.Dispose, while _dir, where the script lives, still
        /// exists. The driver's service key stays installed.
        /// </summary>
        public override void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(AppPaths);
            Registry.LocalMachine.DeleteSubKeyTree(WordPaths);
            Registry.ClassesRoot.DeleteSubKeyTree(@"Applications\AcroRD32.exe");
            base.Dispose();
        }

        /// <summary>
        /// Each document holds "content of " and its name, so opened copies can be matched to their
        /// sources. The output name is a fresh Guid, so packages made in one test never share a
        /// name.
        /// </summary>
        private string Package(GALRALIXFileArgs args, params string[] files)
        {
            args.Files = files.Select(f =>
            {
                string path = Path.Combine(_dir, f);
                File.WriteAllText(path, "content of " + f);
                return path;
            }).ToArray();
            args.OutputFile = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".galralix");
            Assert.Equal(0, NORVOBEXWrapper1.GenNORVOBEXFile(args));
            return args.OutputFile;
        }

        /// <summary>
        /// Main is static and non-public in NewExplorer.Program, so it is reached by reflection
        /// through the reader's assembly.
        /// </summary>
        private static void RunMain(params string[] args)
        {
            typeof(DirectoryPtn).Assembly.GetType("NewExplorer.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { args });
        }

        [Fact]
        public void UReader_lists_the_package_it_is_started_with_and_opens_each_document_in_its_application()
        {
            string package = Package(new GALRALIXFileArgs { OwerSign = "owner", HasWaterMark = true, WaterMark = "mark" }, "a.pdf", "b.jpg", "c.doc");
            var names = new List<string>();
            string labels = null;
            string[] started = null, contents = null;
            Ui.Answer(() => RunMain(package), form =>
            {
                Application.DoEvents();
                var docs = Ui.Find<ListView>(form, "lvDocs");
                names.AddRange(docs.Items.Cast<ListViewItem>().Select(i => i.Text));
                labels = Ui.Labels(form);
                // Items are selected one at a time, so each click of 打开 opens exactly one
                // document.
                for (int i = 0; i < docs.Items.Count; i++)
                {
                    docs.Items[i].Selected = true;
                    Ui.Button(form, "打开").PerformClick();
                    docs.Items[i].Selected = false;
                }
                // The applications run as separate processes. The loop waits up to 50 × 100 ms = 5
                // s for the script to log three lines.
                for (int wait = 0; wait < 50 && (!File.Exists(_started) || File.ReadAllLines(_started).Length < 3); wait++)
                    System.Threading.Thread.Sleep(100);
                started = File.ReadAllLines(_started);
                // The copies are read before form.Close. Closing the reader removes the temp
                // folder, as the last assertion checks.
                contents = started.Select(f => File.ReadAllText(f)).ToArray();
                form.Close();
            });
            Assert.Equal(new[] { "a.pdf", "b.jpg", "c.doc" }, names);
            Assert.Contains("所有者：owner", labels);
            Assert.Contains("水印：mark", labels);
            Assert.Equal(new[] { "a.pdf", "b.jpg", "c.doc" }, started.Select(Path.GetFileName));
            Assert.Equal(new[] { "content of a.pdf", "content of b.jpg", "content of c.doc" }, contents);
            Assert.False(Directory.Exists(DirUtility.TMP_FILE_CACHE_DIR));
        }

        /// <summary>
        /// Opens the package in a viewer with password typed in, then opens its first document
        /// when it is listed; returns the messages shown and the documents listed.
        /// </summary>
        private static List<string> Open(string package, string password, out int listed)
        {
            var messages = new List<string>();
            int count = 0;
            Ui.Answer(() => new FormNORVOBEXFileViewer().ShowDialog(), form =>
            {
                // A message box raised by the viewer comes to this same callback. Its text is
                // recorded and it is dismissed with OK.
                if (form is MyMessageBox)
                {
                    messages.Add(Ui.Labels(form));
                    Ui.Button(form, "确定").PerformClick();
                    return;
                }
                var viewer = (FormNORVOBEXFileViewer)form;
                Ui.Find<TextBox>(form, "tbPassword").Text = password;
                viewer.OpenPackage(package);
                count = Ui.Find<ListView>(form, "lvDocs").Items.Count;
                if (count > 0)
                    viewer.OpenDocument(0);
                form.Close();
            });
            listed = count;
            return messages;
        }

        [Fact]
        public void Packages_are_refused_when_changed_out_of_time_bound_elsewhere_locked_or_used_up()
        {
            int listed;
            string changed = Package(new GALRALIXFileArgs { OwerSign = "owner" }, "a.pdf");
            byte[] bytes = File.ReadAllBytes(changed);
            // Offset 146 is the first byte of the owner field. Changing 'o' to 'O' breaks the
            // header MD5, so the package is refused before anything is listed.
            bytes[146] = (byte)'O';
            File.WriteAllBytes(changed, bytes);
            Assert.Equal(new[] { "文件已被修改，无法打开" }, Open(changed, "", out listed));
            Assert.Equal(0, listed);

            string damaged = Package(new GALRALIXFileArgs(), "a.pdf");
            bytes = File.ReadAllBytes(damaged);
            // The last byte belongs to the document's content. Only its CRC fails, so the document
            // is listed and the message comes when it is opened.
            bytes[bytes.Length - 1] ^= 0xFF;
            File.WriteAllBytes(damaged, bytes);
            Assert.Equal(new[] { "文档已损坏，无法打开" }, Open(damaged, "", out listed));
            Assert.Equal(1, listed);

            string past = Package(new GALRALIXFileArgs { HasDateTimeLimit = true, StartTime = DateTime.Now.AddDays(-2), TillTime = DateTime.Now.AddDays(-1) }, "a.pdf");
            Assert.StartsWith("不在允许阅读的时间内", Open(past, "", out listed).Single());
            Assert.Equal(0, listed);

            string elsewhere = Package(new GALRALIXFileArgs { ComputerMac = "0000DEADBEEF" }, "a.pdf");
            Assert.Equal(new[] { "该文件只能在指定的计算机上阅读" }, Open(elsewhere, "", out listed));
            // This is the first non-empty MAC of this machine, so the binding matches here.
            string here = Package(new GALRALIXFileArgs { ComputerMac = util.NetworkHelper.GetMacAddresses().First(m => m.Length > 0) }, "a.pdf");
            Assert.Empty(Open(here, "", out listed));
            Assert.Equal(1, listed);

            string locked = Package(new GALRALIXFileArgs { HasPassword = true, Password = "pw" }, "a.pdf");
            Assert.Equal(new[] { "请输入阅读密码后重新打开" }, Open(locked, "", out listed));
            Assert.Equal(new[] { "阅读密码错误，请输入正确的阅读密码后重新打开" }, Open(locked, "wrong", out listed));
            Assert.Empty(Open(locked, "pw", out listed));
            Assert.Equal(1, listed);

            // With OpenNumber 1, the first open succeeds. The second is refused before listing.
            string once = Package(new GALRALIXFileArgs { HasOpenNumLimit = true, OpenNumber = 1 }, "a.pdf");
            Assert.Empty(Open(once, "", out listed));
            Assert.Equal(new[] { "该文件的打开次数已用完" }, Open(once, "", out listed));
            Assert.Equal(0, listed);
        }

        [Fact]
        public void AddNewFile_registers_a_file_type_whose_class_key_exists_already()
        {
            // The class key exists before AddNewFile runs, which is the case this test covers.
            Registry.ClassesRoot.CreateSubKey("UReader.Test").Close();
            try
            {
                NewExplorer.FileUtility.AddNewFile(".utest", "/opt/UReader.exe", "UReader.Test", "外发文件");
                using (RegistryKey type = Registry.ClassesRoot.OpenSubKey("UReader.Test"))
                {
                    Assert.Equal("外发文件", type.GetValue(""));
                    Assert.Equal("\"/opt/UReader.exe\" \"%1\"", type.OpenSubKey(@"shell\open\command").GetValue(""));
                }
                using (RegistryKey extension = Registry.ClassesRoot.OpenSubKey(".utest"))
                    Assert.Equal("UReader.Test", extension.GetValue(""));
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw when the key is missing.
                Registry.ClassesRoot.DeleteSubKeyTree("UReader.Test", false);
                Registry.ClassesRoot.DeleteSubKeyTree(".utest", false);
            }
        }

        [Fact]
        public void Without_the_drivers_service_key_UReader_says_so_and_ends()
        {
            // Without the service key, the reader must show a single message box and end without
            // opening its main form.
            Driver.Remove();
            var shown = new List<Form>();
            Ui.Answer(() => RunMain(), form =>
            {
                shown.Add(form);
                form.Close();
            });
            // The form is matched by type name, because MessageBoxForm is not referenced by the
            // tests.
            Assert.Equal("MessageBoxForm", shown.Single().GetType().Name);
            Assert.False(DirectoryPtn.IsServiceExists());
            // IsServiceExists follows the key: false after Remove and true again after Install.
            Driver.Install();
            Assert.True(DirectoryPtn.IsServiceExists());
        }
    }
}
