using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A one-message SMTP server on 127.0.0.1 for the mail tests: it offers STARTTLS with the
    /// localhost certificate beside the tests, which the client is set to trust while it runs, and
    /// keeps the recipients and the message text it is sent.
    /// </summary>
    sealed class SmtpServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads the one actually bound, so it is
        /// only meaningful after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread _thread;
        /// <summary>
        /// The certificate file is looked up beside the test assembly, so it must be copied to the
        /// output folder.
        /// </summary>
        private readonly X509Certificate2 _certificate = new X509Certificate2(Path.Combine(Path.GetDirectoryName(typeof(SmtpServer).Assembly.Location), "localhost.pfx"), "");

        public readonly List<string> Recipients = new List<string>();
        public string Data = "";
        public bool Secured;

        public SmtpServer()
        {
            // This callback is process-wide. It accepts only a certificate whose hash equals this
            // server's, so any other certificate is refused while the server lives, and Dispose
            // clears it.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == _certificate.GetCertHashString();
            _listener.Start();
            // A background thread so that a test which never connects cannot keep the process
            // alive.
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        private void Serve()
        {
            // Only one connection is ever accepted; a second client would find nothing serving it.
            using (TcpClient client = _listener.AcceptTcpClient())
            {
                Stream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the upper-cased copy is used for matching; the original line is kept so
                    // recipients keep their case.
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("EHLO"))
                    {
                        writer.WriteLine("250-localhost");
                        writer.WriteLine("250 STARTTLS");
                        continue;
                    }
                    if (command == "STARTTLS")
                    {
                        // The 220 must go out in plain text before the handshake, since the client
                        // waits for it before starting TLS.
                        writer.WriteLine("220 go ahead");
                        var ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(_certificate);
                        stream = ssl;
                        // The old reader and writer sit on the plain stream, so both are rebuilt
                        // over the SslStream; everything after STARTTLS goes through them.
                        reader = new StreamReader(stream, Encoding.ASCII);
                        writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        Secured = true;
                        continue;
                    }
                    if (command.StartsWith("RCPT TO:"))
                        Recipients.Add(line.Substring(8).Trim(' ', '<', '>'));
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        var data = new StringBuilder();
                        // A line holding just "." ends the message. Each kept line gets a newline
                        // appended, so Data ends with one.
                        while ((line = reader.ReadLine()) != null && line != ".")
                            data.AppendLine(line);
                        Data = data.ToString();
                        writer.WriteLine("250 queued");
                    }
                    else if (command == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
            }
        }

        public void Dispose()
        {
            // Waits at most 5 s for the session to finish, then stops the listener regardless.
            _thread.Join(5000);
            _listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }
}
