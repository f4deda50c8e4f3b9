using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MyControlEx;
using UOClient;
using util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// UOClient's jobs, all from the classes behind the licence gate; no test writes a
    /// registration code.
    /// </summary>
    public class UOClientTests : TempFolderTests
    {
        /// <summary>
        /// user.db is deleted before and after every test, so each one starts unregistered and
        /// leaves no code behind.
        /// </summary>
        private static readonly string UserDb = Path.Combine(ProgramHelper.ProgramDirectory, "user.db");
        public UOClientTests()
        {
            File.Delete(UserDb);
        }

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(UserDb);
        }

        private static void RunMain(params string[] args)
        {
            // Main is static and non-public, so it is reached by reflection; anything it throws
            // arrives wrapped in TargetInvocationException.
            typeof(FormLogin).Assembly.GetType("UOClient.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { args });
        }

        private static int StoredCodes()
        {
            using (var conn = new SQLiteConnection("Data Source=" + UserDb))
            {
                conn.Open();
                // Stored registration codes are the Program rows named 'pc'.
                return Convert.ToInt32(new SQLiteCommand("select count(*) from [Program] where Name='pc'", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void Start_without_registration_shows_why_and_never_opens_the_main_window()
        {
            var shown = new List<Form>();
            Ui.Answer(() => RunMain(), form =>
            {
                shown.Add(form);
                Assert.Contains("您还没注册", ((FormLetUserRegist)form).Message);
                Ui.Button(form, "退出").PerformClick();
            });
            // Exactly one window showed, so the main window never opened.
            Assert.Single(shown);

            // 注册, then 取消 in FormRegister, ends too
            shown.Clear();
            Ui.Answer(() => RunMain("-f", "a.pdf"), form =>
            {
                shown.Add(form);
                // The same handler answers both windows: 注册 in the first opens FormRegister, where
                // 取消 ends the run.
                Ui.Button(form, form is FormLetUserRegist ? "注册" : "取消").PerformClick();
            });
            Assert.Equal(new[] { typeof(FormLetUserRegist), typeof(FormRegister) }, shown.Select(f => f.GetType()));
            Assert.Equal(0, StoredCodes());
        }

        [Fact]
        public void FormRegister_refuses_an_empty_and_a_malformed_code_and_stores_none()
        {
            var messages = new List<string>();
            Ui.Answer(() => new FormRegister().ShowDialog(), form =>
            {
                if (form is MyMessageBox)
                {
                    messages.Add(Ui.Labels(form));
                    Ui.Button(form, "确定").PerformClick();
                    return;
                }
                // Every click below opens a modal message box; its nested loop hands that box to
                // this same handler, re-entrantly, before PerformClick returns.
                var code = Ui.Find<TextBox>(form, "tbPollCode");
                // Three refusals in turn: an empty box, text that is not an encrypted string, and
                // an encrypted string that is not a code.
                Ui.Button(form, "注册").PerformClick();
                code.Text = "abc123";
                Ui.Button(form, "注册").PerformClick();
                code.Text = EncryptHelper.Encrypt("not a code");
                Ui.Button(form, "注册").PerformClick();
                Assert.True(form.Visible);
                Ui.Button(form, "取消").PerformClick();
            });
            Assert.Equal(new[] { "请输入注册码", "注册码格式错误", "注册码格式错误" }, messages);
            Assert.Equal(0, StoredCodes());
        }

        [Fact]
        public void FormRegister_copies_the_machine_code_when_no_submit_site_is_set()
        {
            string message = null;
            Ui.Answer(() => new FormRegister().ShowDialog(), form =>
            {
                if (form is MyMessageBox)
                {
                    message = Ui.Labels(form);
                    Ui.Button(form, "确定").PerformClick();
                    return;
                }
                Ui.Button(form, "获取注册码").PerformClick();
                Ui.Button(form, "取消").PerformClick();
            });
            Assert.Equal("机器码已经拷贝到剪贴板中", message);
            // The clipboard holds the machine code encrypted; decrypted, it equals the first MAC
            // address.
            string mac = EncryptHelper.Decrypt(Clipboard.GetText());
            Assert.Equal(NetworkHelper.GetMacAddresses()[0], mac);
        }

        [Fact]
        public void No_usb_key_is_in_and_its_test_fails_at_the_driver_check()
        {
            // This holds only on a machine with no USB key plugged in.
            Assert.False(ukey.OperateAPI.IsUkeyIn());
            Assert.Throws<ukey.UsbLibInitFail>(() => new ukey.OperateAPI().RSA_Test());
        }

        private static Dictionary<string, string> Receivers()
        {
            // A fresh control on every call, so each check opens its own.
            var control = new ReciverControl();
            control.Open();
            return control.GetReceivers();
        }

        [Fact]
        public void Receivers_are_added_renamed_by_the_same_mac_and_deleted_in_Form1()
        {
            var seen = new List<string>();
            var form1 = new Form1();
            Ui.Answer(() => form1.ShowDialog(), form =>
            {
                if (form is FormAddComputer)
                {
                    var add = (FormAddComputer)form;
                    // The number of entries seen so far picks the answer. The first two MACs are
                    // the same address written two ways, and "0011" is too short.
                    int time = seen.Count;
                    string mac = time == 0 ? "00-11-22-aa-bb-cc" : time == 1 ? "00:11:22:AA:BB:CC" : "0011";
                    Ui.Find<TextBox>(form, "tbName").Text = time == 0 ? "张三" : "李四";
                    Ui.Find<TextBox>(form, "tbMac").Text = mac;
                    seen.Add(mac);
                    Ui.Button(form, "确定").PerformClick();
                    // After the refusal the dialog is still open, so it has to be cancelled.
                    if (time == 2)
                    {
                        Assert.True(form.Visible);
                        Ui.Button(form, "取消").PerformClick();
                    }
                    return;
                }
                if (form != form1)
                {
                    // the standard message box that refuses a short MAC
                    seen.Add("refused");
                    form.Close();
                    return;
                }
                var add1 = Ui.Button(form, "增加");
                add1.PerformClick();
                // Both spellings are stored under one key, without separators and upper-cased.
                Assert.Equal("张三", Receivers()["001122AABBCC"]);
                add1.PerformClick();
                // The same MAC added again renames the entry instead of adding a second one.
                Assert.Equal("李四", Receivers().Single(r => r.Key == "001122AABBCC").Value);
                add1.PerformClick();
                Assert.Single(Receivers());
                // The list shows entries as "name (MAC)".
                Assert.Equal("李四 (001122AABBCC)", Ui.Find<ComboBox>(form, "cbComputerList").Text);
                Ui.Button(form, "删除").PerformClick();
                Assert.Empty(Receivers());
                form.Close();
            });
            Assert.Equal("refused", seen.Last());
        }

        /// <summary>
        /// Runs Form1 on a.pdf with the options that choose sets and output, then
        /// FormGenerateNORVOBEXFile on what it gives; returns the message that shows.
        /// </summary>
        private string Generate(string output, Action<Form> choose)
        {
            string pdf = Path.Combine(_dir, "a.pdf");
            // Only a header is written; the .pdf extension is what lets Form1 accept the file.
            File.WriteAllText(pdf, "%PDF");
            var form1 = new Form1 { Files = new List<string> { pdf } };
            Ui.Answer(() => form1.ShowDialog(), form =>
            {
                choose(form);
                Ui.Find<TextBox>(form, "tbOutput").Text = output;
                Ui.Button(form, "生成").PerformClick();
            });
            Assert.Equal(output, form1.NORVOBEXArgs.OutputFile);

            string message = null;
            // This form runs as a main form through Application.Run, not ShowDialog; only its
            // message box is answered.
            Ui.Answer(() => Application.Run(new FormGenerateNORVOBEXFile { NORVOBEXArgs = form1.NORVOBEXArgs }), form =>
            {
                if (!(form is MyMessageBox))
                    return;
                message = Ui.Labels(form);
                Ui.Button(form, "确定").PerformClick();
            });
            return message;
        }

        [Fact]
        public void Form1_then_FormGenerateNORVOBEXFile_write_the_package_with_the_chosen_options()
        {
            string output = Path.Combine(_dir, "out.galralix");
            string message = Generate(output, form =>
            {
                Ui.Find<CheckBox>(form, "ckPassword").Checked = true;
                Ui.Find<TextBox>(form, "tbPassword").Text = "pw";
                Ui.Find<CheckBox>(form, "ckWaterMark").Checked = true;
                Ui.Find<TextBox>(form, "tbWaterMark").Text = "mark";
                Ui.Find<CheckBox>(form, "ckOpenNumber").Checked = true;
                Ui.Find<NumericUpDown>(form, "nudOpenNumber").Value = 4;
                Ui.Find<TextBox>(form, "tbOwner").Text = "owner";
            });
            Assert.Equal("文件生成成功：" + output, message);
            byte[] p = File.ReadAllBytes(output);
            // The package bytes read back at fixed offsets: 6 option bytes at 48 with all options
            // set, and the open count at 54 as a little-endian Int32 (4).
            Assert.Equal(new byte[] { 19, 0, 0, 1, 1, 1 }, p.Skip(48).Take(6));
            Assert.Equal(4, BitConverter.ToInt32(p, 54));
            // The 16-byte MD5 of the password sits at 90..105. It is hashed with Encoding.Default,
            // the system ANSI code page, so the text must be encoded the same way here.
            Assert.Equal(MD5.Create().ComputeHash(Encoding.Default.GetBytes("pw")), p.Skip(90).Take(16));
            // The watermark fills a 40-byte field at 106 and the owner a 50-byte field at 146,
            // each padded with zeros.
            Assert.Equal("mark", Encoding.Default.GetString(p, 106, 40).TrimEnd('\0'));
            Assert.Equal("owner", Encoding.Default.GetString(p, 146, 50).TrimEnd('\0'));
            Assert.Equal(1, p[196]);

            // with 压缩 only the .zip is left, and the message names it
            string zipped = Path.Combine(_dir, "zipped.galralix"), zip = _dir + "\\zipped.zip";
            Assert.Equal("文件生成成功：" + zip, Generate(zipped, form => Ui.Find<CheckBox>(form, "ckZip").Checked = true));
            Assert.True(File.Exists(zip));
            Assert.False(File.Exists(zipped));
        }

        [Fact]
        public void Form1_refuses_to_generate_without_a_file_an_output_or_a_password_and_skips_files_it_cannot_send()
        {
            string pdf = Path.Combine(_dir, "a.pdf"), txt = Path.Combine(_dir, "a.txt");
            File.WriteAllText(pdf, "%PDF");
            File.WriteAllText(txt, "text");
            var messages = new List<string>();
            var form1 = new Form1();
            Ui.Answer(() => form1.ShowDialog(), form =>
            {
                if (form is MyMessageBox)
                {
                    messages.Add(Ui.Labels(form));
                    Ui.Button(form, "确定").PerformClick();
                    return;
                }
                var generate = Ui.Button(form, "生成");
                generate.PerformClick();
                // The .txt is refused with a message, and the second a.pdf is not added twice.
                form1.AddFiles(new[] { pdf, txt, pdf });
                Assert.Equal(new[] { pdf }, form1.Files);
                generate.PerformClick();
                Ui.Find<TextBox>(form, "tbOutput").Text = Path.Combine(_dir, "out.galralix");
                Ui.Find<CheckBox>(form, "ckPassword").Checked = true;
                // The password box is ticked but left empty.
                generate.PerformClick();
                Assert.True(form.Visible);
                form.Close();
            });
            // The messages come in the order of the steps: no file, the unsupported type during
            // AddFiles, no output, no password.
            Assert.Equal(new[] { "请添加要外发的文件", "不支持该文件类型：a.txt", "请选择输出文件", "请输入阅读密码" }, messages);
            Assert.True(string.IsNullOrEmpty(form1.NORVOBEXArgs.OutputFile));
        }

        [Fact]
        public void NORVOBEXArgsFile_reads_the_mail_and_bind_settings_its_file_holds()
        {
            string path = Path.Combine(_dir, "data.ini");
            // Sections and keys as the program's ini uses them; Receivers is a ';'-separated list.
            File.WriteAllText(path, "[OPTIONS]\nbindDevice=computer\nbindData=001122334455\n[SmtpArgus]\nHost=127.0.0.1\nReceivers=one@mail.example;two@mail.example\n");
            var options = new UOClient.NORVOBEXArgsFile(path);
            Assert.Equal("127.0.0.1", options.SmtpHost);
            Assert.Equal(new[] { "one@mail.example", "two@mail.example" }, options.MailReceivers);
            Assert.Equal(NORVOBEXLib2.BindTypes.COMP, options.BindType);
            // bindDevice=computer maps to COMP, and bindData is held as the hash computed by
            // NORVOBEXLib2Tests.BindHash, not as the raw text.
            Assert.Equal(NORVOBEXLib2Tests.BindHash("001122334455"), options.BindData);
        }
    }
}
