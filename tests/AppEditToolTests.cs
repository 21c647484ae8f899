/*
 * Drives the main form end to end by calling its private handlers and reading its fields through
 * AppHarness, then checks the features, shapefile bytes, project file and map state those handlers
 * leave. The constructor builds a fresh project per test and Dispose deletes every file that
 * starts with its name, so tests share no data. Modal boxes raised inside handlers are closed by a
 * timer that runs in their message loop. Layer, Menu, Tap and Press rebuild the user's steps in
 * the order the handlers need them.
 */
extern alias app;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using Xunit;
using H = geoSync3.Tests.AppHarness;

namespace geoSync3.Tests
{
    // geoSync3's Edit and Tools menus: each test makes a project through 새프로젝트, adds the
    // survey layers as a survey start does (File_Copy, Layer_Add, ProjectFile_Write), and taps the map
    // through the tool the menu handler installs. Message boxes are answered Yes and their text kept.
    [Collection("WinForms")]
    public class AppEditToolTests : IDisposable
    {
        const string Dir = "/My Documents/My Project/";
        readonly List<string> boxes = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks inside the modal loop of MessageBox.Show, so it can close
        /// boxes that block the handler under test.
        /// </summary>
        readonly Timer boxTimer = new Timer { Interval = 100 };
        readonly app::geoSync3.Form1 form;
        /// <summary>
        /// Ticks modulo 100000000 keeps the name short but different per run; Dispose deletes files
        /// by this prefix.
        /// </summary>
        readonly string name = "edit8b" + DateTime.Now.Ticks % 100000000;

        public AppEditToolTests()
        {
            boxTimer.Tick += (s, e) =>
            {
                // Only visible boxes that are still unanswered are taken, so a box closing between
                // ticks is not logged twice.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible && f.DialogResult == DialogResult.None)
                    {
                        // The box text is read from every private string field of the box form and
                        // joined with spaces, so caption and message end up in one entry.
                        boxes.Add(string.Join(" ", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
                        f.DialogResult = DialogResult.Yes;
                    }
            };
            boxTimer.Start();
            form = H.Open();
            // Registered before the menu handler runs, because that handler shows the dialog
            // modally and only returns after OK_Click has closed it.
            H.WhenShown<app::geoSync3.FrmNewProject>(f => { f.Controls.OfType<TextBox>().First().Text = name; H.Call(f, "OK_Click"); });
            H.Call(form, "Create_Project_Click");
            Assert.True(File.Exists(Dir + name + ".gsp"));
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            boxTimer.Dispose();
            // The prefix pattern also matches the layer shapefiles, the grid shapefile and the
            // test photo written under the same name.
            foreach (string f in Directory.GetFiles(Dir, name + "*"))
                File.Delete(f);
        }

        /// <summary>
        /// Read again on each use, so it always returns the form's current control.
        /// </summary>
        MapControl Map { get { return H.Get<MapControl>(form, "mapControl1"); } }

        // A survey layer of the project (shape_type "_point", "_polyline" or "_polygon"), chosen in the layer box.
        IFeatureClass Layer(string shape_type)
        {
            H.Call(form, "File_Copy", shape_type);
            H.Call(form, "Layer_Add", shape_type);
            H.Call(form, "ProjectFile_Write", shape_type);
            LayerControlForCombox box = H.Get<LayerControlForCombox>(form, "layerControlForCombox1");
            box.Refresh();
            // The newest layer is the one just added, so it gets index LayerCount - 1; Refresh
            // comes first so the box knows about it.
            box.SetLayer(Map.Map.LayerCount - 1);
            return (IFeatureClass)box.GetLayer().Class;
        }

        void Tap(int x, int y)
        {
            ITool tool = Map.CurTool;
            // Both handlers are called directly, without the window's mouse routing, and DoEvents
            // then runs the repaints and timer ticks they queued.
            tool.OnMouseDown(Map, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            tool.OnMouseUp(Map, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Application.DoEvents();
        }

        void Press(string button)
        {
            // The button is a field of the tool now installed, so Press always acts on whatever
            // tool the last menu or tap left in place.
            H.Get<Button>(Map.CurTool, button).PerformClick();
            Application.DoEvents();
        }

        IPoint At(int x, int y) { return Map.PointToMapPoint(x, y); }

        // A menu item as the user meets it: only an enabled item is clicked.
        void Menu(string item)
        {
            MenuItem m = H.Get<MenuItem>(form, item);
            // Fails with the item's name if the item or its parent menu is disabled, since a user
            // could not click it.
            Assert.True(m.Enabled && ((MenuItem)m.Parent).Enabled, item);
            m.PerformClick();
            Application.DoEvents();
        }

        // 도형 그리기 (in edit mode): points numbered on across saves (점1, 점2, then 점3), a line, and a polygon
        // whose third tap comes after the "3 points" warning box (the chosen layer must survive the box).
        [Fact]
        public void DrawPointsLineAndPolygon()
        {
            IFeatureClass points = Layer("_point");
            Menu("Shape_Select");
            Menu("Draw_Object");
            Tap(50, 50);
            Tap(80, 60);
            Press("_bt3");
            Tap(70, 70);
            Press("_bt3");
            Assert.Equal(3, points.FeatureCount);
            Assert.Equal("점1", points.GetFeature(0).GetValue(1).ToString());
            Assert.Equal("점3", points.GetFeature(2).GetValue(1).ToString());
            IPoint p = (IPoint)points.GetFeature(1).Shape;
            // Compared to six decimals against the map point of the second tap, so any change in
            // screen-to-map conversion shows up here.
            Assert.Equal(At(80, 60).X, p.X, 6);

            IFeatureClass lines = Layer("_polyline");
            Menu("Draw_Object");
            Tap(20, 20);
            Tap(100, 20);
            Press("_bt3");
            Assert.Equal(1, lines.FeatureCount);
            Assert.Equal("선1", lines.GetFeature(0).GetValue(1).ToString());
            // Two taps and one save give a single part with exactly two vertices.
            Assert.Equal(2, ((IPointCollection)((IPolyline)lines.GetFeature(0).Shape).GetGeometry(0)).PointCount);

            IFeatureClass polygons = Layer("_polygon");
            Menu("Draw_Object");
            Tap(20, 20);
            Tap(100, 20);
            Press("_bt3");
            Assert.Contains(boxes, b => b.Contains("3개 이상"));
            Tap(100, 100);
            Press("_bt3");
            Assert.Equal(1, polygons.FeatureCount);
            Assert.Equal("면1", polygons.GetFeature(0).GetValue(1).ToString());
        }
        // The number in a "거리 : 12.34m" / "면적 : 5.6㎡" message.
        static double Shown(string box, string unit) { return double.Parse(box.Substring(box.IndexOf(": ") + 2).Split(new[] { unit }, StringSplitOptions.None)[0]); }

        // Edit mode from the menu: 도형 편집모드/선택 turns on the edit items; 도형 그리기; tap -> 선택; 도형 편집 ->
        // drag a vertex -> 저장; 도형 편집모드/취소 turns them off; 도형 삭제.
        [Fact]
        public void SelectEditCancelAndDelete()
        {
            IFeatureClass polygons = Layer("_polygon");
            string[] editItems = { "select_cancel", "Shape_Edit", "Shape_Del", "Draw_Object" };
            Assert.DoesNotContain(editItems, i => H.Get<MenuItem>(form, i).Enabled);
            Menu("Shape_Select");
            Menu("Draw_Object");
            Tap(20, 20);
            Tap(100, 20);
            Tap(100, 100);
            Press("_bt3");
            Type info = typeof(app::geoSync3.AppInfo);
            Menu("Shape_Select");
            Tap(100, 20);
            Press("_bt3");
            Assert.NotNull(H.Get<IFeature>(info, "SelectedFeature"));

            // the ring is read open (3 corners); its first corner's handle (a black 10x10 square) shows at once
            IPoint first = ((IPointCollection)((IPolygon)polygons.GetFeature(0).Shape).GetGeometry(0)).GetPoint(0);
            System.Drawing.Point from = Map.MapToScreen(first.X, first.Y);
            Menu("Shape_Edit");
            Assert.Equal("ToolUpdateGeometry", Map.CurTool.GetType().Name);
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), ((System.Drawing.Bitmap)H.Get<PictureBox>(Map, "picMap").Image).GetPixel(from.X - 4, from.Y - 4).ToArgb());
            Map.CurTool.OnMouseDown(Map, new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Map.CurTool.OnMouseMove(Map, new MouseEventArgs(MouseButtons.Left, 1, 40, 60, 0));
            Map.CurTool.OnMouseUp(Map, new MouseEventArgs(MouseButtons.Left, 1, 40, 60, 0));
            Press("_bt3");
            IPointCollection ring = (IPointCollection)((IPolygon)polygons.GetFeature(0).Shape).GetGeometry(0);
            // In memory the ring keeps its 3 open corners, and the dragged corner becomes the map
            // point under the mouse-up position (40, 60).
            Assert.Equal(3, ring.PointCount);
            Assert.Equal(At(40, 60).X, ring.GetPoint(0).X, 6);
            Assert.Equal(At(40, 60).Y, ring.GetPoint(0).Y, 6);
            // the file closes the ring on the moved corner: 4 points, the first (byte 156) repeated last
            byte[] shp = File.ReadAllBytes(Dir + name + "_polygon.shp");
            // In a shapefile's polygon record the point count sits at byte 148: 100 header bytes,
            // 8 bytes of record header, 4 of shape type, a 32-byte box and 4 of part count. With
            // one part index the points begin at 156, 16 bytes each, so the fourth point starts at
            // 156 + 3 × 16 = 204.
            Assert.Equal(4, BitConverter.ToInt32(shp, 148));
            Assert.Equal(BitConverter.ToString(shp, 156, 16), BitConverter.ToString(shp, 204, 16));
            Assert.Equal(At(40, 60).X, BitConverter.ToDouble(shp, 156), 6);

            Menu("select_cancel");
            Assert.Null(H.Get<IFeature>(info, "SelectedFeature"));
            Assert.DoesNotContain(editItems, i => H.Get<MenuItem>(form, i).Enabled);

            Menu("Shape_Select");
            Tap(100, 20);
            Press("_bt3");
            Menu("Shape_Del");
            Assert.Null(H.Get<IFeature>(info, "SelectedFeature"));
            Menu("Shape_Select");
            Tap(100, 20);
            // After deletion a tap on the old corner finds no feature, so the tool's combo box
            // stays empty.
            Assert.Empty(H.Get<ComboBox>(Map.CurTool, "_cmb").Items);
        }

        // 거리 계산 and 면적 계산: taps give the planar path length and the polygon area.
        [Fact]
        public void DistanceAndArea()
        {
            Layer("_point");
            H.Call(form, "Distance_Click");
            Tap(10, 10);
            Tap(40, 50);
            Tap(40, 90);
            IPoint a = At(10, 10), b = At(40, 50), c = At(40, 90);
            // Both later taps have screen x 40, so the second leg is taken as purely vertical.
            // With a = (0,0), b = (3,4) and c = (3,8) the expected length is 5 + 4 = 9.
            double d = Math.Sqrt(Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2)) + Math.Abs(c.Y - b.Y);
            string box = boxes.Last();
            // Three taps produce two distance boxes, one for each tap after the first.
            Assert.Equal(2, boxes.Count(x => x.Contains("거리")));
            // Values of 1000 or more are expected in km, smaller ones in m, and are compared to
            // one decimal place.
            Assert.Equal(d < 1000 ? d : d / 1000, Shown(box, d < 1000 ? "m" : "km"), 1);

            H.Call(form, "Area_Calculator_Click");
            Tap(10, 10);
            Tap(40, 50);
            Tap(40, 90);
            // Triangle area from the cross-product formula; with the points above it is |0·(4−8) +
            // 3·(8−0) + 3·(0−4)| / 2 = 6.
            double area = Math.Abs((a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y)) / 2);
            box = boxes.Last();
            Assert.Contains("면적", box);
            Assert.Equal(area < 1000000 ? area : area / 1000000, Shown(box, area < 1000000 ? "㎡" : "㎢"), 1);
        }

        // 속성 정보 (menu and toolbar) and 메모 on a drawn point.
        [Fact]
        public void FeatureInformationAndMemo()
        {
            IFeatureClass points = Layer("_point");
            Menu("Shape_Select");
            Menu("Draw_Object");
            Tap(60, 60);
            Press("_bt3");

            // A real 8x8 JPEG is written and its backslash path put into field 3, the same path
            // form PictureView stores, so the information tool has a picture to load.
            new System.Drawing.Bitmap(8, 8).Save(Dir + name + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            points.BeginEdit();
            IFeature photo = points.GetFeature(0);
            photo.SetValue(3, "\\My Documents\\My Project\\" + name + ".jpg");
            photo.Save();
            points.SaveEdit();

            H.Call(form, "Select_Feature_Information_M_Click");
            Tap(60, 60);
            Assert.Equal("점1", H.Get<TextBox>(Map.CurTool, "_txtb").Text);
            Assert.StartsWith("X : ", H.Get<Label>(Map.CurTool, "_lab4").Text);
            Assert.NotNull(H.Get<PictureBox>(Map.CurTool, "_picb2").Image);
            Press("_bt3");
            Assert.Null(H.Get<PictureBox>(Map.CurTool, "_picb2").Image);
            H.Call(form, "Quick_Cam_Click");
            Tap(60, 60);
            Assert.True(H.Get<Panel>(Map.CurTool, "_pl").Visible);

            H.Call(form, "Quick_Memo_Click");
            Tap(60, 60);
            H.Get<TextBox>(Map.CurTool, "_txtb").Text = "memo1";
            Press("_bt3");
            Assert.Equal("memo1", points.GetFeature(0).GetValue(2).ToString());
            // After a memo is saved the layer's label field index is 2, the field that holds the
            // memo text.
            Assert.Equal(2, ((IFeatureLayer)H.Get<LayerControlForCombox>(form, "layerControlForCombox1").GetLayer()).LableFieldIndex);
        }

        // Grid 표시: two corners, SetGrid OK -> a grid shapefile of real lines and the rotation panel;
        // its buttons and Form1's copies step by 45 and 1; Map 회전 ON/OFF and 초기화.
        [Fact]
        public void GridRotationAndMapRotation()
        {
            Layer("_point");
            Type f1 = typeof(app::geoSync3.Form1);
            H.Call(form, "GridView_Click");
            Tap(20, 20);
            // Registered between the two taps, because the second corner tap opens SetGrid
            // modally.
            H.WhenShown<app::geoSync3.SetGrid>(f => H.Call(f, "OK_Click"));
            Tap(120, 100);
            IFeatureClass grid = (IFeatureClass)Map.Map.GetLayer(Map.Map.LayerCount - 1).Class;
            Assert.True(grid.FeatureCount > 2);
            for (int i = 0; i < grid.FeatureCount; i++)
            {
                IPointCollection line = (IPointCollection)((IPolyline)grid.GetFeature(i).Shape).GetGeometry(0);
                // The first two points of each grid line must differ, so no grid line has zero
                // length.
                Assert.NotEqual(line.GetPoint(0).X + "," + line.GetPoint(0).Y, line.GetPoint(1).X + "," + line.GetPoint(1).Y);
            }
            Assert.Contains(name + "_GridPolyline.shp", File.ReadAllText(Dir + name + ".gsp"));

            // Each pair is rotvalue before and after one click. The 45-step buttons wrap 360 + 45
            // to 45 and 0 − 45 to 315; the 1-step buttons give 360 → 1 and 1 → 0.
            int[][] steps = { new[] { 360, 45 }, new[] { 315, 360 }, new[] { 90, 45 }, new[] { 45, 0 }, new[] { 360, 315 }, new[] { 360, 1 }, new[] { 1, 0 }, new[] { 2, 1 } };
            string[] buttons = { "_bt1s", "_bt1s", "_bt2s", "_bt2s", "_bt2s", "_bt3s", "_bt4s", "_bt4s" };
            for (int i = 0; i < steps.Length; i++)
            {
                H.Set(f1, "rotvalue", steps[i][0]);
                H.Get<Button>(f1, buttons[i]).PerformClick();
                Assert.Equal(steps[i][1], H.Get<int>(f1, "rotvalue"));
                H.Set(f1, "rotvalue", steps[i][0]);
                // The fourth character of the button name picks the form's matching handler, so
                // "_bt3s" calls Btn3Click with the same before and after values.
                H.Call(form, "Btn" + buttons[i][3] + "Click", null, EventArgs.Empty);
                Assert.Equal(steps[i][1], H.Get<int>(f1, "rotvalue"));
            }
            H.Get<Button>(f1, "_Okeys").PerformClick();
            Assert.False(H.Get<bool>(f1, "check_Grid"));
            // The map angle takes the last rotvalue, 1, when the panel is closed.
            Assert.Equal(1, Map.Map.MapAngle);

            H.Call(form, "MapRotation_Click");
            Assert.True(H.Get<bool>(f1, "MAPR"));
            Assert.False(((IFeatureLayer)Map.Map.GetLayer(0)).AngleLock);
            // Heading-up: the live-position redraw centres the map on the fix (map units, not pixels).
            geoGPS.GPSConnection gps = H.Get<geoGPS.GPSConnection>(form, "gpsConnect");
            // The map point under (60, 60) is converted to WGS and back to local coordinates,
            // which gives a fix lying inside the current view.
            gps.ConvertToWGS(At(60, 60).X, At(60, 60).Y, 0);
            gps.ConvertXYZ(gps.CONVERTLAT, gps.CONVERTLON, 0);
            H.Call(form, "OnMapDrawGPSPointEvent");
            NorteZa.Carto.POINTD fix = (NorteZa.Carto.POINTD)H.Call(form, "MappingPoint", gps.DLocalX, gps.DLocalY);
            // With rotation on, the redraw must centre the map on the fix's map coordinates,
            // compared to three decimals.
            Assert.Equal(fix.X, Map.Map.CenterAt.X, 3);
            Assert.Equal(fix.Y, Map.Map.CenterAt.Y, 3);
            H.Call(form, "MapRotation_Click");
            Assert.False(H.Get<bool>(f1, "MAPR"));
            H.Call(form, "MapClear_Click");
            Assert.Equal(0, Map.Map.MapAngle);
        }
    }
}
