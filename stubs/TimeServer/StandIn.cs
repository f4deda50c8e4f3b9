// Stand-in for a NIST daytime server (port 13), which util.NetworkHelper.GetCurrentTime and
// NORVOBEXLib2.NetWorkTime.Now read the time from when their TIME_SERVER setting points here.
// For each connection it sends one line in NIST's daytime format, built from this machine's UTC
// clock, and closes:
//   JJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *
// JJJJJ is the Modified Julian Date; the fields after the time are fixed: 00 standard time,
// 0 no leap second, 0 healthy, 0.0 ms advance.
//   mono TimeServer.exe [port]    (listens on 127.0.0.1, port 13 when none is given)
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TimeServer
{
    public static class StandIn
    {
        public const int DefaultPort = 13;

        private static readonly DateTime MjdEpoch = new DateTime(1858, 11, 17, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Answers on 127.0.0.1 at port (0 picks a free one) until the listener is stopped.
        /// </summary>
        public static TcpListener Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                using (client)
                {
                    byte[] line = Encoding.ASCII.GetBytes(Line(DateTime.UtcNow) + "\n");
                    client.GetStream().Write(line, 0, line.Length);
                }
            }
        }

        private static string Line(DateTime utc)
        {
            int mjd = (int)(utc.Date - MjdEpoch).TotalDays;
            return mjd.ToString("00000") + " " + utc.ToString("yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
                + " 00 0 0 0.0 UTC(NIST) *";
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            Start(port);
            Console.WriteLine("Daytime server stand-in on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
