// Stand-in for the public time servers that Encryption asks: a daytime-protocol (RFC 867) server on this machine
// (127.0.0.1, port 13) that answers each connection with the current UTC time in the NIST format and closes it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TimeServer
{
    public static class DaytimeServer
    {
        /// <summary>The setting that Encryption reads its server list from (comma separated host names).</summary>
        public const string Setting = "TIME_SERVERS";
        public const int Port = 13;

        static TcpListener listener;

        /// <summary>Starts serving on 127.0.0.1:13 once per process and points the setting at it.
        /// False when the port is taken (another host on this machine serves it already).</summary>
        public static bool Start()
        {
            Environment.SetEnvironmentVariable(Setting, "127.0.0.1");
            if (listener != null) return true;
            try
            {
                var l = new TcpListener(IPAddress.Loopback, Port);
                l.Start();
                listener = l;
            }
            catch (SocketException)
            {
                return false;
            }
            var thread = new Thread(Serve) { IsBackground = true, Name = "daytime" };
            thread.Start();
            return true;
        }

        static void Serve()
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        byte[] reply = Encoding.ASCII.GetBytes(Format(DateTime.UtcNow));
                        client.GetStream().Write(reply, 0, reply.Length);
                    }
                }
                catch (Exception)
                {
                    if (listener == null) return;
                }
            }
        }

        /// <summary>"\nJJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *\n": modified Julian day, date, time, daylight
        /// saving, leap second, health (0 = healthy), advance.</summary>
        public static string Format(DateTime utc)
        {
            int mjd = (int)(utc.Date - new DateTime(1858, 11, 17)).TotalDays;
            return "\n" + mjd + " " + utc.ToString("yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
                + " 00 0 0 50.0 UTC(NIST) * \n";
        }
    }
}
