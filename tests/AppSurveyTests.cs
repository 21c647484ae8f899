/*
 * Drives geoSync3's main window through its private click handlers, reached by name with the Call,
 * Get and Set helpers, while a pty pair plays the GPS receiver. Each test instance writes
 * geoGPS.ini and starts socat. The program reads the "a" end and the test writes checksummed NMEA
 * into the "b" end, with an idle timer sending a GSA line every 200 ms. Fix sends one RMC and GGA
 * pair, and Survey waits for the form's recording thread before reading the connection's local
 * coordinates. The tests compare those coordinates with the shapefiles saved under the project
 * name.
 */
extern alias app;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Driver.Shape;
using NorteZa.Geometry;
using Xunit;
using Form1 = app::geoSync3.Form1;
using FrmShapeStyle = app::geoSync3.FrmShapeStyle;
using Timer = System.Windows.Forms.Timer;
using static geoSync3.Tests.AppHarness;

namespace geoSync3.Tests
{
    // GPS connect and surveys from geoSync3's menu and toolbar. The receiver is a socat pty pair: geoGPS.ini (as
    // SetGPS writes it) points the program's GPSConnection at one end, the test writes NMEA into the other.
    [Collection("WinForms")]
    public class AppSurveyTests : IDisposable
    {
        /// <summary>
        /// The ini goes next to the geoGPS assembly and is deleted in Dispose.
        /// </summary>
        readonly string ini = Path.Combine(Path.GetDirectoryName(typeof(geoGPS.GPSConnection).Assembly.Location), "geoGPS.ini");
        /// <summary>
        /// The random suffix gives each test instance its own pty links; "a" and "b" are appended
        /// for the two ends.
        /// </summary>
        readonly string link = "/tmp/svy-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Every file the program saves for this project starts with this name, which is how
        /// Dispose finds them.
        /// </summary>
        readonly string project = "svy" + Guid.NewGuid().ToString("N").Substring(0, 6);
        readonly Process socat;
        readonly FileStream dev;
        readonly Timer idle;
        Form1 form;
        /// <summary>
        /// Each Fix call adds one to this counter, so consecutive fixes are one second apart.
        /// </summary>
        int second;

        public AppSurveyTests()
        {
            // The ini is written before socat starts and before the program opens the port it
            // names.
            File.WriteAllText(ini, "Port=" + link + "a\nCoordSelect=0\nTimeSentence=0\n");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + "a pty,raw,echo=0,link=" + link + "b") { UseShellExecute = false });
            // Polls up to 50 times at 100 ms, about 5 s, for socat to create the link. If the link
            // never appears, the FileStream open below throws.
            for (int i = 0; i < 50 && !File.Exists(link + "b"); i++)
                Thread.Sleep(100);
            // A buffer size of 1 means each Write reaches the pty at once instead of waiting in a
            // buffer.
            dev = new FileStream(link + "b", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            idle = new Timer { Interval = 200 };
            // Between fixes the receiver keeps sending a GSA sentence (3D fix, satellites, DOP
            // values), which carries no position.
            idle.Tick += (s, e) => Write("GPGSA,A,3,05,07,09,12,13,15,18,21,,,,,1.6,0.9,1.3");
            idle.Start();
        }

        public void Dispose()
        {
            // The idle timer is disposed first so that nothing writes to dev after dev is closed.
            idle.Dispose();
            if (form != null)
            {
                Call(form, "BasicThread_Stop");
                form.Close();
                form.Dispose();
            }
            dev.Dispose();
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit();
            File.Delete(link + "a");
            File.Delete(link + "b");
            File.Delete(ini);
            // Deletes every file whose name starts with the project name, which also covers the
            // "b" polygon layer.
            foreach (string f in Directory.GetFiles("/My Documents/My Project", project + "*"))
                File.Delete(f);
        }

        void Write(string body)
        {
            // The NMEA checksum is the XOR of every character between "$" and "*", written as two
            // upper-case hex digits. For example, the body "AB" gives 0x41 ^ 0x42 = 0x03, written
            // "*03".
            int c = 0;
            foreach (char ch in body)
                c ^= ch;
            byte[] b = Encoding.ASCII.GetBytes("$" + body + "*" + c.ToString("X2") + "\r\n");
            dev.Write(b, 0, b.Length);
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // One fix dn/de metres north/east of 37.5665 N 126.978 E (accuracy 5 x HDOP), at 15:05:30 UTC + n s,
        // i.e. 오전 12:05 Korean time.
        void Fix(double dn, double de, double hdop = 0.9)
        {
            // Only the time of day is sent, as HHmmss followed by ".00". The third call sends
            // 150532.00.
            string t = new DateTime(2026, 12, 14, 15, 5, 30).AddSeconds(second++).ToString("HHmmss") + ".00";
            // Metres are converted to degrees with fixed factors, 111000 m per degree of latitude
            // and 88200 m per degree of longitude. So dn = 111 moves the fix 0.001 degrees north.
            double lat = 37.5665 + dn / 111000.0, lon = 126.978 + de / 88200.0;
            // NMEA ddmm.mmmm form is whole degrees times 100 plus minutes. For example, 37.5665
            // gives 3700 + 0.5665 * 60 = 3733.99, written 3733.990000.
            string ns = ((int)lat * 100 + (lat - (int)lat) * 60).ToString("0000.000000", Inv);
            // Longitude needs three degree digits: 126.978 gives 12658.680000.
            string ew = ((int)lon * 100 + (lon - (int)lon) * 60).ToString("00000.000000", Inv);
            Write("GPRMC," + t + ",A," + ns + ",N," + ew + ",E,1.0,45.0,141226,,,A");
            // GGA carries fix quality 1, 8 satellites, the HDOP and an altitude of 38.0 m, which
            // the quick mark test checks against.
            Write("GPGGA," + t + "," + ns + ",N," + ew + ",E,1,08," + hdop.ToString(Inv) + ",38.0,M,26.5,M,,");
        }

        /// <summary>
        /// Runs the message loop on the test thread for at least ms milliseconds, so timers,
        /// dialogs and the form's updates are processed while the test waits.
        /// </summary>
        static void Pump(int ms)
        {
            for (Stopwatch w = Stopwatch.StartNew(); w.ElapsedMilliseconds < ms;)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Answers the next visible form that matches (a geoGPS dialog by its title, a message box by its type).
        static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            // The timer polls every 100 ms and disposes itself before acting. It therefore answers
            // only one form, even when act opens another modal form and the loop keeps running.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && match(f))
                    {
                        timer.Dispose();
                        act(f);
                        return;
                    }
            };
            timer.Start();
        }

        // Fills a geoGPS settings dialog (text boxes by field name) and confirms it with its 확인 menu.
        static void Settings(string title, Action<Form> fill, params string[] boxes)
        {
            Answer(f => f.Text == title, f =>
            {
                fill(f);
                // boxes is read in pairs of field name and text; for example, "height", "1.5" sets
                // the height box. fill runs first so that check boxes and radio buttons are set
                // before the texts.
                for (int i = 0; i < boxes.Length; i += 2)
                    Get<TextBox>(f, boxes[i]).Text = boxes[i + 1];
                f.Menu.MenuItems[0].PerformClick();
            });
        }

        // A new project, then the receiver connected from the toolbar.
        void OpenProjectAndConnect(bool connect = true)
        {
            form = Open();
            // The new-project dialog's handler is registered before the click that opens it.
            WhenShown<app::geoSync3.FrmNewProject>(f =>
            {
                Get<TextBox>(f, "InputProjectName").Text = project;
                Call(f, "OK_Click");
            });
            Call(form, "Create_Project_Click");
            if (!connect)
                return;
            Call(form, "Sattellite_Click");
            Assert.True(Gps.IsTracking);
        }

        void StartSurvey(string style, Action<FrmShapeStyle> choose = null)
        {
            // style is the name of a radio button on FrmShapeStyle. null keeps the dialog's
            // default, which the point tests rely on.
            WhenShown<FrmShapeStyle>(f =>
            {
                if (style != null)
                    Get<RadioButton>(f, style).Checked = true;
                choose?.Invoke(f);
                Call(f, "YES_Click");
            });
            Call(form, "Quick_Start_Survey_Click");
        }

        void Stop()
        {
            // The message box that stopping brings up is closed by a timer armed before the click.
            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
            Call(form, "Quick_Stop_Survey_Click");
        }

        IFeatureClass Layer(string suffix)
        {
            // suffix is appended to the project name, so "_point" opens project + "_point.shp",
            // read-only.
            return (IFeatureClass)((NorteZa.Driver.IDataFactory)new ShapeDataFactory("\\My Documents\\My Project\\")).Open(project + suffix + ".shp", false);
        }

        geoGPS.GPSConnection Gps
        {
            get { return Get<geoGPS.GPSConnection>(form, "gpsConnect"); }
        }

        // Sends each fix (dn, de, hdop, used), waits until the recording thread it started (GPStd2) has finished,
        // and gives the mean grid position of the fixes marked used.
        double[] Survey(params object[][] fixes)
        {
            // n counts only the fixes marked used; if none are used, the mean is NaN.
            double x = 0, y = 0, n = 0;
            foreach (object[] f in fixes)
            {
                // The thread is captured before the fix so that a new GPStd2 can be told apart
                // from the previous one.
                Thread before = Get<Thread>(form, "GPStd2"), now = before;
                Fix((double)f[0], (double)f[1], (double)f[2]);
                // Waits up to 200 rounds of roughly 10 ms for GPStd2 to become a different thread
                // and then finish. The loop re-reads the field after each pump.
                for (int i = 0; i < 200 && (now == before || now.IsAlive); i++, now = Get<Thread>(form, "GPStd2"))
                    Pump(10);
                // Gives the message loop a little more time after the thread ends, before DLocalX
                // and DLocalY are read.
                Pump(30);
                if ((bool)f[3])
                {
                    x += Gps.DLocalX;
                    y += Gps.DLocalY;
                    n++;
                }
            }
            return new[] { x / n, y / n };
        }

        /// <summary>
        /// Packs one fix for Survey: offsets in metres, the HDOP, and whether the expected mean
        /// counts it.
        /// </summary>
        static object[] F(double dn, double de, double hdop = 0.9, bool used = true)
        {
            return new object[] { dn, de, hdop, used };
        }

        /// <summary>
        /// Flattens the vertices to x0, y0, x1, y1, and so on; i / 2 is the vertex and i % 2
        /// chooses X or Y.
        /// </summary>
        static double[] Coords(IGeometry g)
        {
            IPointCollection c = (IPointCollection)g;
            double[] r = new double[2 * c.PointCount];
            for (int i = 0; i < r.Length; i++)
                r[i] = i % 2 == 0 ? c.GetPoint(i / 2).X : c.GetPoint(i / 2).Y;
            return r;
        }

        [Fact]
        public void PointSurveysPauseAndSaveTheMeanOfTheMostAccurateFixes()
        {
            OpenProjectAndConnect();
            StartSurvey(null);
            double[] a = Survey(F(0, 0));
            // paused: the fix is not kept, the live position loop runs
            Call(form, "Quick_Pause_Survey_Click");
            Assert.True(Get<Thread>(form, "BasicThread").IsAlive);
            // This far-off fix comes while the survey is paused, and the expected point does not
            // use it.
            Survey(F(50, 50));
            Call(form, "Survey_Pause_Click");
            double[] b = Survey(F(3, 0), F(0, 6));
            // b is the mean of two fixes, so (a + 2b) / 3 is the plain mean of all three counted
            // fixes.
            double[] first = { (a[0] + 2 * b[0]) / 3, (a[1] + 2 * b[1]) / 3 };
            Stop();
            // the second point into the existing layer: of 4 fixes the best 3 (68.7 %) are averaged
            StartSurvey(null);
            // The HDOP 3.0 fix has an accuracy of 15 m against 4.5 m for the others, so it is the
            // fix left out.
            double[] second = Survey(F(20, 0), F(60, 60, 3.0, false), F(23, 0), F(20, 6));
            Stop();

            IFeatureClass points = Layer("_point");
            Assert.Equal(2, points.FeatureCount);
            IPoint p = (IPoint)points.GetFeature(0).Shape, q = (IPoint)points.GetFeature(1).Shape;
            Assert.Equal(first[0], p.X, 2);
            Assert.Equal(first[1], p.Y, 2);
            Assert.Equal(second[0], q.X, 2);
            Assert.Equal(second[1], q.Y, 2);
            Assert.Equal("점2", points.GetFeature(1).GetValue(1));
            Assert.StartsWith("2026-12-15T00:05:", (string)points.GetFeature(1).GetValue(5));
        }

        [Fact]
        public void LineSurveysMeasureEachLineAloneAndContinueTheSelectedLine()
        {
            OpenProjectAndConnect();
            Call(form, "Attribute_Information_Click");
            StartSurvey("ShpStyle_PolyLine");
            Survey(F(0, 0), F(10, 0), F(20, 0), F(30, 0));
            Stop();
            StartSurvey("ShpStyle_PolyLine");
            // After continuing, this line gets 3 vertices here, 2 after the zooms and 2 more
            // later; the 50,50 fix arrives while paused and is dropped. That makes 7 vertices, or
            // 14 coordinates.
            Survey(F(0, 40), F(0, 50), F(0, 55));
            // zoomed in and out while walking: the line is drawn on from a later vertex
            Call(form, "Full_ZoomIn_Click");
            Call(form, "Full_ZoomOut_Click");
            Survey(F(0, 58), F(0, 60));
            // The readout is taken before Stop, while the line is still being recorded.
            string shown = Get<geoGPS.DatWnd>(form, "datwnd").label5.Text;
            Stop();
            // the second line picked on the map (as Shape_Select's tool does) and continued: starts paused
            ILayer layer = Get<NorteZa.MapControls.MapControl>(form, "mapControl1").Map.GetLayer(0);
            // SelectedFeature is static and is set directly; feature 1 is the second line.
            app::geoSync3.AppInfo.SelectedFeature = ((IFeatureClass)layer.Class).GetFeature(1);
            Call(form, "continue_feature_Click");
            Survey(F(50, 50));
            Call(form, "Quick_Pause_Survey_Click");
            Survey(F(0, 70), F(0, 80));
            Stop();

            IFeatureClass lines = Layer("_polyline");
            Assert.Equal(2, lines.FeatureCount);
            Assert.Equal("선2", lines.GetFeature(1).GetValue(1));
            double[] c = Coords(lines.GetFeature(1).Shape);
            Assert.Equal(14, c.Length);
            // the length readout of the second line counts that line only, each segment once, from its
            // second vertex on (the readout starts at the third vertex)
            double length = 0;
            // i = 2, 4, 6 gives segments 1-2, 2-3 and 3-4, the northward steps of 5, 3 and 2 m,
            // about 10 m in all.
            for (int i = 2; i + 3 < 10; i += 2)
                length += Math.Sqrt(Math.Pow(c[i + 2] - c[i], 2) + Math.Pow(c[i + 3] - c[i + 1], 2));
            Assert.EndsWith("m", shown);
            // Substring(4) drops the four-character label before the number, and TrimEnd removes
            // the unit.
            Assert.Equal(length, double.Parse(shown.Substring(4).TrimEnd('m')), 2);
        }

        [Fact]
        public void PolygonSurveyShowsTheAreaOfThePolygonBeingRecorded()
        {
            OpenProjectAndConnect();
            Call(form, "Attribute_Information_Click");
            StartSurvey("ShpStyle_Polygon");
            Survey(F(0, 0), F(30, 0), F(30, 30), F(0, 30), F(-5, 15));
            Stop();
            // the second into a new layer
            StartSurvey("ShpStyle_Polygon", f =>
            {
                Get<CheckBox>(f, "Create_NewLayer").Checked = true;
                Get<TextBox>(f, "Layer_Name").Text = project + "b";
            });
            // A 10 by 10 m square plus a 2 m deep triangle on a 10 m side gives about 110 m².
            Survey(F(100, 0), F(110, 0), F(110, 10), F(100, 10), F(98, 5));
            string shown = Get<geoGPS.DatWnd>(form, "datwnd").label5.Text;
            Stop();

            Assert.Equal(1, Layer("_polygon").FeatureCount);
            IFeatureClass polygons = Layer("b_polygon");
            Assert.Equal(1, polygons.FeatureCount);
            double[] c = Coords(polygons.GetFeature(0).Shape);
            double area = 0;
            for (int i = 0; i < c.Length; i += 2)
                area += c[i] * c[(i + 3) % c.Length] - c[(i + 2) % c.Length] * c[i + 1];
            // The rounded value is formatted with the current culture, and the label has to match
            // it exactly.
            Assert.Equal("면적: " + Math.Round(Math.Abs(area / 2), 3) + "㎡", shown);
        }

        [Fact]
        public void QuickMarkWithManualOffsetStoresItselfAfterThreeFixes()
        {
            OpenProjectAndConnect();
            // Armed before the click that opens the antenna dialog.
            Settings("안테나 설정", f => { }, "height", "1.5");
            Call(form, "Antenna_Hight_Click");
            // manual point offset: 2 m at azimuth 90 (east)
            Settings("Offset 설정", f =>
            {
                Get<CheckBox>(f, "use").Checked = true;
                Get<RadioButton>(f, "manual").Checked = true;
            }, "az", "90", "h", "2");
            Call(form, "Offset_Set_Click");
            Assert.True(Get<bool>(form, "offset_mode"));

            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
            WhenShown<FrmShapeStyle>(f => Call(f, "YES_Click"));
            Call(form, "Quick_quick_mark_Click");
            double[] mean = Survey(F(0, 0), F(3, 0), F(0, 3));
            // No further click is made; the mark has to store itself while the loop runs for 1.5
            // s.
            Pump(1500);

            // The GGA altitude of 38.0 m minus the 1.5 m antenna height.
            Assert.Equal(38.0 - 1.5, Gps.DLocalZ, 3);
            IFeatureClass marks = Layer("_point(Quick)");
            Assert.Equal(1, marks.FeatureCount);
            IPoint p = (IPoint)marks.GetFeature(0).Shape;
            // The 2 m east offset appears as +2 on X only.
            Assert.Equal(mean[0] + 2, p.X, 2);
            Assert.Equal(mean[1], p.Y, 2);
            Assert.False(Get<bool>(form, "quickmark_mode"));
            // as after a normal stop: the receiver can be disconnected
            Assert.True(Get<MenuItem>(form, "GPS_DisConnect").Enabled);
            Assert.True(Get<PictureBox>(form, "Sattellite").Enabled);
        }

        [Fact]
        public void ConnectShowsTheLivePositionAndDisconnectReleasesTheReceiver()
        {
            OpenProjectAndConnect(false);
            // with a map loaded (a project opened from its file) the connection starts the live position loop
            Set(form, "map_load", true);
            Call(form, "Gps_Connect_Click");
            Assert.True(Gps.IsTracking);
            Assert.False(Get<MenuItem>(form, "Gps_Connect").Enabled);
            Fix(0, 0);
            Pump(400);
            // One fix and 400 ms of pumping are enough for the live position to fill in LocalY.
            Assert.NotEqual("", Gps.LocalY);
            Assert.True(Get<Thread>(form, "BasicThread").IsAlive);
            Call(form, "GPS_DisConnect_Click");
            Assert.False(Gps.IsTracking);
            // Disconnecting clears the BasicThread field itself, not just the thread.
            Assert.Null(Get<Thread>(form, "BasicThread"));
            Assert.True(Get<MenuItem>(form, "Gps_Connect").Enabled);
        }
    }
}
