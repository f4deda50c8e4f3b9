using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A one-message SMTP server on 127.0.0.1 for the mail tests: it keeps the recipients and the
    /// message text it is sent.
    /// </summary>
    sealed class SmtpServer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread _thread;

        public readonly List<string> Recipients = new List<string>();
        public string Data = "";

        public SmtpServer()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        private void Serve()
        {
            using (TcpClient client = _listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("RCPT TO:"))
                        Recipients.Add(line.Substring(8).Trim(' ', '<', '>'));
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        var data = new StringBuilder();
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
            _thread.Join(5000);
            _listener.Stop();
        }
    }
}
