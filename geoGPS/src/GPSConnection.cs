using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace geoGPS
{
    /// <summary>
    /// The connection to the GNSS receiver: reads NMEA 0183 sentences (GGA, RMC, GSA, GSV, GST,
    /// and the laser rangefinder's PLTIT) from a serial port, keeps the latest fix in WGS84 and in
    /// the selected grid, applies offsets and antenna height, writes the SSF survey log and owns
    /// the receiver's settings dialogs. Events are raised on the reading thread.
    /// </summary>
    public partial class GPSConnection
    {
        public delegate void StatusCenter_StatusUpdated();
        public delegate void SatellitesStatus();
        public delegate void SatNMEAStatus();

        /// <summary>Raised after each GGA: position or receiver status changed.</summary>
        public event StatusCenter_StatusUpdated StatusUpdated;
        /// <summary>Raised after each GGA that carries a valid fix.</summary>
        public event SatellitesStatus SatelliteUpated;
        /// <summary>Raised for each NMEA sentence that passed its checksum.</summary>
        public event SatNMEAStatus satNmea_Status;

        internal GPSSettings settings;
        readonly object sync = new object();
        SerialPort port;
        Stream stream;
        Thread reader;
        volatile bool running;
        readonly ManualResetEvent firstSentence = new ManualResetEvent(false);
        readonly SSFLog ssf = new SSFLog();
        TMProjection grid;
        NtripClient ntrip;

        // receiver state
        DateTime utcDate = DateTime.MinValue;
        DateTime lastFix = DateTime.MinValue;
        double hdop;
        int quality;
        string lastType = "";
        readonly List<int> usedPrns = new List<int>();
        readonly Dictionary<string, List<SatInfo>> gsvPending = new Dictionary<string, List<SatInfo>>();
        readonly Dictionary<string, List<SatInfo>> gsvView = new Dictionary<string, List<SatInfo>>();
        double gstAccuracy = -1;
        internal string lastGGA;

        /// <summary>
        /// version: the interface version the program was written against (1.1); not used.
        /// </summary>
        public GPSConnection(double version)
        {
            GPSReceiver = new GPSReceiver();
            GPSTime = "";
            EstimatedAccuracy = "";
            GPSStatus = "pfWaitingForSatellites";
            CheckVRS = "No Fix";
            DGPSStatus = "Not operating";
            VRSStatus = "?";
            LoadSettings();
            SetCoor();
        }

        internal void LoadSettings()
        {
            settings = new GPSSettings();
            DEVICES = settings.Get("Device", "NMEA");
            checkNMEA = settings.Get("TimeSentence", 0);
            VRSCHECK = settings.Get("UseVRS", false);
            vrsCheck = settings.Get("VRS.Use", false);
            checkNtrip = settings.Get("RTK.Use", false);
            USEOFFSET = settings.Get("Offset.Use", false);
            OFFSETLASER = settings.Get("Offset.Laser", false);
            OFFSETDIRECT = settings.Get("Offset.Right", true);
            MANUALAZIMUTH = settings.Get("Offset.Azimuth", 0.0);
            MANUALHORIZONTAL = settings.Get("Offset.Horizontal", 0.0);
            MANUALVERTICAL = settings.Get("Offset.Vertical", 0.0);
            MANUALLINEHORIZONTAL = settings.Get("Offset.LineHorizontal", 0.0);
            MANUALLINEVERTICAL = settings.Get("Offset.LineVertical", 0.0);
            AntennaHeight = settings.Get("AntennaHeight", 0.0);
            double az = MANUALAZIMUTH * Math.PI / 180;
            MANUALDX = MANUALHORIZONTAL * Math.Sin(az);
            MANUALDY = MANUALHORIZONTAL * Math.Cos(az);
        }

        #region receiver state read by the program
        public string DEVICES { get; private set; }
        /// <summary>0: GPSTime from GGA in Korean local time ("yyyy-MM-dd 오전|오후 h:mm:ss"); otherwise from RMC in UTC ("yyyy-MM-dd HH:mm:ss").</summary>
        public int checkNMEA { get; private set; }
        public bool IsTracking { get; set; }
        public GPSReceiver GPSReceiver { get; private set; }
        public double latitude { get; private set; }
        public double longitude { get; private set; }
        /// <summary>Height above mean sea level (GGA), m.</summary>
        public double altitude { get; private set; }
        /// <summary>Course over ground, degrees from true north.</summary>
        public double COURSE { get; private set; }
        /// <summary>Speed over ground, m/s.</summary>
        public double SPEED { get; private set; }
        public string GPSTime { get; private set; }
        /// <summary>Horizontal accuracy, e.g. "1.23m": from GST when sent, otherwise HDOP × 5 m.</summary>
        public string EstimatedAccuracy { get; private set; }
        public int SatellitesInUse { get; private set; }
        public double PDOPs { get; private set; }
        /// <summary>Seconds between the last two fixes.</summary>
        public double INTERVAL { get; private set; }
        /// <summary>NMEA receivers report no battery: mains, 100 %.</summary>
        public double BatteryInPercentage { get { return 100; } }
        /// <summary>"pfWaitingForSatellites" (no fix), "pfHighHDOP" (HDOP above the mask), "pfGood".</summary>
        public string GPSStatus { get; private set; }
        public bool SBAS { get; private set; }
        public bool BEACON { get; private set; }
        public bool GLONASS { get; private set; }
        /// <summary>Set in the GPS settings: the receiver takes VRS corrections (SetVRS).</summary>
        public bool VRSCHECK { get; private set; }
        /// <summary>VRS corrections switched on in SetVRS.</summary>
        public bool vrsCheck { get; private set; }
        /// <summary>NTRIP corrections switched on in RTK_Setting.</summary>
        public bool checkNtrip { get; private set; }
        /// <summary>"?" without a correction link; "None" (link up, no RTK fix) or "Single Base" (RTK fix).</summary>
        public string VRSStatus { get; private set; }
        /// <summary>Fix quality of the last GGA: "No Fix", "GPS", "DGPS", "PPS", "RTK Fixed", "RTK Float", "Estimated".</summary>
        public string CheckVRS { get; private set; }
        /// <summary>"Operating correctly" while a differential fix is in use, otherwise "Not operating".</summary>
        public string DGPSStatus { get; private set; }
        #endregion

        #region connection
        /// <summary>
        /// Opens the serial port of the GPS settings and waits up to 5 s for the first valid
        /// sentence. True when the receiver answers.
        /// </summary>
        public bool gps_Connect()
        {
            if (stream != null)
                return true;
            firstSentence.Reset();
            string name = settings.Get("Port", "/tmp/gps0");
            try
            {
                port = new SerialPort(name, settings.Get("Baud", 4800), Parity.None, 8, StopBits.One);
                port.ReadTimeout = 500;
                port.Open();
                stream = port.BaseStream;
            }
            catch (IOException)
            {
                // A pseudo terminal (the receiver stand-in) has no modem lines, which Mono's
                // SerialPort sets on opening; it is read as a plain character device.
                port = null;
                try
                {
                    stream = new FileStream(name, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                port = null;
                return false;
            }
            running = true;
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            if (!firstSentence.WaitOne(5000))
            {
                gps_Disconnect();
                return false;
            }
            IsTracking = true;
            if ((DEVICES == "NMEA" && checkNtrip) || (DEVICES != "NMEA" && VRSCHECK && vrsCheck))
            {
                ntrip = new NtripClient(this, DEVICES == "NMEA" ? "RTK" : "VRS");
                ntrip.Start();
            }
            return true;
        }

        /// <summary>Closes the port. Returns whether the connection is still open (false once closed).</summary>
        public bool gps_Disconnect()
        {
            running = false;
            if (ntrip != null)
            {
                ntrip.Stop();
                ntrip = null;
            }
            SerialPort p = port;
            Stream st = stream;
            port = null;
            stream = null;
            try
            {
                if (p != null)
                    p.Close();
                else if (st != null)
                    st.Close();
            }
            catch (Exception) { }
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(2000);
            reader = null;
            IsTracking = false;
            VRSStatus = "?";
            return stream != null;
        }

        internal void WriteToReceiver(byte[] data, int count)
        {
            Stream st = stream;
            if (st != null)
            {
                st.Write(data, 0, count);
                st.Flush();
            }
        }

        private void ReadLoop()
        {
            byte[] buf = new byte[1024];
            StringBuilder line = new StringBuilder();
            Stream st = stream;
            while (running)
            {
                int n;
                try
                {
                    n = st.Read(buf, 0, buf.Length);
                    if (n <= 0)
                        break;
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    break;
                }
                for (int i = 0; i < n; i++)
                {
                    char c = (char)buf[i];
                    if (c == '\n' || c == '\r')
                    {
                        if (line.Length > 0)
                            Sentence(line.ToString());
                        line.Length = 0;
                    }
                    else if (line.Length < 200)
                        line.Append(c);
                }
            }
        }
        #endregion

        #region NMEA
        /// <summary>
        /// Takes one sentence: checks "$...*hh" and its checksum (others are ignored), then
        /// updates the state and raises the events.
        /// </summary>
        internal void Sentence(string s)
        {
            int star = s.LastIndexOf('*');
            int start = s.IndexOf('$');
            if (start < 0 || star < start || star + 3 > s.Length)
                return;
            int sum = 0;
            for (int i = start + 1; i < star; i++)
                sum ^= s[i];
            int given;
            if (!int.TryParse(s.Substring(star + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) || given != sum)
                return;
            string[] f = s.Substring(start + 1, star - start - 1).Split(',');
            string id = f[0];
            string type = id.Length >= 5 ? id.Substring(id.Length - 3) : id;
            string talker = id.Length >= 5 ? id.Substring(0, 2) : "";
            bool gga = false, fix = false;
            try
            {
                lock (sync)
                {
                    if (id == "PLTIT")
                        Laser(f);
                    else if (type == "GGA")
                    {
                        gga = true;
                        fix = GGA(f, s.Substring(start));
                    }
                    else if (type == "RMC")
                        RMC(f);
                    else if (type == "GSA")
                        GSA(f);
                    else if (type == "GSV")
                        GSV(talker, f);
                    else if (type == "GST")
                        GST(f);
                    lastType = type;
                }
            }
            catch (Exception)
            {
                // a malformed sentence (missing or bad fields) is dropped like a bad checksum
                return;
            }
            firstSentence.Set();
            if (satNmea_Status != null)
                satNmea_Status();
            if (gga)
            {
                if (StatusUpdated != null)
                    StatusUpdated();
                if (fix && SatelliteUpated != null)
                    SatelliteUpated();
            }
        }

        static double Num(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static double Angle(string v, string hemi)
        {
            double d = Num(v);
            double deg = Math.Floor(d / 100);
            double r = deg + (d - deg * 100) / 60;
            return (hemi == "S" || hemi == "W") ? -r : r;
        }

        static TimeSpan Time(string t)
        {
            return new TimeSpan(0, int.Parse(t.Substring(0, 2)), int.Parse(t.Substring(2, 2)), int.Parse(t.Substring(4, 2)),
                t.Length > 7 ? (int)Math.Round(Num("0" + t.Substring(6)) * 1000) : 0);
        }

        private bool GGA(string[] f, string sentence)
        {
            quality = f[6] == "" ? 0 : int.Parse(f[6]);
            SatellitesInUse = f[7] == "" ? 0 : int.Parse(f[7]);
            hdop = f[8] == "" ? 99 : Num(f[8]);
            string[] qualities = { "No Fix", "GPS", "DGPS", "PPS", "RTK Fixed", "RTK Float", "Estimated" };
            CheckVRS = quality < qualities.Length ? qualities[quality] : "No Fix";
            bool diff = quality == 2 || quality == 4 || quality == 5;
            DGPSStatus = diff ? "Operating correctly" : "Not operating";
            SBAS = quality == 2 && usedPrns.Exists(p => p >= 33 && p <= 64);
            BEACON = quality == 2 && !SBAS;
            if (ntrip != null && ntrip.Connected)
                VRSStatus = (quality == 4 || quality == 5) ? "Single Base" : "None";
            else
                VRSStatus = "?";
            if (quality == 0 || f[2] == "" || f[4] == "")
            {
                GPSStatus = "pfWaitingForSatellites";
                return false;
            }
            GPSStatus = hdop > settings.Get("HDOPMask", 4.0) ? "pfHighHDOP" : "pfGood";

            latitude = Angle(f[2], f[3]);
            longitude = Angle(f[4], f[5]);
            altitude = f[9] == "" ? 0 : Num(f[9]);
            lastGGA = sentence;

            DateTime date = utcDate == DateTime.MinValue ? DateTime.UtcNow.Date : utcDate;
            DateTime utc = date + Time(f[1]);
            if (lastFix != DateTime.MinValue)
                INTERVAL = (utc - lastFix).TotalSeconds;
            lastFix = utc;
            if (checkNMEA == 0)
            {
                DateTime kst = utc.AddHours(9);
                int h = kst.Hour % 12 == 0 ? 12 : kst.Hour % 12;
                GPSTime = kst.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + (kst.Hour < 12 ? "오전" : "오후") + " "
                    + h + ":" + kst.ToString("mm:ss", CultureInfo.InvariantCulture);
            }
            else
                GPSTime = utc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

            double acc = gstAccuracy >= 0 ? gstAccuracy : hdop * 5.0;
            EstimatedAccuracy = Math.Round(acc, 2).ToString() + "m";

            ConvertXYZ(latitude, longitude, altitude - AntennaHeight);
            ssf.Fix(GPSTime, latitude, longitude, altitude, DLocalX, DLocalY, DLocalZ, quality, SatellitesInUse, PDOPs, acc);
            return true;
        }

        private void RMC(string[] f)
        {
            if (f[9].Length == 6)
                utcDate = new DateTime(2000 + int.Parse(f[9].Substring(4, 2)), int.Parse(f[9].Substring(2, 2)), int.Parse(f[9].Substring(0, 2)));
            if (f[2] != "A")
                return;
            SPEED = f[7] == "" ? 0 : Num(f[7]) * 1852.0 / 3600.0;
            if (f[8] != "")
                COURSE = Num(f[8]);
            GPSReceiver.course = COURSE;
            GPSReceiver.speed = SPEED;
        }

        private void GSA(string[] f)
        {
            if (lastType != "GSA")
                usedPrns.Clear();
            for (int i = 3; i <= 14 && i < f.Length; i++)
                if (f[i] != "")
                    usedPrns.Add(int.Parse(f[i]));
            if (f.Length > 15 && f[15] != "")
                PDOPs = Num(f[15]);
            GLONASS = usedPrns.Exists(p => p >= 65 && p <= 96);
        }

        private void GSV(string talker, string[] f)
        {
            int total = int.Parse(f[1]), num = int.Parse(f[2]);
            List<SatInfo> list;
            if (num == 1 || !gsvPending.TryGetValue(talker, out list))
                gsvPending[talker] = list = new List<SatInfo>();
            for (int i = 4; i + 2 < f.Length; i += 4)
            {
                if (f[i] == "" || f[i + 1] == "" || f[i + 2] == "")
                    continue;
                SatInfo s = new SatInfo();
                s.Prn = int.Parse(f[i]);
                s.Talker = talker;
                s.Elevation = Num(f[i + 1]);
                s.Azimuth = Num(f[i + 2]);
                s.Snr = (i + 3 < f.Length && f[i + 3] != "") ? Num(f[i + 3]) : 0;
                list.Add(s);
            }
            if (num == total)
            {
                gsvView[talker] = list;
                gsvPending.Remove(talker);
            }
        }

        private void GST(string[] f)
        {
            if (f.Length > 7 && f[6] != "" && f[7] != "")
                gstAccuracy = Math.Sqrt(Num(f[6]) * Num(f[6]) + Num(f[7]) * Num(f[7]));
        }

        /// <summary>Copy of the satellites in view with their "used" flag, for the sky plot.</summary>
        internal List<SatInfo> Satellites()
        {
            List<SatInfo> r = new List<SatInfo>();
            lock (sync)
            {
                foreach (List<SatInfo> l in gsvView.Values)
                    foreach (SatInfo s in l)
                    {
                        SatInfo c = s.Clone();
                        c.Used = usedPrns.Contains(s.Prn);
                        r.Add(c);
                    }
            }
            return r;
        }
        #endregion
    }

    internal class SatInfo
    {
        public int Prn;
        public string Talker;
        public double Elevation, Azimuth, Snr;
        public bool Used;

        public string Name
        {
            get { return (Talker == "GP" || Talker == "GN" || Talker == "GL") ? Prn.ToString() : Talker.Substring(1) + Prn; }
        }

        public SatInfo Clone()
        {
            return (SatInfo)MemberwiseClone();
        }
    }
}
