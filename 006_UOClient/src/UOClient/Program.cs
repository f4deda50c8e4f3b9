/*
 * Gates the main window behind a licence check, then runs it and, if asked, a file-generation
 * form. With both flags false, a ReciverControl is opened; if it is already formal or a USB key is
 * present, the key's RSA test must pass, otherwise user verification runs and its failure type
 * sets the text of a registration prompt. In the other branch a login form must return OK unless
 * the free flag is set. After the gate, "-f" arguments give Form1 its file list, and once Form1
 * closes, a non-empty output file in its NORVOBEXArgs opens FormGenerateNORVOBEXFile with those
 * same arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using util;

namespace UOClient
{
    static class Program
    {
        internal static readonly bool isWebVersion = false;

        private static readonly bool _IsFree = false;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!isWebVersion && !_IsFree)
            {
                var reciver = new ReciverControl();
                reciver.Open();
                // A formal receiver or an inserted key both route to the key test, so a formal
                // install always needs a working key at startup.
                if (reciver.IsChangedToFormal() || ukey.OperateAPI.IsUkeyIn())
                {
                    try
                    {
                        ukey.OperateAPI usbKey = new ukey.OperateAPI();
                        // Each failure type gets its own message and ends the program before any
                        // form is shown.
                        usbKey.RSA_Test();
                    }
                    catch (ukey.UsbLibInitFail)
                    {
                        MyControlEx.MyMessageBox.Show(null, "初始化库文件失败，USB Key文件损坏或被破坏", "USB Key验证失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    catch (ukey.UsbDevNotFound)
                    {
                        MyControlEx.MyMessageBox.Show(null, "找不到USB验证设备，请重新插入USB Key", "USB Key验证失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    catch (ukey.UsbPinNotValid)
                    {
                        MyControlEx.MyMessageBox.Show(null, "Pin码验证失败", "USB Key验证失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    catch (ukey.UsbKeyException)
                    {
                        MyControlEx.MyMessageBox.Show(null, "USB Key验证失败，请插入正确的Key后再进行尝试", "USB Key验证失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The receiver is switched only after the key test has passed, and only when
                    // it is not already formal.
                    if (!reciver.IsChangedToFormal())
                        reciver.ChangeToFormal();
                }
                else
                {
                    var frm = new FormLetUserRegist();

                    try
                    {
                        reciver.VerifyUser();
                    }
                    catch (PollCodeException ex)
                    {
                        // Exact type comparison: a subclass of these exceptions matches none of
                        // the branches and the prompt keeps its default message.
                        Type t = ex.GetType();

                        if (t == typeof(PollCodeEmpty))
                        {
                            frm.Message = "您还没注册，是否现在进行注册" + Environment.NewLine + "或者插入您的USB认证设备并重新启动程序";
                        }
                        else if (t == typeof(PollCodeFormatError))
                        {
                            frm.Message = "您还没注册，是否现在进行注册" + Environment.NewLine + "或者插入您的USB认证设备并重新启动程序";
                        }
                        else if (t == typeof(PollCodeTimeOut))
                        {
                            frm.Message = "注册码已过期";
                        }

                        // The prompt runs as its own message loop before Form1 exists.
                        Application.Run(frm);
                        // OK leads to FormRegister, which must also return OK to continue; Retry
                        // goes straight on to Form1 without registering; any other result exits.
                        if (frm.DialogResult == DialogResult.OK)
                        {
                            var frm2 = new FormRegister();
                            Application.Run(frm2);
                            if (frm2.DialogResult != DialogResult.OK)
                            {
                                return;
                            }
                        }
                        else if (frm.DialogResult != DialogResult.Retry)
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure overwrites log.txt in the program directory with the
                        // message and stack trace, then exits without showing a form.
                        string fileFullPath = System.IO.Path.Combine(ProgramHelper.ProgramDirectory, "log.txt");
                        using (var sw = new System.IO.StreamWriter(fileFullPath))
                        {
                            sw.WriteLine(ex.Message);
                            sw.WriteLine(ex.StackTrace);
                        }
                        return;
                    }
                }
            }
            else
            {
                if (!_IsFree)
                {
                    var formLogin = new FormLogin();
                    Application.Run(formLogin);
                    if (formLogin.DialogResult != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            var frm1 = new Form1();
            // The switch is compared ignoring case, so "-F" also works; exactly two arguments are
            // required.
            if (args.Length == 2 && args[0].Equals("-f", StringComparison.CurrentCultureIgnoreCase))
            {
                // For example "a.doc||b.doc|" yields ["a.doc", "b.doc"], since empty entries are
                // dropped; a value of only separators leaves Files unset.
                string[] strArray = args[1].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if ((strArray != null) && (strArray.Length > 0))
                {
                    List<string> list = new List<string>(strArray);
                    frm1.Files = list;
                }
            }


            Application.Run(frm1);

            if (!isWebVersion)
            {
                // The generator form only runs when Form1 left an output file in its arguments.
                if (!string.IsNullOrEmpty(frm1.NORVOBEXArgs.OutputFile))
                {
                    Application.Run(new FormGenerateNORVOBEXFile { NORVOBEXArgs = frm1.NORVOBEXArgs });
                }
            }
            return;
        }
    }
}
