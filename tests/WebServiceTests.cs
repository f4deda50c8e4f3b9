using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using MyControlEx;
using NORVOBEXLib2;
using UOClient;
using UODCWebService;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web build's calls against the web service's stand-in, started here on the address of
    /// the client endpoint in App.config.
    /// </summary>
    public class WebServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts its own listener on the
        /// same prefix; closing it in Dispose frees that prefix for the next test.
        /// </summary>
        private readonly HttpListener _service = StandIn.Start(StandIn.DefaultPrefix);

        public void Dispose()
        {
            _service.Close();
        }

        [Fact]
        public void RemoteAccess_calls_are_refused_with_the_services_message()
        {
            Assert.False(RemoteAccess.LoginUser("user", "pwd"));
            Assert.Equal(StandIn.Refusal, RemoteAccess.ErrorMessage);

            // Cleared so each assertion sees only the message set by the call just made, not the
            // previous refusal.
            RemoteAccess.ErrorMessage = null;
            var args = new GALRALIXFileArgs
            {
                Files = new[] { "a.pdf" }, OutputFile = "out.galralix", ComputerMac = "001122334455",
                HasPassword = true, Password = "pw", StartTime = DateTime.Now, TillTime = DateTime.Now.AddDays(1)
            };
            Assert.False(RemoteAccess.RecordLog(args));
            Assert.Equal(StandIn.Refusal, RemoteAccess.ErrorMessage);

            RemoteAccess.ErrorMessage = null;
            Assert.False(RemoteAccess.LogoutUser());
            Assert.Equal(StandIn.Refusal, RemoteAccess.ErrorMessage);
        }

        [Fact]
        public void FormLogin_shows_the_refusal_and_stays_open()
        {
            var messages = new List<string>();
            DialogResult result = DialogResult.None;
            Ui.Answer(() => result = new FormLogin().ShowDialog(), form =>
            {
                if (form is MyMessageBox)
                {
                    messages.Add(Ui.Labels(form));
                    Ui.Button(form, "确定").PerformClick();
                    return;
                }
                // Clicked first with both boxes empty, so the empty-field prompt comes before the
                // refusal, matching the expected order.
                Ui.Button(form, "登录").PerformClick();
                Ui.Find<TextBox>(form, "tbUser").Text = "user";
                Ui.Find<TextBox>(form, "tbPwd").Text = "pwd";
                Ui.Button(form, "登录").PerformClick();
                // A refused login must leave the dialog open; only the cancel button closes it,
                // giving DialogResult.Cancel.
                Assert.True(form.Visible);
                Ui.Button(form, "取消").PerformClick();
            });
            Assert.Equal(new[] { "请输入用户名和密码", StandIn.Refusal }, messages);
            Assert.Equal(DialogResult.Cancel, result);
        }
    }
}
