/*
 * Drives the GPS connection over a pseudo-terminal pair that socat creates: Connect writes the
 * settings file naming one end as the port, starts socat, then feeds NMEA text into the other end
 * from a background thread while the connection reads it. The settings file and socat process are
 * per test instance, and Dispose stops the writer, kills socat and deletes the file. The theory
 * skips the port and calls the coordinate conversions directly after writing only a CoordSelect
 * line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using geoGPS;
using Xunit;

namespace geoSync3.Tests
{
    // geoGPS.GPSConnection as Form1 uses it: the receiver is a pseudo-terminal pair made by socat;
    // the connection opens one end (the port of its settings file geoGPS.ini), the test writes
    // NMEA sentences into the other end.
    [Collection("WinForms")]   // geoGPS.ini is shared with the app tests, which run in this collection
    public class GpsTests : IDisposable
    {
        /// <summary>
        /// The settings file sits beside the GPSConnection assembly, so each test overwrites the
        /// same file.
        /// </summary>
        readonly string ini = Path.Combine(Path.GetDirectoryName(typeof(GPSConnection).Assembly.Location), "geoGPS.ini");
        /// <summary>
        /// A random suffix keeps runs apart; the connection opens the "a" end and the writer thread
        /// uses the "b" end.
        /// </summary>
        readonly string link = "/tmp/geogps-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Process socat;
        /// <summary>
        /// Volatile because the writer thread polls it while Dispose clears it from the test
        /// thread.
        /// </summary>
        volatile bool writing;

        /// <summary>
        /// The checksum XORs every character between '$' and '*', e.g. body "AB" gives 0x41 ^ 0x42
        /// = 0x03, written "03".
        /// </summary>
        static string Nmea(string body)
        {
            int c = 0;
            foreach (char ch in body)
                c ^= ch;
            return "$" + body + "*" + c.ToString("X2") + "\r\n";
        }

        GPSConnection Connect(string settings, string sentences)
        {
            File.WriteAllText(ini, "Port=" + link + "a\n" + settings);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + "a pty,raw,echo=0,link=" + link + "b") { UseShellExecute = false });
            // socat creates the links asynchronously, so this waits up to 50 × 100 ms = 5 s for
            // the "b" end.
            for (int i = 0; i < 50 && !File.Exists(link + "b"); i++)
                Thread.Sleep(100);
            writing = true;
            Thread writer = new Thread(() =>
            {
                try
                {
                    // Buffer size 1 turns off FileStream buffering, so each batch reaches the
                    // terminal at once; the same sentences repeat every 200 ms until writing is
                    // cleared.
                    using (FileStream dev = new FileStream(link + "b", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                        while (writing)
                        {
                            byte[] b = Encoding.ASCII.GetBytes(sentences);
                            dev.Write(b, 0, b.Length);
                            Thread.Sleep(200);
                        }
                }
                catch (IOException)
                {
                }
            });
            // A background thread cannot keep the test process alive if the loop is still running.
            writer.IsBackground = true;
            writer.Start();
            GPSConnection gps = new GPSConnection(1.1);
            Assert.True(gps.gps_Connect());
            return gps;
        }

        public void Dispose()
        {
            writing = false;
            // Killing socat removes the terminal, and the writer's next write then throws the
            // IOException it swallows.
            if (socat != null && !socat.HasExited)
                socat.Kill();
            File.Delete(ini);
        }

        [Fact]
        public void SerialNmeaGivesPositionTimeCourseAndSatellites()
        {
            // 3733.9900 N is 37 + 33.99/60 = 37.5665 degrees and 12658.6800 E is 126 + 58.68/60 =
            // 126.978.
            string epoch = Nmea("GPRMC,051530.00,A,3733.9900,N,12658.6800,E,10.00,87.5,141226,,,A")
                + Nmea("GPGGA,051530.00,3733.9900,N,12658.6800,E,1,08,0.9,38.0,M,26.5,M,,")
                + Nmea("GPGSA,A,3,05,07,09,12,13,15,18,21,,,,,1.6,0.9,1.3")
                + Nmea("GPGSV,2,1,08,05,55,030,38,07,82,060,45,09,80,090,44,12,50,120,37")
                + Nmea("GPGSV,2,2,08,13,17,150,29,15,60,180,40,18,84,210,45,21,77,240,44");
            GPSConnection gps = Connect("CoordSelect=0\nTimeSentence=0\n", epoch);
            ManualResetEvent fix = new ManualResetEvent(false);
            gps.SatelliteUpated += () => fix.Set();
            Assert.True(fix.WaitOne(5000));
            // The extra wait lets the GSA and GSV sentences after the fix be read before the
            // checks.
            Thread.Sleep(300);

            Assert.True(gps.IsTracking);
            Assert.Equal(37.5665, gps.latitude, 6);
            Assert.Equal(126.978, gps.longitude, 6);
            Assert.Equal(38.0, gps.altitude, 3);
            // Korea 2000 central belt (EPSG:5186), reference from PROJ 9.1 cs2cs
            Assert.Equal(198056.3667, gps.DLocalX, 3);
            Assert.Equal(551885.0306, gps.DLocalY, 3);
            // The expected local time is nine hours after the 05:15:30 UTC of 14 Dec 2026 in the
            // RMC sentence.
            Assert.Equal("2026-12-14 오후 2:15:30", gps.GPSTime);
            double course = 0, speed = 0;
            gps.GPSReceiver.GetCourseAndSpeed(ref course, ref speed);
            Assert.Equal(87.5, course, 3);
            // RMC speed is in knots: 10 × 1852 m / 3600 s ≈ 5.144 m/s.
            Assert.Equal(10 * 1852.0 / 3600, speed, 6);
            Assert.Equal(8, gps.SatellitesInUse);
            Assert.Equal(1.6, gps.PDOPs, 3);
            // The comma is replaced because the decimal separator follows the current culture.
            Assert.Equal("4.5m", gps.EstimatedAccuracy.Replace(",", "."));

            Assert.False(gps.gps_Disconnect());
            Assert.False(gps.IsTracking);
        }

        [Fact]
        public void SentenceWithBadChecksumIsIgnored()
        {
            string bad = Nmea("GPGGA,051530.00,3733.9900,N,12658.6800,E,1,08,0.9,38.0,M,26.5,M,,");
            // Swapping the last four characters, the checksum and CRLF, for "00\r\n" breaks the
            // checksum of a GGA whose real one is not 00.
            bad = bad.Substring(0, bad.Length - 4) + "00\r\n";
            GPSConnection gps = Connect("", bad + Nmea("GPGSA,A,3,05,07,09,12,13,15,18,21,,,,,1.6,0.9,1.3"));
            int sentences = 0, fixes = 0;
            gps.satNmea_Status += () => Interlocked.Increment(ref sentences);
            gps.SatelliteUpated += () => Interlocked.Increment(ref fixes);
            for (int i = 0; i < 30 && sentences < 3; i++)
                Thread.Sleep(100);

            Assert.True(sentences >= 3);
            // No fix event and an empty LocalY show the GGA was dropped, while PDOP 1.6 shows the
            // following GSA was still parsed.
            Assert.Equal(0, fixes);
            Assert.Equal("", gps.LocalY);
            Assert.Equal(1.6, gps.PDOPs, 3);
            gps.gps_Disconnect();
        }

        [Theory]
        [InlineData(0, 37.5665, 126.9780, 198056.3667, 551885.0306)]   // GRS80 central belt, EPSG:5186
        [InlineData(4, 37.5665, 126.9780, 197986.7455, 451579.8510)]   // Bessel modified central belt, EPSG:5174 (datum shift)
        public void WgsPointGivesItsKoreanTMGridCoordinates(int coordSelect, double lat, double lon, double x, double y)
        {
            // reference values from PROJ 9.1: cs2cs EPSG:4326 EPSG:5186 / EPSG:5174
            File.WriteAllText(ini, "CoordSelect=" + coordSelect + "\n");
            GPSConnection gps = new GPSConnection(1.1);
            // SetCoor reads CoordSelect from the file just written, so it must run before the
            // conversions.
            gps.SetCoor();
            gps.ConvertXYZ(lat, lon, 0);
            Assert.Equal(x, gps.DLocalX, 3);
            Assert.Equal(y, gps.DLocalY, 3);
            gps.ConvertToWGS(x, y, 0);
            Assert.Equal(lat, gps.CONVERTLAT, 6);
            Assert.Equal(lon, gps.CONVERTLON, 6);
        }
    }
}
