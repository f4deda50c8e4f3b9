/*
 * Static helpers that check IPv4 and email strings, list the host's IPv4 and hardware addresses,
 * and read the clock over the daytime protocol. Address listings resolve the machine's own host
 * name through DNS and filter by address family, and GetIpv4Addrs uses IsLocalIP to drop loopback
 * entries. Set the static TIME_SERVER before calling GetCurrentTime to replace the built-in server
 * list with one endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;
using System.Runtime.InteropServices;
using System.Net.Sockets;

namespace util
{
    public class NetworkHelper
    {
        /// <summary>
        /// When set, GetCurrentTime reads the time from this daytime server only, in place of the
        /// NIST list and port 13.
        /// </summary>
        public static IPEndPoint TIME_SERVER = null;

        public static bool IsAValidIPAddress(string str)
        {
            string ip_pattern = @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}$";
            if (System.Text.RegularExpressions.Regex.IsMatch(str, ip_pattern) && str.Split('.').All(part => int.Parse(part) <= 255))
            {
                return true;
            }
            return false;
        }

        public static bool ValidateEmailAddr(string mailAddr)
        {
            string emailTest = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            string test2 = @"[^a-zA-Z\-_\.0-9@]";
            if (!System.Text.RegularExpressions.Regex.IsMatch(mailAddr, emailTest)
                || mailAddr.Split('@').Length > 2
                || System.Text.RegularExpressions.Regex.IsMatch(mailAddr, test2))
            {
                return false;
            }

            return true;
        }

        public static string GetFirstIpv4Addr()
        {
            string hostname = Dns.GetHostName();
            IPHostEntry iphostinfo = Dns.GetHostEntry(hostname);

            IPAddress[] addrs = iphostinfo.AddressList;
            string ip = string.Empty;
            foreach (IPAddress item in addrs)
            {
                // Keeps the first IPv4 entry in DNS order, loopback included; the result stays
                // empty when none resolves.
                if (item.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ip = item.ToString();
                    break;
                }
            }
            return ip;
        }

        public static string[] GetIpv4Addrs()
        {
            List<string> ips = new List<string>();
            string hostname = Dns.GetHostName();
            IPHostEntry iphostinfo = Dns.GetHostEntry(hostname);
            IPAddress[] addrs = iphostinfo.AddressList;
            string ip;
            foreach (IPAddress addr in addrs)
            {
                if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ip = addr.ToString();
                    // Loopback addresses are skipped here, unlike in GetFirstIpv4Addr.
                    if (IsLocalIP(ip))
                        continue;
                    ips.Add(addr.ToString());
                }
            }

            return ips.ToArray();
        }

        public static string[] GetMacAddresses()
        {
            NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            // Gives one hex string without separators per interface, with no filtering of
            // interface type.
            string[] macs = interfaces.Select(inter => inter.GetPhysicalAddress().ToString()).ToArray();
            return macs;
        }

        public static bool IsLocalIP(string ip)
        {
            // The test is purely textual and does not resolve names or match IPv6 loopback.
            if (ip.Equals("localhost",StringComparison.CurrentCultureIgnoreCase)
                || ip.StartsWith("127."))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get current time from segments of NIST
        /// http://tf.nist.gov/tf-cgi/servers.cgi
        /// </summary>
        /// <returns>
        /// if failed return DateTime.MinValue;
        /// else return correct time
        /// </returns>
        public static DateTime GetCurrentTime()
        {
            DateTime dt = DateTime.Now;
            try
            {
                string[,] TimeServers = new string[14, 2];
                // Gives the attempt order as indices into TimeServers, walked in sequence by the
                // loop below.
                int[] order = { 2, 3, 4, 8, 9, 6, 11, 5, 10, 0, 1, 7, 12 };

                TimeServers[0, 0] = "time-a.nist.gov";
                TimeServers[0, 1] = "129.6.15.28";

                TimeServers[1, 0] = "time-b.nist.gov";
                TimeServers[1, 1] = "129.6.15.29";

                TimeServers[2, 0] = "time-a.timefreq.bldrdoc.gov";
                TimeServers[2, 1] = "132.163.4.101";

                TimeServers[3, 0] = "time-b.timefreq.bldrdoc.gov";
                TimeServers[3, 1] = "132.163.4.102";

                TimeServers[4, 0] = "time-c.timefreq.bldrdoc.gov";
                TimeServers[4, 1] = "132.163.4.103";

                TimeServers[5, 0] = "utcnist.colorado.edu";
                TimeServers[5, 1] = "128.138.140.44";

                TimeServers[6, 0] = "time.nist.gov";
                TimeServers[6, 1] = "192.43.244.18";

                TimeServers[7, 0] = "time-nw.nist.gov";
                TimeServers[7, 1] = "131.107.1.10";

                TimeServers[8, 0] = "nist1.symmetricom.com";
                TimeServers[8, 1] = "69.25.96.13";

                TimeServers[9, 0] = "nist1-dc.glassey.com";
                TimeServers[9, 1] = "216.200.93.8";

                TimeServers[10, 0] = "nist1-ny.glassey.com";
                TimeServers[10, 1] = "208.184.49.9";

                TimeServers[11, 0] = "nist1-sj.glassey.com";
                TimeServers[11, 1] = "207.126.98.204";

                TimeServers[12, 0] = "nist1.aol-ca.truetime.com";
                TimeServers[12, 1] = "207.200.81.113";

                TimeServers[13, 0] = "nist1.aol-va.truetime.com";
                TimeServers[13, 1] = "64.236.96.53";

                // Port 13 is the daytime service; an override endpoint brings its own port.
                int Port = TIME_SERVER == null ? 13 : TIME_SERVER.Port;
                string NIST;
                Byte[] rawdatetime = new Byte[1024];
                int bytes = 0;
                TcpClient Sck = null;
                string TimeString = "";

                // Makes one attempt per listed server, or exactly one with TIME_SERVER set; it
                // stops at the first non-empty reply, and otherwise TimeString stays empty.
                for (int i = 0; i < (TIME_SERVER == null ? 13 : 1); ++i)//connect servers
                {
                    // Connects by the address in column 1; the host name in column 0 is not used.
                    NIST = TIME_SERVER == null ? TimeServers[order[i], 1] : TIME_SERVER.Address.ToString();
                    try
                    {
                        Console.WriteLine("[DEBUG]Getting time from {0}", NIST);
                        Sck = new TcpClient();
                        // The ten seconds bound the Read below; a timeout throws and moves on to
                        // the next server.
                        Sck.ReceiveTimeout = 10 * 1000;
                        Sck.Connect(NIST, Port);  //使用服务端INDEX（端口号）13
                        Console.WriteLine("connected");

                        NetworkStream newstream = Sck.GetStream();
                        // A single Read of up to 1024 bytes is taken as the whole reply, which the
                        // server sends on connect without any request.
                        bytes = newstream.Read(rawdatetime, 0, rawdatetime.Length);
                        Console.WriteLine("read complated");
                        Sck.Close();
                        TimeString = Encoding.ASCII.GetString(rawdatetime, 0, bytes).Trim();
                        if (TimeString.Length == 0)
                        {
                            Console.WriteLine("[DEBUG]Get NULL data.");
                            continue;
                        }
                        break;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[DEBUG][EXCEPTION]" + e.Message);
                        if (Sck != null)
                            Sck.Close();
                        continue;
                    }
                }


                String[] tokens = TimeString.Split(' '); //按空格隔开
                // Reads the second and third space-separated fields as date and time; if every
                // attempt failed, tokens has one element and indexing throws into the outer catch.
                dt = DateTime.Parse(tokens[1] + " " + tokens[2]);
                // Parse yields an unspecified kind, which ToLocalTime treats as UTC before
                // shifting to the local zone.
                dt = TimeZone.CurrentTimeZone.ToLocalTime(dt);//获取本地时间
                return dt;
            }
            catch
            {
                // Zero ticks equals DateTime.MinValue, the documented failure value.
                return new DateTime(0);
            }
        }
    }
}
