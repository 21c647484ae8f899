/*
 * Drives the main form's project, view and information handlers end to end: each test calls them
 * by name through AppHarness, answers the dialogs they open with timers that poll
 * Application.OpenForms, and then checks the files, map and fields they leave behind. Most tests
 * first make a fresh project under Dir with NewProject, so later checks read that project's .gsp,
 * .set and shapefiles. An answer is always queued before the call that opens its dialog, because a
 * modal dialog keeps that call from returning until it closes. Close disposes the form and pumps
 * messages so the next test starts without it.
 */
extern alias app;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;
using Xunit;
using H = geoSync3.Tests.AppHarness;
using F = app::geoSync3.Form1;

namespace geoSync3.Tests
{
    // The File, View and Info jobs of geoSync3's main form, each run through Form1's handlers as the
    // menu calls them, on a project the test makes. Helpers kept in this file: NewProject, Answer (a dialog
    // told by its type name: Mono's file dialog form and message boxes), AnswerFile, Mouse, Drag, Dxf.
    [Collection("WinForms")]
    public class AppFileViewInfoTests
    {
        /// <summary>
        /// Rooted project folder that the handlers write into; every expected .gsp, .set and
        /// shapefile path in these tests is built from it.
        /// </summary>
        const string Dir = "/My Documents/My Project/";
        /// <summary>
        /// Reaches the private fields and nested types of Mono's dialog classes, which AnswerFile
        /// reads by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// A null form opens a new main form first. The FrmNewProject answer is queued before
        /// Create_Project_Click, and it types the name and presses OK. The name is "t8a" plus the
        /// last ten digits of the tick count: Ticks 638400000001234567 gives 1234567, so the name
        /// is "t8a1234567".
        /// </summary>
        static F NewProject(F form, out string name)
        {
            form = form ?? H.Open();
            // The name goes into the local n because a lambda cannot capture an out parameter.
            string n = name = "t8a" + DateTime.Now.Ticks % 10000000000;
            H.WhenShown<app::geoSync3.FrmNewProject>(f => { H.Get<TextBox>(f, "InputProjectName").Text = n; H.Call(f, "OK_Click"); });
            H.Call(form, "Create_Project_Click");
            return form;
        }

        /// <summary>
        /// Matches by type name, so it can answer dialog types that the test code can't name. It
        /// polls every 100 ms and keeps polling until a visible form of that name appears.
        /// </summary>
        static void Answer(string typeName, Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == typeName && f.Visible)
                    {
                        // The timer is disposed before the answer runs, so an answer that opens
                        // another dialog of the same type isn't answered a second time.
                        timer.Dispose();
                        answer(f);
                        return;
                    }
            };
            timer.Start();
        }

        // Mono's OpenFileDialog: the path typed into its name box, then its Open button.
        static void AnswerFile(string path)
        {
            Answer("DialogForm", f =>
            {
                // Mono's DialogForm keeps its FileDialog in a private "owner" field; the name box
                // and the Open button are private fields of FileDialog.
                object dlg = typeof(CommonDialog).GetNestedType("DialogForm", Any).GetField("owner", Any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
            });
        }

        /// <summary>
        /// Invokes the map control's protected mouse handler by name with a left-button, one-click
        /// event at x,y.
        /// </summary>
        static void Mouse(MapControl map, string what, int x, int y) => H.Call(map, what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        /// <summary>
        /// Always presses at (20,20): Drag(map, 60, 60) sweeps a 40 by 40 pixel rectangle, and
        /// Drag(map, 60, 20) a 40-pixel move to the right.
        /// </summary>
        static void Drag(MapControl map, int x, int y)
        {
            Mouse(map, "OnMouseDown", 20, 20);
            Mouse(map, "OnMouseMove", x, y);
            Mouse(map, "OnMouseUp", x, y);
        }

        static void Dxf(string path, params string[] entity)
        {
            // DXF is pairs of group-code and value lines; the lines given go right after the "0"
            // code that opens the ENTITIES section, so they start with an entity name such as
            // "LINE", then "8" and a layer, then 10/20 and 11/21 coordinates.
            File.WriteAllLines(path, new[] { "0", "SECTION", "2", "ENTITIES", "0" }.Concat(entity).Concat(new[] { "0", "ENDSEC", "0", "EOF" }));
        }

        static MapControl Map(F form) => H.Get<MapControl>(form, "mapControl1");

        static void Close(Form form)
        {
            form.Close();
            form.Dispose();
            // Lets queued close and dispose messages run before the next test opens a form.
            Application.DoEvents();
        }

        [Fact]
        public void NewProjectCreatesItsFileAndMapAndStartsTheCountsAgain()
        {
            F form = H.Open();
            // Set to 7 first so that the 0 checked later shows Create_Project_Click reset the
            // count.
            H.Set(form, "point_count", 7);
            string name;
            NewProject(form, out name);
            Assert.True(File.Exists(Dir + name + ".gsp"));
            Assert.Equal(name, Map(form).Map.MapName);
            Assert.Equal(0, H.Get<int>(form, "point_count"));
            Close(form);
        }

        [Fact]
        public void OpenProjectLoadsItsShapefileDrawingAndGridWithTheirStylesOnce()
        {
            string a, b;
            F form = NewProject(null, out a);
            foreach (string type in new[] { "_polyline", "_point" }) // the survey's layers, as Edit_Begin_Start_Layer makes them
                foreach (string step in new[] { "File_Copy", "Layer_Add", "ProjectFile_Write" })
                    H.Call(form, step, type);
            // A .set only for the polyline layer; its "/"-separated values end in font size then
            // scale, so the 12 is the LabelFontSize checked at layer 0.
            File.WriteAllText(Dir + a + "_polyline.set", "0/255/255/255/255/0/0/3/Nothing/12/300");
            Dxf(Dir + a + "_plan.dxf", "LINE", "8", "ROADS", "10", "0.0", "20", "0.0", "11", "10.0", "21", "5.0");
            foreach (string ext in new[] { ".shp", ".shx", ".dbf" }) // a grid layer as GridRotation makes it
                File.Copy("/Program Files/geoSync3/maps/empty_polyline" + ext, Dir + a + "_GridPolyline" + ext);
            // Appends the drawing and grid shapefile paths in backslash form and two identical
            // rotation records; the angle checked is 30, not 60, so the repeated record is applied
            // once.
            File.AppendAllLines(Dir + a + ".gsp", new[] { "\\My Documents\\My Project\\" + a + "_plan.dxf",
                "\\My Documents\\My Project\\" + a + "_GridPolyline.shp", "로테이션$30#2#255,0,0#5", "로테이션$30#2#255,0,0#5" });
            // Making b moves the form off project a, so a is then loaded over another open
            // project.
            NewProject(form, out b);

            AnswerFile(Dir + a + ".gsp");
            H.Call(form, "Project_Load_Click");
            NorteZa.Carto.Map map = Map(form).Map;
            Assert.Equal(a, map.MapName);
            // Four layers: the two survey layers, the drawing and the grid.
            Assert.Equal(4, map.LayerCount);
            Assert.Equal(12, ((IFeatureLayer)map.GetLayer(0)).LabelFontSize);
            Assert.Equal(15, ((IFeatureLayer)map.GetLayer(1)).LabelFontSize); // no .set: defaults, not the layer before
            Assert.Equal(30.0, Convert.ToDouble(map.MapAngle), 3);

            // the project already open is refused
            AnswerFile(Dir + a + ".gsp");
            // The refusal shows a message box; closing it lets Project_Load_Click return, and the
            // same Map object shows nothing was reloaded.
            Answer("MessageBoxForm", m => m.Close());
            H.Call(form, "Project_Load_Click");
            Assert.Same(map, Map(form).Map);

            // A project without a grid doesn't keep the grid's rotation record of the one before.
            AnswerFile(Dir + b + ".gsp");
            H.Call(form, "Project_Load_Click");
            Assert.Equal(0, Convert.ToInt32(H.Get<object>(form, "rotvalue")));
            Close(form);
        }

        [Fact]
        public void DeleteProjectRemovesItsFilesWithTheQuickLayer()
        {
            string a, b;
            F form = NewProject(null, out a);
            // With quickmark_mode on, the "_point" layer goes to the "(Quick)" shapefile, which
            // the removal below must delete too.
            H.Set(form, "quickmark_mode", true);
            H.Call(form, "File_Copy", "_point");
            H.Call(form, "ProjectFile_Write", "_point");
            // b becomes the open project, so a is the one removed and b's file must survive.
            NewProject(form, out b);
            H.WhenShown<app::geoSync3.Project_Remove>(f =>
            {
                ListView list = H.Get<ListView>(f, "Project_List");
                // The entry for a is chosen through FocusedItem; the Yes answer for
                // Select_Remove_Click's confirmation box is queued just before that call.
                foreach (ListViewItem item in list.Items)
                    if (item.Text == a + ".gsp")
                        list.FocusedItem = item;
                Answer("MessageBoxForm", m => m.DialogResult = DialogResult.Yes);
                H.Call(f, "Select_Remove_Click");
                // Closing the remover lets ProjectRemove_Click return to the test.
                f.Close();
            });
            H.Call(form, "ProjectRemove_Click");
            Assert.False(File.Exists(Dir + a + ".gsp"));
            Assert.False(File.Exists(Dir + a + "_point(Quick).shp"));
            Assert.True(File.Exists(Dir + b + ".gsp"));
            Close(form);
        }

        [Fact]
        public void AddDrawingThenLabelSettingsThenRemoveLayer()
        {
            string a;
            F form = NewProject(null, out a);
            string dxf = Dir + a + "_bg.dxf";
            // One LINE on layer POLES from (200000,450000) to (200300,450100), and one SOLID on
            // layer LOT with corners between x 200200 and 200300 and y 450000 and 450050.
            Dxf(dxf, "LINE", "8", "POLES", "10", "200000.0", "20", "450000.0", "11", "200300.0", "21", "450100.0", "0", "SOLID", "8", "LOT",
                "10", "200200.0", "20", "450000.0", "11", "200300.0", "21", "450000.0", "12", "200200.0", "22", "450050.0", "13", "200300.0", "23", "450050.0");
            AnswerFile(dxf);
            H.Call(form, "BackMapOpen_Click");
            NorteZa.Carto.Map map = Map(form).Map;
            Assert.Equal(1, map.LayerCount);
            // Slashes are made the same on both sides, since the path may be stored with either
            // separator.
            Assert.Contains(dxf.Replace('/', '\\'), File.ReadAllText(Dir + a + ".gsp").Replace('/', '\\'));
            // the view shows the drawing, and the live position loop runs
            Assert.True(map.Envelope.MinX <= 200000 && map.Envelope.MaxX >= 200300 && map.Envelope.MinY <= 450000 && map.Envelope.MaxY >= 450100);
            Assert.True(H.Get<System.Threading.Thread>(form, "BasicThread").IsAlive);

            H.WhenShown<app::geoSync3.FrmLayers>(f =>
            {
                // Index 1 of CB_Field ends as LableFieldIndex 0, as the assertion below shows.
                H.Get<ComboBox>(f, "CB_Field").SelectedIndex = 1;
                H.Get<ComboBox>(f, "CB_FontSize").SelectedItem = "21";
                H.Get<ComboBox>(f, "CB_Scale").SelectedItem = "600";
                H.Call(f, "OK_Click");
            });
            H.Call(form, "Layer_Setting_Click");
            IFeatureLayer layer = (IFeatureLayer)map.GetLayer(0);
            Assert.Equal(0, layer.LableFieldIndex);
            Assert.Equal(21, layer.LabelFontSize);
            string saved = File.ReadAllText(Dir + a + "_bg.set");
            // The saved settings end with the chosen font size and scale, "/21/600".
            Assert.EndsWith("/21/600", saved);
            // opened again, the dialog shows the layer's saved values: 확인 keeps them
            H.WhenShown<app::geoSync3.FrmLayers>(f => H.Call(f, "OK_Click"));
            H.Call(form, "Layer_Setting_Click");
            Assert.Equal(saved, File.ReadAllText(Dir + a + "_bg.set"));

            // Selects the drawing layer in the layer combo, so the information tool works on it.
            H.Get<LayerControlForCombox>(form, "layerControlForCombox1").SetLayer(0);
            // 속성 정보 on the drawing (the table view): the line tapped after the lot shows its length alone
            H.Call(form, "Select_Feature_Information_M_Click");
            // The first tap, (200280,450010), is inside the lot; the second, (200030,450010), lies
            // on the line, whose y there is 450000 + 30 × 100/300 = 450010. _bt3 is pressed after
            // each tap.
            foreach (double[] at in new[] { new[] { 200280.0, 450010 }, new[] { 200030.0, 450010 } })
            {
                System.Drawing.Point tap = Map(form).MapToScreen(at[0], at[1]);
                Mouse(Map(form), "OnMouseDown", tap.X, tap.Y);
                Mouse(Map(form), "OnMouseUp", tap.X, tap.Y);
                H.Get<Button>(Map(form).CurTool, "_bt3").PerformClick();
            }
            // After the line, the labels show only its length, with nothing left over from the lot
            // in _lab5.
            Assert.StartsWith("길이", H.Get<Label>(Map(form).CurTool, "_lab4").Text);
            Assert.Equal("", H.Get<Label>(Map(form).CurTool, "_lab5").Text);
            // Removing the layer empties the map and takes the drawing path out of the .gsp.
            H.Call(form, "Layer_Remove_Click");
            Assert.Equal(0, map.LayerCount);
            Assert.DoesNotContain("_bg.dxf", File.ReadAllText(Dir + a + ".gsp"));
            Close(form);
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            F form = H.Open();
            H.Call(form, "Program_Quit_Click");
            // Either a disposed form or a hidden one counts as closed.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void GoToGpsPositionAndToTheTappedPoint()
        {
            string a;
            F form = NewProject(null, out a);
            MapControl map = Map(form);
            geoGPS.GPSConnection gps = H.Get<geoGPS.GPSConnection>(form, "gpsConnect");
            // Fills the GPS connection's DLocalX and DLocalY, which VIEW_CENTER_GPS_Click must
            // centre the view on.
            gps.ConvertXYZ(37.5, 127.0, 30);
            H.Call(form, "VIEW_CENTER_GPS_Click");
            Assert.Equal(gps.DLocalX, map.Map.Envelope.CenterAt.X, 3);
            Assert.Equal(gps.DLocalY, map.Map.Envelope.CenterAt.Y, 3);

            H.Call(form, "Normal_Pointer_Click");
            Mouse(map, "OnMouseDown", 10, 10);
            Mouse(map, "OnMouseUp", 10, 10);
            // The static Clicks holds the last point tapped with the normal pointer;
            // VIEW_CENTER_USER_Click centres on it.
            IPoint tapped = F.Clicks;
            Assert.NotNull(tapped);
            H.Call(form, "VIEW_CENTER_USER_Click");
            Assert.Equal(tapped.X, map.Map.Envelope.CenterAt.X, 3);
            Assert.Equal(tapped.Y, map.Map.Envelope.CenterAt.Y, 3);
            Close(form);
        }

        /// <summary>
        /// A square view of width map units with its lower-left corner at (200000,450000); the zoom
        /// checks compare scales taken after it.
        /// </summary>
        static void View(MapControl map, double width)
        {
            IEnvelope env = map.Map.Envelope;
            env.MinX = 200000; env.MaxX = 200000 + width; env.MinY = 450000; env.MaxY = 450000 + width;
            map.Map.Envelope = env;
        }

        [Fact]
        public void ZoomInAndOutByRectangleInGridCoordinates()
        {
            string a;
            F form = NewProject(null, out a);
            MapControl map = Map(form);
            // A coordinate system is already chosen on the new project (CoordSelect above -1).
            Assert.True(H.Get<geoGPS.GPSConnection>(form, "gpsConnect").CoordSelect > -1);
            View(map, 100);
            double scale = map.Map.MapScale;
            H.Call(form, "View_ZoomIn_Click");
            Drag(map, 60, 60);
            // A 40-pixel square dragged in a 100-unit view must zoom in by more than twice.
            Assert.True(map.Map.MapScale < scale / 2);

            // a view 1 m across is below the 2 m limit: refused
            View(map, 1);
            scale = map.Map.MapScale;
            // The refusal's message box is closed, and the unchanged scale shows no zoom was
            // applied.
            Answer("MessageBoxForm", m => m.Close());
            Drag(map, 60, 60);
            Assert.Equal(scale, map.Map.MapScale, 6);

            View(map, 100);
            scale = map.Map.MapScale;
            H.Call(form, "View_ZoomOut_Click");
            Drag(map, 60, 60);
            // The same drag with the zoom-out tool must widen the view by more than twice.
            Assert.True(map.Map.MapScale > scale * 2);
            Close(form);
        }

        [Fact]
        public void ZoomByTwoFromMenuAndToolbarAndPan()
        {
            string a;
            F form = NewProject(null, out a);
            MapControl map = Map(form);
            View(map, 100);
            double scale = map.Map.MapScale;
            H.Call(form, "Full_ZoomIn_Click");
            // Each step is exactly two: scale/2 after the menu zoom in, then two zoom-outs give
            // scale/2 × 2 × 2 = scale × 2.
            Assert.Equal(scale / 2, map.Map.MapScale, 6);
            H.Call(form, "Full_ZoomOut_Click");
            H.Call(form, "Zoom_Out_Quick_Click");
            Assert.Equal(scale * 2, map.Map.MapScale, 6);
            H.Call(form, "Zoom_In_Quick_Click");
            // Zoom_In_Quick_Click only picks the user zoom-in tool; it doesn't change the scale.
            Assert.IsType<app::NorteZa.ToolZoomInUser>(map.CurTool);

            double x = map.Map.Envelope.CenterAt.X;
            H.Call(form, "View_Move_Click");
            Drag(map, 60, 20);
            // Dragging 40 pixels to the right lowers the centre's X: the map moves with the
            // pointer.
            Assert.True(map.Map.Envelope.CenterAt.X < x);
            Close(form);
        }

        [Fact]
        public void StatusPagesStepShowHideAndAbout()
        {
            F form = H.Open();
            geoGPS.DatWnd datwnd = H.Get<geoGPS.DatWnd>(form, "datwnd");
            H.Call(form, "Information_Machine_Click");
            // The machine page is number 5.
            Assert.Equal(5, H.Get<int>(form, "datwnd_type"));
            H.Call(form, "Information_WGS84_Click");
            H.Call(form, "DatWnd_Next1_Click");
            H.Call(form, "DatWnd_Next1_Click");
            // From the WGS84 page, two Next steps reach page 8; one more wraps to 1, and PreView
            // from 1 wraps back to 8, so 8 is the last page.
            Assert.Equal(8, H.Get<int>(form, "datwnd_type"));
            H.Call(form, "DatWnd_Next1_Click");
            Assert.Equal(1, H.Get<int>(form, "datwnd_type"));
            H.Call(form, "DatWnd_PreView_Click");
            Assert.Equal(8, H.Get<int>(form, "datwnd_type"));
            H.Call(form, "Information_GPS_Click");
            Assert.StartsWith("GPS", datwnd.label.Text);

            H.Call(form, "P_Show_Hide_Click");
            // P_Show_Hide_Click hides the status label, and Information_ViewSW_Click shows it
            // again.
            Assert.False(datwnd.label.Visible);
            H.Call(form, "Information_ViewSW_Click");
            Assert.True(datwnd.label.Visible);

            bool about = false;
            // about turns true only in the Form2 answer, proving menuItem11_Click opened the about
            // box.
            H.WhenShown<app::geoSync3.Form2>(f => { about = true; H.Call(f, "OK_Click"); });
            H.Call(form, "menuItem11_Click");
            Assert.True(about);
            Close(form);
        }
    }
}
