/*
 * Runs a background thread that repeats a caster session until Stop. Each session opens a TCP
 * connection, sends an HTTP GET for the mount point with Basic authentication and checks the
 * reply's status line. It then loops, reading correction bytes into GPSConnection.WriteToReceiver
 * and writing GPSConnection.lastGGA back to the caster. Any exception or closed socket ends the
 * session; Run then clears Connected and sleeps before the next attempt.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace geoGPS
{
    /// <summary>
    /// NTRIP (version 1) client for RTK/VRS corrections: connects to the caster and mount point
    /// of the RTK_Setting (prefix "RTK.") or SetVRS (prefix "VRS.") settings, sends the latest
    /// GGA every 10 s (VRS casters need the rover position) and passes the RTCM stream on to the
    /// receiver's serial port. Reconnects after 10 s when the link drops.
    /// </summary>
    internal class NtripClient
    {
        readonly GPSConnection gps;
        readonly string prefix;
        Thread thread;
        volatile bool running;
        volatile TcpClient client;
        /// <summary>
        /// Read by GPSConnection.GGA to set VRSStatus; it is true only between an accepted caster
        /// reply and the end of that session.
        /// </summary>
        public volatile bool Connected;

        public NtripClient(GPSConnection gps, string prefix)
        {
            this.gps = gps;
            // The dot is appended here, so settings keys read as "RTK.Host", "VRS.Mount" and so
            // on.
            this.prefix = prefix + ".";
        }

        public void Start()
        {
            running = true;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            // Closing the socket ends a read blocked in Session, so the thread can see running is
            // false.
            TcpClient c = client;
            if (c != null)
                c.Close();
        }

        private void Run()
        {
            while (running)
            {
                try
                {
                    Session();
                }
                catch (Exception)
                {
                }
                Connected = false;
                TcpClient c = client;
                if (c != null)
                    c.Close();
                // Waits 100 steps of 100 ms (10 s), so Stop takes effect within about 100 ms.
                for (int i = 0; i < 100 && running; i++)
                    Thread.Sleep(100);
            }
        }

        private void Session()
        {
            GPSSettings s = gps.settings;
            client = new TcpClient(s.Get(prefix + "Host", ""), s.Get(prefix + "Port", 2101));
            NetworkStream ns = client.GetStream();
            string auth = Convert.ToBase64String(Encoding.ASCII.GetBytes(s.Get(prefix + "User", "") + ":" + s.Get(prefix + "Password", "")));
            string req = "GET /" + s.Get(prefix + "Mount", "") + " HTTP/1.0\r\nUser-Agent: NTRIP geoGPS\r\nAuthorization: Basic " + auth + "\r\n\r\n";
            byte[] r = Encoding.ASCII.GetBytes(req);
            ns.Write(r, 0, r.Length);

            byte[] buf = new byte[4096];
            // One read is taken as the whole reply header; bytes after it in the same read are
            // already correction data.
            int n = ns.Read(buf, 0, buf.Length);
            string head = Encoding.ASCII.GetString(buf, 0, Math.Max(n, 0));
            // Any other reply ends the session without setting Connected, and Run retries.
            if (!head.StartsWith("ICY 200") && !head.StartsWith("HTTP/1.1 200") && !head.StartsWith("HTTP/1.0 200"))
                return;
            Connected = true;
            int body = head.IndexOf("\r\n\r\n");
            // E.g. n = 120 with the blank line at 40: the 76 bytes from offset 44 go to the
            // receiver.
            if (body >= 0 && body + 4 < n)
                Forward(buf, body + 4, n - body - 4);

            // The 1 s timeout lets the loop come round to send GGA when the caster is silent;
            // timed-out reads are caught below and continue.
            client.ReceiveTimeout = 1000;
            DateTime lastGga = DateTime.MinValue;
            while (running)
            {
                string gga = gps.lastGGA;
                if (gga != null && (DateTime.UtcNow - lastGga).TotalSeconds >= 10)
                {
                    byte[] g = Encoding.ASCII.GetBytes(gga + "\r\n");
                    ns.Write(g, 0, g.Length);
                    lastGga = DateTime.UtcNow;
                }
                try
                {
                    n = ns.Read(buf, 0, buf.Length);
                }
                catch (System.IO.IOException e)
                {
                    SocketException se = e.InnerException as SocketException;
                    if (se != null && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock))
                        continue;
                    throw;
                }
                // Zero bytes means the caster closed the connection.
                if (n <= 0)
                    return;
                Forward(buf, 0, n);
            }
        }

        private void Forward(byte[] buf, int offset, int count)
        {
            byte[] d = new byte[count];
            Array.Copy(buf, offset, d, 0, count);
            gps.WriteToReceiver(d, count);
        }
    }
}
