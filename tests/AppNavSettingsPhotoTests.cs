/*
 * Tests geoSync3's navigation, receiver settings and photo features by calling Form1's menu
 * handlers through AppHarness on a project that each test creates. Modal dialogs raised by those
 * handlers are answered by the Dialogs timer, which runs caller-supplied steps in order. Errors
 * from those steps are held in failure and rethrown by Check on the test thread. One test feeds
 * the receiver fixes through a socat pseudo-terminal pair written by a background thread. Results
 * are read from Form1's private and static fields by reflection.
 */
extern alias app;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NaviControl;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;
using Xunit;
using Form1 = app::geoSync3.Form1;

namespace geoSync3.Tests
{
    // geoSync3's navigation (destination from the map, by attribute, by coordinates; the navigation page with
    // bearing, distance and sound), the receiver settings dialogs and the photo attached to a feature, each
    // through Form1's menu handlers on a project the test makes.
    [Collection("WinForms")]
    public class AppNavSettingsPhotoTests : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// The geoGPS.ini next to the geoGPS assembly; the constructor and Dispose delete it so no
        /// test inherits another's port or receiver settings.
        /// </summary>
        static readonly string Ini = Path.Combine(Path.GetDirectoryName(typeof(geoGPS.GPSConnection).Assembly.Location), "geoGPS.ini");
        Form1 form;
        Process socat;
        /// <summary>
        /// Set false in Dispose to end the background loop that writes fixes to the
        /// pseudo-terminal.
        /// </summary>
        volatile bool writing;
        /// <summary>
        /// Holds an exception from a dialog step until Check rethrows it on the test thread.
        /// </summary>
        Exception failure;
        /// <summary>
        /// Counts message boxes that no step took and that the timer answered OK.
        /// </summary>
        int otherBoxes;
        System.Windows.Forms.Timer answering;

        public AppNavSettingsPhotoTests() { File.Delete(Ini); }

        /// <summary>
        /// Shuts down in order: stops the answering timer first so it cannot act on closing forms,
        /// then the form's thread and receiver connection, then the fix writer and socat.
        /// </summary>
        public void Dispose()
        {
            if (answering != null)
                answering.Dispose();
            if (form != null)
            {
                AppHarness.Call(form, "BasicThread_Stop");
                AppHarness.Get<geoGPS.GPSConnection>(form, "gpsConnect").gps_Disconnect();
                form.Close();
                form.Dispose();
            }
            writing = false;
            if (socat != null && !socat.HasExited)
                socat.Kill();
            File.Delete(Ini);
        }

        // A new project (FrmNewProject answered) whose _point layer (the program's template) holds one feature
        // "Well" at pixel (120, 100) of the map.
        IPoint NewProjectWithFeature()
        {
            form = AppHarness.Open();
            // The tick count makes the project name unique for each run.
            string name = "nav" + DateTime.Now.Ticks;
            AppHarness.WhenShown<app::geoSync3.FrmNewProject>(f =>
            {
                AppHarness.Get<TextBox>(f, "InputProjectName").Text = name;
                AppHarness.Call(f, "OK_Click");
            });
            AppHarness.Call(form, "Create_Project_Click");
            // Each step is called with the single argument "_point", so Call picks the
            // one-parameter overload of each handler.
            foreach (string step in new[] { "File_Copy", "Layer_Add", "ProjectFile_Write" })
                AppHarness.Call(form, step, "_point");
            // Converts pixel (120, 100) to map coordinates; later tests compare nav_X and nav_Y
            // against this point.
            IPoint p = Map.PointToMapPoint(120, 100);
            // Writes "Well" into field 1 of a new feature in the layer just added, which is the
            // last layer; the attribute search later finds it by this value.
            AddFeature(Map.Map.GetLayer(Map.Map.LayerCount - 1), p, 1, "Well");
            LayerControlForCombox layers = AppHarness.Get<LayerControlForCombox>(form, "layerControlForCombox1");
            // Refreshes the layer combo so it lists the new layer, then selects that layer.
            layers.Refresh();
            layers.SetLayer(Map.Map.LayerCount - 1);
            Map.MapRefresh();
            return p;
        }

        /// <summary>
        /// Order matters: BeginEdit before CreateFeature, and feat.Save before SaveEdit commits the
        /// edit to the class.
        /// </summary>
        static void AddFeature(ILayer layer, IPoint p, int field, string value)
        {
            IFeatureClass fc = (IFeatureClass)layer.Class;
            fc.BeginEdit();
            IFeature feat = fc.CreateFeature();
            feat.Shape = p;
            feat.SetValue(field, value);
            feat.Save();
            fc.SaveEdit();
        }

        MapControl Map { get { return AppHarness.Get<MapControl>(form, "mapControl1"); } }

        /// <summary>
        /// Passing typeof(Form1) makes AppHarness.Get read a static field.
        /// </summary>
        static T Static<T>(string name) { return AppHarness.Get<T>(typeof(Form1), name); }

        // Answers the dialogs that come up, one step each, in order; message boxes no step takes are answered
        // OK and counted. (A step must not open a modal dialog itself: the timer doesn't tick inside its own tick.)
        void Dialogs(params Func<Form, bool>[] steps)
        {
            // next is the index of the step waiting for a form; done ensures each form is offered
            // only once.
            int next = 0;
            HashSet<Form> done = new HashSet<Form>();
            // Only one answering timer runs at a time, so a new Dialogs call replaces the previous
            // steps.
            if (answering != null)
                answering.Dispose();
            answering = new System.Windows.Forms.Timer { Interval = 100 };
            answering.Tick += (s, e) =>
            {
                List<Form> forms = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && !(f is Form1) && !done.Contains(f))
                        forms.Add(f);
                foreach (Form f in forms)
                {
                    done.Add(f);
                    try
                    {
                        // A step that rejects a form does not advance; that form is answered OK if
                        // it is a message box, and the step waits for a later form.
                        if (next < steps.Length && steps[next](f))
                            next++;
                        else if (Box(DialogResult.OK)(f))
                            otherBoxes++;
                    }
                    catch (Exception ex) { failure = failure ?? ex; f.Close(); }
                    // Handles at most one form per tick; the others are picked up on later ticks.
                    return;
                }
            };
            answering.Start();
        }

        static Func<Form, bool> Box(DialogResult r)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns r.
            return f => { bool box = f.GetType().Name.Contains("MessageBox"); if (box) f.DialogResult = r; return box; };
        }

        static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            // Runs act only on forms of type T and reports whether the form was a T, so the step
            // is consumed only by its own dialog.
            return f => { if (f is T) act((T)f); return f is T; };
        }

        // The destination manager: the last destination chosen, "use navigation" ticked as a user does, OK.
        static Func<Form, bool> TakeLast()
        {
            return On<WayPointManager>(w =>
            {
                ListBox list = AppHarness.Get<ListBox>(w, "listBoxWayPointManager");
                list.SelectedIndex = list.Items.Count - 1;
                CheckBox navi = AppHarness.Get<CheckBox>(w, "checkBoxNavi");
                // Clicks through Control.OnClick, as a user would, and only when the box is
                // unchecked, so an already ticked box stays on.
                if (!navi.Checked)
                    typeof(Control).GetMethod("OnClick", All).Invoke(navi, new object[] { EventArgs.Empty });
                AppHarness.Call(w, "IDOK_Click");
            });
        }

        void Tap(int x, int y)
        {
            // Raises a left-button mouse-down at pixel (x, y) on the map control, as a tap.
            typeof(Control).GetMethod("OnMouseDown", All).Invoke(Map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        void Check() { if (failure != null) throw failure; }

        [Fact]
        public void CoordinateDestinationGivesBearingDistanceAndSoundFromFix()
        {
            // A random name, so the two pty links created by socat do not collide between runs.
            string link = "/tmp/geogps-nav-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.WriteAllText(Ini, "Port=" + link + "a\nCoordSelect=0\n");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + "a pty,raw,echo=0,link=" + link + "b") { UseShellExecute = false });
            // Waits up to 5 s (50 × 100 ms) for socat to create the "b" end.
            for (int i = 0; i < 50 && !File.Exists(link + "b"); i++)
                Thread.Sleep(100);
            writing = true;
            byte[] gga = Encoding.ASCII.GetBytes("$GPGGA,051530.00,3733.9900,N,12658.6800,E,1,08,0.9,38.0,M,26.5,M,,*57\r\n");
            // The writer lambda captures the variable gga, so assigning a new array later switches
            // the sentence it writes. An IOException, for example when socat is killed, just ends
            // the thread.
            new Thread(() =>
            {
                try
                {
                    // A buffer size of 1 sends each sentence out as it is written.
                    using (FileStream dev = new FileStream(link + "b", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                        while (writing) { dev.Write(gga, 0, gga.Length); Thread.Sleep(100); }
                }
                catch (IOException) { }
            }) { IsBackground = true }.Start();

            NewProjectWithFeature();
            AppHarness.Call(form, "Gps_Connect_Click");
            geoGPS.GPSConnection gps = AppHarness.Get<geoGPS.GPSConnection>(form, "gpsConnect");
            Assert.True(gps.IsTracking);
            // Waits up to 5 s for the first fix to give a local Y.
            for (int i = 0; i < 50 && gps.LocalY == ""; i++)
                Thread.Sleep(100);
            // target 4.8 m east and 6.4 m north of the fix: 8 m at 36.87°
            Dialogs(On<Coordinate_Add>(f =>
            {
                f.WAYPOINTNAME = "T";
                // "R" formatting keeps the full double value, so the offsets survive the round
                // trip through the text field.
                f.COORX = (gps.DLocalX + 4.8).ToString("R");
                f.COORY = (gps.DLocalY + 6.4).ToString("R");
                AppHarness.Call(f, "Search_Start_Click");
            }), TakeLast());
            // The Coordinate_Add dialog opens here, and then the destination manager; the Dialogs
            // steps answer both.
            AppHarness.Call(form, "Coordinate_Search_Click_1");
            AppHarness.Call(form, "Information_Navigation_Click");
            geoGPS.DatWnd datwnd = AppHarness.Get<geoGPS.DatWnd>(form, "datwnd");
            // Pumps events for up to 5 s (100 × 50 ms) until the distance label reflects the fix:
            // √(4.8² + 6.4²) = 8.
            for (int i = 0; i < 100 && datwnd.label3.Text != "거리 : 8m"; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Check();

            Assert.Equal("사용 중", datwnd.label.Text);
            // atan(4.8 / 6.4) = 36.87°, shown truncated as 36.
            Assert.Equal("방위각: 36º", datwnd.label1.Text);
            Assert.Equal("방향: 북동", datwnd.label2.Text);
            Assert.Equal("거리 : 8m", datwnd.label3.Text);
            Assert.Same(form, AppHarness.Get<Control>(form, "navigation1").Parent);
            Assert.Same(form, AppHarness.Get<Control>(form, "naviCompass1").Parent);
            Assert.False(AppHarness.Get<bool>(form, "navi_level1"));
            Assert.EndsWith("navi_level1.wav", AppHarness.Get<System.Media.SoundPlayer>(typeof(app::geoSync3.WavPlay), "player").SoundLocation);

            // heads-up, coming north from 2 m south: the target, 36.87° east of north, is drawn to the right
            Dialogs(f => { if (f is WayPointManager) AppHarness.Get<RadioButton>(f, "radioBtnHeadUp").Checked = true; return TakeLast()(f); });
            AppHarness.Call(form, "SearchPoint_Manger_Click");
            byte[] here = gga;
            // Writes a second fix for about 1 s (20 × 50 ms), then restores the first, so the
            // program sees movement north and takes that as the heading.
            gga = Encoding.ASCII.GetBytes("$GPGGA,051530.00,3733.9889,N,12658.6800,E,1,08,0.9,38.0,M,26.5,M,,*57\r\n");
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(50); }
            gga = here;
            Control navigation = AppHarness.Get<Control>(form, "navigation1");
            // 0.6435 rad = atan(4.8 / 6.4) = 36.87°: the target's angle from a heading of north.
            for (int i = 0; i < 100 && Math.Abs(AppHarness.Get<double>(navigation, "degreeForTriangle") - 0.6435) > 0.01; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Check();
            Assert.Equal(0.6435, AppHarness.Get<double>(navigation, "degreeForTriangle"), 2);
        }

        [Fact]
        public void LatLonDestinationLeavesTheReceiverPosition()
        {
            NewProjectWithFeature();
            // 37°33'59.4" N 126°58'40.8" E, Korea 2000 central belt (reference values of GpsTests)
            Dialogs(On<Coordinate_Add>(f =>
            {
                f.WAYPOINTNAME = "City";
                AppHarness.Get<RadioButton>(f, "RD_LATLON").Checked = true;
                f.LATDO = "37"; f.LATBUN = "33"; f.LATCHO = "59.4";
                f.LONDO = "126"; f.LONBUN = "58"; f.LONCHO = "40.8";
                AppHarness.Call(f, "Search_Start_Click");
            }), TakeLast());
            AppHarness.Call(form, "Coordinate_Search_Click_1");
            Check();

            Assert.Equal(198056.367, Static<double>("nav_X"), 2);
            Assert.Equal(551885.031, Static<double>("nav_Y"), 2);
            Assert.True(Static<bool>("start_navi"));
            // No receiver is connected in this test, so LocalX stays empty: the destination
            // conversion did not fill in the receiver position.
            Assert.Equal("", AppHarness.Get<geoGPS.GPSConnection>(form, "gpsConnect").LocalX);

            // the manager opened again while navigating: its box shows "use navigation", OK keeps it on
            Dialogs(TakeLast());
            AppHarness.Call(form, "SearchPoint_Manger_Click");
            Check();
            Assert.True(Static<bool>("start_navi"));
        }

        [Fact]
        public void MapTapBecomesDestination()
        {
            NewProjectWithFeature();
            IPoint p = Map.PointToMapPoint(50, 60);
            // Dialogs is armed only after this returns, so the message boxes and manager it
            // answers are those raised by the tap.
            AppHarness.Call(form, "Map_Search_Click");
            Dialogs(Box(DialogResult.OK), Box(DialogResult.Yes), TakeLast());
            Tap(50, 60);
            Check();

            Assert.Equal(p.X, Static<double>("nav_X"), 6);
            Assert.Equal(p.Y, Static<double>("nav_Y"), 6);
            Assert.True(Static<bool>("NaviCheck"));
            Assert.True(Static<bool>("start_navi"));
            // The destination list's first entry comes from the map pick; its name is followed by
            // 0 and True.
            Assert.StartsWith("지도에서 선택0,True,", Static<List<string>>("nav_point")[0]);
        }

        [Fact]
        public void FeatureFoundByAttributeBecomesDestination()
        {
            IPoint p = NewProjectWithFeature();
            // no layer holds PNU, so the finder says so and switches to the attribute search
            Dialogs(On<app::geoSync3.FormPOIFinder>(f =>
            {
                ComboBox fields = AppHarness.Get<ComboBox>(f, "CB_FieldList");
                fields.SelectedIndex = fields.Items.IndexOf("NAME");
                AppHarness.Get<TextBox>(f, "textBoxKeyword").Text = "We";
                AppHarness.Call(f, "btn_StartSearch_Click");
                ListView found = AppHarness.Get<ListView>(f, "listViewPOIs");
                Assert.Equal("Well", found.Items[0].Text);
                found.Items[0].Selected = true;
                // Deferred with BeginInvoke because this handler opens further dialogs, and a step
                // may not open a modal dialog inside the timer tick.
                f.BeginInvoke(new Action(() => AppHarness.Call(f, "menuItem1_Click")));
            }), Box(DialogResult.Yes), TakeLast());
            AppHarness.Call(form, "Attribute_Search_Click");
            Check();

            Assert.Equal(p.X, Static<double>("nav_X"), 6);
            Assert.Equal(p.Y, Static<double>("nav_Y"), 6);
            Assert.StartsWith("Well,True,", Static<List<string>>("nav_point")[0]);
            Assert.True(Static<bool>("NaviCheck"));
            Assert.True(Static<bool>("start_navi"));
        }

        [Fact]
        public void AddressFoundInAnyLayerIsListed()
        {
            IPoint p = NewProjectWithFeature();
            // two parcel layers (PNU, Jibun): the lot is in the first one only
            foreach (string lot in new[] { "1111010200100120003", "1111010200100990001" })
            {
                // Each lot gets its own temporary shapefile: the .shp and .shx are copied from the
                // program's empty_point template, and the .dbf is written from the bytes below
                // with the names PNU and Jibun placed in it.
                string file = "/tmp/pnu" + Guid.NewGuid().ToString("N").Substring(0, 8);
                File.Copy("/Program Files/geoSync3/maps/empty_point.shp", file + ".shp");
                File.Copy("/Program Files/geoSync3/maps/empty_point.shx", file + ".shx");
                byte[] dbf = new byte[98];
                dbf[0] = 3; dbf[8] = 97; dbf[10] = 40; dbf[43] = dbf[75] = (byte)'C'; dbf[48] = 19; dbf[80] = 20; dbf[96] = 13; dbf[97] = 26;
                Encoding.ASCII.GetBytes("PNU").CopyTo(dbf, 32);
                Encoding.ASCII.GetBytes("Jibun").CopyTo(dbf, 64);
                File.WriteAllBytes(file + ".dbf", dbf);
                ILayer layer = new FeatureLayerClass((IFeatureClass)((NorteZa.Driver.IDataFactory)new NorteZa.Driver.Shape.ShapeDataFactory("/tmp/")).Open(Path.GetFileName(file) + ".shp", true));
                Map.Map.AddLayer(layer);
                // Field 0 of the feature at p receives the lot string.
                AddFeature(layer, p, 0, lot);
            }
            // -1 shows that the search never got as far as counting results.
            int listed = -1;
            // The step returns true at once; the deferred body runs outside the tick, and the
            // boxes it raises go to the OK fallback and are counted.
            Dialogs(On<app::geoSync3.FormPOIFinder>(f => f.BeginInvoke(new Action(() =>
            {
                try
                {
                    // searched before a province is chosen: a box asks for one
                    AppHarness.Call(f, "BT_ADDSEARCH_Click");
                    AppHarness.Get<ComboBox>(f, "CB_SiDo").SelectedItem = "서울특별시";
                    AppHarness.Get<ComboBox>(f, "CB_SiGunGu").SelectedItem = "종로구";
                    AppHarness.Get<ComboBox>(f, "CB_UbMD").SelectedItem = "신교동";
                    AppHarness.Get<TextBox>(f, "TB_JIBearn_F").Text = "12";
                    AppHarness.Get<TextBox>(f, "TB_JIBearn_S").Text = "3";
                    AppHarness.Call(f, "BT_ADDSEARCH_Click");
                    listed = AppHarness.Get<ListView>(f, "listViewPOIs").Items.Count;
                }
                catch (Exception ex) { failure = ex; }
                // Called even after a failure, so the finder closes and Attribute_Search_Click
                // returns.
                AppHarness.Call(f, "menuItem2_Click");
            }))));
            AppHarness.Call(form, "Attribute_Search_Click");
            Check();

            Assert.Equal(1, listed);
            Assert.Equal(1, otherBoxes);    // the province box, no "검색한 주소가 없습니다"
        }

        [Fact]
        public void SettingsDialogsAreApplied()
        {
            NewProjectWithFeature();
            geoGPS.GPSConnection gps = AppHarness.Get<geoGPS.GPSConnection>(form, "gpsConnect");
            // Lists a dialog's controls that are not labels, in Controls order; the steps index
            // into this list.
            Func<Form, Control[]> inputs = f => { List<Control> l = new List<Control>(); foreach (Control c in f.Controls) if (!(c is Label)) l.Add(c); return l.ToArray(); };
            // OK_Click is looked up on the dialog's base type and invoked with null and
            // EventArgs.Empty.
            Action<Form> ok = f => f.GetType().BaseType.GetMethod("OK_Click", All).Invoke(f, new object[] { null, EventArgs.Empty });
            // Each step acts on whatever form comes up but is consumed only when the dialog's
            // title matches.
            Dialogs(f => { ((ComboBox)inputs(f)[0]).SelectedIndex = 0; ok(f); return f.Text == "좌표계 설정"; });
            AppHarness.Call(form, "coordinate_Click");
            Dialogs(f => { inputs(f)[1].Text = "/tmp/gps7"; ok(f); return f.Text == "GPS 설정"; });
            AppHarness.Call(form, "GPSSET_Click");
            Dialogs(f => { inputs(f)[1].Text = "caster.local"; ok(f); return f.Text == "RTK 설정"; });
            AppHarness.Call(form, "menuItem12_Click_1");
            // The Sky Plot window is only closed; nothing is applied from it.
            Dialogs(f => { f.Close(); return f.Text == "Sky Plot"; });
            AppHarness.Call(form, "Sky_Plot_Click");
            Check();

            Assert.Equal(-1, gps.CoordSelect);
            Assert.Equal("좌표계:WGS84", AppHarness.Get<string>(form, "coord"));
            Assert.Equal(6.87492e-06, Map.Map.MapScale, 10);
            string ini = File.ReadAllText(Ini);
            Assert.Contains("Port=/tmp/gps7", ini);
            Assert.Contains("RTK.Host=caster.local", ini);
        }

        [Fact]
        public void PhotoIsAttachedToTappedFeature()
        {
            NewProjectWithFeature();
            string shot = Path.Combine(Path.GetTempPath(), "shot-" + Guid.NewGuid().ToString("N") + ".jpg");
            using (Bitmap b = new Bitmap(8, 8))
                b.Save(shot, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Makes the camera dialog return this 8×8 JPEG instead of capturing.
            Microsoft.WindowsMobile.Forms.CameraCaptureDialog.ChosenFile = shot;
            // the prompt answered, test() waits on the UI thread; the feature is tapped from a timer
            System.Windows.Forms.Timer tap = new System.Windows.Forms.Timer { Interval = 500 };
            tap.Tick += (s, e) => { tap.Dispose(); Tap(120, 100); };
            // The first box starts the 500 ms tap timer as it is answered, so the tap lands while
            // the program waits for a feature.
            Dialogs(f => { tap.Start(); return Box(DialogResult.OK)(f); }, Box(DialogResult.Yes), Box(DialogResult.OK));
            AppHarness.Call(form, "Take_Picture_Click");
            // Waits up to 5 s for the gpscon thread to end and camera mode to turn off.
            for (int i = 0; i < 100 && (AppHarness.Get<Thread>(form, "gpscon").IsAlive || AppHarness.Get<bool>(form, "run_cameramode")); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Cleared before Check, so a failure does not leave the file set for later tests.
            Microsoft.WindowsMobile.Forms.CameraCaptureDialog.ChosenFile = null;
            Check();

            IFeatureClass fc = (IFeatureClass)Map.Map.GetLayer(Map.Map.LayerCount - 1).Class;
            IFeatureCursor cur = fc.Search(null);
            cur.Flush();
            // The photo path is read from field 3 of the first feature of the last layer.
            string photo = cur.Next().GetValue(3).ToString();
            Assert.EndsWith(".jpg", photo);
            Assert.True(File.Exists(photo));
            string[] gsp = File.ReadAllLines("/My Documents/My Project/" + AppHarness.Get<string>(form, "project_filename") + ".gsp");
            // The photo path must also be the last line of the project's .gsp file.
            Assert.Equal(photo, gsp[gsp.Length - 1]);
            Assert.Equal("사진촬영 시작", AppHarness.Get<MenuItem>(form, "Take_Picture").Text);
            Assert.True(AppHarness.Get<Control>(form, "Quick_Start_Survey").Enabled);
        }
    }
}
