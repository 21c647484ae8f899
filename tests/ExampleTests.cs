/*
 * Drives the map library's tools, commands and controls on a MapControl hosted in a visible form,
 * the way the example program uses them. Each test builds a Map, usually adds the memory squares
 * from Squares, and hands the map to Show, which sizes, shows and refreshes the control before any
 * tool or command is created. Commands go through Run, and when they open modal dialogs the call
 * is wrapped in WithDialogs, whose timer fills in or answers each dialog. Setup.Language is static
 * and is switched to English for one test, then set back to Chinese in its finally block. Results
 * are read back from the map's envelope and layers, from saved PNG images, and through reflection
 * on private fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using Xunit;

namespace geoSync3.Tests
{
    // The jobs of the map controls example (examples/MapControlsExample), through the library's own
    // tools, commands and controls on a MapControl in a shown form: view history, go to XY, distance,
    // the layer list, adding a layer file from a Linux path, and the edit environment.
    [Collection("WinForms")]
    public class ExampleTests
    {
        class HostForm : Form { }   // the edit environment looks for a parent derived from Form

        /// <summary>
        /// The control is added and the form shown before the map is assigned. The envelope is then
        /// set to the map's full extent and refreshed, so every test starts at the full extent and
        /// pixel-to-map conversions are relative to it.
        /// </summary>
        static MapControl Show(Map map, Form form)
        {
            form.ClientSize = new Size(400, 300);
            MapControl mc = new MapControl();
            mc.Size = new Size(400, 300);
            form.Controls.Add(mc);
            form.Show();
            mc.Map = map;
            map.Envelope = map.FullEnvelope;
            mc.MapRefresh();
            return mc;
        }

        // Two 0.01-degree squares near 127E 37N in a memory layer.
        static IFeatureClass Squares(Map map, string caption = "squares")
        {
            MemoryFeatureClassField name = new MemoryFeatureClassField();
            name.FieldName = "name"; name.FieldType = MemoryFeatureClassFieldType.String; name.FieldLength = 20;
            IFeatureClass fc = new MemoryFeatureClassClass(caption, 10, GeometryType.Polygon, new List<MemoryFeatureClassField> { name });
            // The squares span 127.00–127.01 and 127.03–127.04 in X and 37.00–37.01 in Y, with a
            // 0.02-degree gap between them. The full-map assertion checks that combined extent.
            foreach (double x0 in new[] { 127.00, 127.03 })
            {
                IPolygon p = new PolygonClass();
                // Corners run from the lower left round to the upper left. The ring is not closed
                // with a repeated first point, and the name field is left unset.
                foreach (double[] c in new[] { new[] { 0, 0.0 }, new[] { .01, 0 }, new[] { .01, .01 }, new[] { 0, .01 } })
                {
                    IPoint pt = new PointClass();
                    pt.X = x0 + c[0]; pt.Y = 37 + c[1];
                    p.AddPoint(pt);
                }
                IFeature f = fc.CreateFeature();
                f.Shape = p;
                Assert.True(f.Save());
            }
            // The feature class is returned rather than the layer, so callers can read features
            // back, as the edit test does with GetFeature(0).
            map.AddLayer(new FeatureLayerClass(fc));
            return fc;
        }

        /// <summary>
        /// OnCreate binds the command to the control before OnClick runs it. OnClick can block in a
        /// modal dialog, which is why such calls go inside WithDialogs.
        /// </summary>
        static void Run(ICommand command, MapControl mc)
        {
            command.OnCreate(mc);
            command.OnClick();
        }

        // Calls act on each tick while a modal dialog of the library runs; closes what is left at the end.
        static void WithDialogs(Action<Form> act, Action run)
        {
            // ticks counts each modal form seen on each tick, not timer ticks. After 50 sightings,
            // every modal form still open is closed instead of being handed to act. With one stuck
            // dialog and a 100 ms interval, that is about five seconds.
            int ticks = 0;
            // The Windows Forms timer fires on the UI thread through the message loop. A modal
            // dialog keeps that loop pumping while run() is blocked in it.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // ToList takes a snapshot because closing a form changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    if (++ticks > 50) f.Close(); else act(f);
            };
            t.Start();
            // The timer is stopped even when run throws, so it does not keep answering dialogs in
            // later tests.
            try { run(); } finally { t.Stop(); }
        }

        static IEnumerable<Control> All(Control c)
        {
            // Depth-first search that yields each parent before its children, so controls nested
            // in panels or group boxes are found too.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void ViewCommandsWalkTheHistoryAndGotoXYCentresInTheChosenLanguage()
        {
            Form form = new Form();
            Map map = new Map("view");
            Squares(map);
            MapControl mc = Show(map, form);
            try
            {
                IEnvelope zoom = new EnvelopeClass();
                zoom.MinX = 127; zoom.MinY = 37; zoom.MaxX = 127.004; zoom.MaxY = 37.003;
                map.Envelope = zoom;
                mc.MapRefresh();
                // Later assertions compare with the envelope read back after the refresh, not with
                // the values that were set.
                IEnvelope z = map.Envelope;

                // Full map records a new view after z in the history, which Before view and After
                // view then step through.
                Run(new CommandFullMap(), mc);
                IEnvelope full = map.Envelope;
                Assert.True(full.MinX <= 127 && full.MaxX >= 127.04 && full.MinY <= 37 && full.MaxY >= 37.01);
                Run(new CommandBeforeView(), mc);
                Assert.Equal(z.MinX, map.Envelope.MinX, 9);
                Assert.Equal(z.MaxY, map.Envelope.MaxY, 9);
                Run(new CommandAfterView(), mc);
                Assert.Equal(full.MaxX, map.Envelope.MaxX, 9);
                // a refresh after a step back keeps the later views; a new extent then follows the one stepped to
                Run(new CommandBeforeView(), mc);
                mc.MapRefresh();
                Run(new CommandAfterView(), mc);
                Assert.Equal(full.MaxX, map.Envelope.MaxX, 9);
                // From the full view, step back to z, take the full map again from there, and step
                // back: the result is z, because the new extent follows the view that was stepped
                // to.
                Run(new CommandBeforeView(), mc);
                Run(new CommandFullMap(), mc);
                Run(new CommandBeforeView(), mc);
                Assert.Equal(z.MaxX, map.Envelope.MaxX, 9);
                // Leaves the map at the full extent, so the width check after Go to XY compares
                // against the full width.
                Run(new CommandAfterView(), mc);

                string caption = null;
                int boxes = 0;
                // English makes the dialog caption "Go to XY", and the finally block restores
                // Chinese for the other tests.
                Setup.Language = LanguageType.English;
                WithDialogs(f =>
                {
                    // The library's message box is recognised by its type name. Setting
                    // DialogResult on a modal form closes it.
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        boxes++;
                        f.DialogResult = DialogResult.OK;
                        return;
                    }
                    // Ordering by Top puts the X box above the Y box.
                    TextBox[] xy = f.Controls.OfType<TextBox>().OrderBy(b => b.Top).ToArray();
                    Button go = f.Controls.OfType<Button>().First();
                    // first a mistyped X: a box asks again and the dialog stays open
                    if (caption == null)
                    {
                        // The letter O makes the X value unparseable. BeginInvoke posts the click,
                        // so the resulting message box opens after this tick returns instead of
                        // inside the timer callback.
                        xy[0].Text = "127.O35"; xy[1].Text = "37.005";
                        f.BeginInvoke(new Action(go.PerformClick));
                    }
                    else if (boxes == 1)
                    {
                        xy[0].Text = "127.035";
                        // Only after exactly one message box is X corrected and the click made
                        // directly. A valid entry closes the dialog and recentres the map.
                        go.PerformClick();
                    }
                    caption = f.Text;
                }, () => Run(new CommandGotoXY(), mc));
                Assert.Equal(1, boxes);
                Assert.Equal("Go to XY", caption);
                Assert.Equal(127.035, (map.Envelope.MinX + map.Envelope.MaxX) / 2, 9);
                Assert.Equal(37.005, (map.Envelope.MinY + map.Envelope.MaxY) / 2, 9);
                // Go to XY recentres without zooming: a width of 0.04 degrees or more stays as it
                // was.
                Assert.Equal(full.MaxX - full.MinX, map.Envelope.MaxX - map.Envelope.MinX, 9);

                // Only X is checked against the centre. Y is checked only to be inside the
                // envelope.
                mc.MoveToMapPoint(127.005, 37.005);
                Assert.True(map.Envelope.MinY < 37.005 && map.Envelope.MaxY > 37.005);
                Assert.Equal(127.005, (map.Envelope.MinX + map.Envelope.MaxX) / 2, 9);
            }
            finally
            {
                Setup.Language = LanguageType.Chinese;
                form.Close();
            }
        }

        [Fact]
        public void ToolDistanceAddsUpTheClickedSegmentsAndDrawsThem()
        {
            Form form = new Form();
            Map map = new Map("distance");
            Squares(map);
            MapControl mc = Show(map, form);
            try
            {
                ITool tool = new ToolDistance();
                tool.OnCreate(mc);
                mc.CurTool = tool;
                // Screen pixels on the 400×300 control: 200 px to the right, then 100 px up.
                Point[] clicks = { new Point(50, 150), new Point(250, 150), new Point(250, 50) };
                double expected = 0;
                for (int i = 0; i < clicks.Length; i++)
                {
                    tool.OnMouseDown(mc, new MouseEventArgs(MouseButtons.Left, 1, clicks[i].X, clicks[i].Y, 0));
                    // The running total is rounded to two decimals after each segment, in click
                    // order. Exact equality with the tool's private total holds only for that
                    // sequence.
                    if (i > 0)
                        expected = Math.Round(expected + map.Distance(mc.PointToMapPoint(clicks[i - 1].X, clicks[i - 1].Y),
                            mc.PointToMapPoint(clicks[i].X, clicks[i].Y)), 2);
                }
                // A range check: the clicks span several hundredths of a degree near 37N, which is
                // some kilometres.
                Assert.InRange(expected, 1000, 100000);
                Assert.Equal(expected, (double)typeof(ToolDistance).GetField("Distance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool));

                string png = Path.Combine(Path.GetTempPath(), "example_" + Guid.NewGuid().ToString("N") + ".png");
                mc.SaveImage(png, System.Drawing.Imaging.ImageFormat.Png);
                // Loading through a MemoryStream keeps the Bitmap from holding the file open, so
                // File.Delete can remove it.
                using (Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(png))))
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(150, 150).ToArgb());
                File.Delete(png);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void LayerControlListsTheLayersAndItsCheckBoxesHideThem()
        {
            Form form = new Form();
            Map map = new Map("layers");
            Squares(map);
            MapControl mc = Show(map, form);
            LayerControl lc = new LayerControl();
            form.Controls.Add(lc);
            try
            {
                lc.Map = mc;
                // This layer is added after the control is bound, so the count of 2 shows the list
                // follows layers added later.
                Squares(map, "second");
                ListView list = All(lc).OfType<ListView>().Single();
                Assert.Equal(2, list.Items.Count);
                lc.SetLayer(1);
                Assert.Equal("second", lc.GetLayer().Caption);

                LayerControlEventArgs seen = null;
                lc.LayerControlEvent += (s, e) => seen = e;
                // Unchecking the first item hides layer 0 and raises LayerControlEvent.
                list.Items[0].Checked = false;
                Assert.False(map.GetLayer(0).Visible);
                Assert.NotNull(seen);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void CommandAddLayerOpensTheChosenShapefileAndDxfFromALinuxPath()
        {
            // The example's data folder, four levels above the test output directory. Its files
            // are copied to a fresh temp directory that the finally block deletes.
            string data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../examples/MapControlsExample/data"));
            string dir = Path.Combine(Path.GetTempPath(), "example_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(data))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            Form form = new Form();
            Map map = new Map("add");
            MapControl mc = Show(map, form);
            try
            {
                foreach (string file in new[] { "parcels.shp", "roads.dxf" })
                    WithDialogs(f =>
                    {
                        ComboBox[] boxes = All(f).OfType<ComboBox>().ToArray();
                        // The file-type box is the drop-down list with six entries: index 1 for
                        // DXF, 0 for shapefile. The path box is the editable DropDown. On Linux,
                        // Path.Combine gives a forward-slash path.
                        boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDownList && b.Items.Count == 6).SelectedIndex = file.EndsWith(".dxf") ? 1 : 0;
                        boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(dir, file);
                        // "&" is removed because it marks a mnemonic in the button text.
                        All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    }, () => Run(new CommandAddLayer(), mc));
                // One layer per opened file, in the order opened, each holding three features.
                Assert.Equal(2, map.LayerCount);
                Assert.Equal(3, ((IFeatureClass)map.GetLayer(0).Class).FeatureCount);
                Assert.Equal(3, ((IFeatureClass)map.GetLayer(1).Class).FeatureCount);
                Assert.Equal(126.965, map.FullEnvelope.MinX, 6);   // the roads reach further west
            }
            finally
            {
                form.Close();
                Directory.Delete(dir, true);
            }
        }

        // The Draw tool on a point layer: a click, then the save button (answered Yes) saves the point where clicked.
        [Fact]
        public void DrawToolSavesAPointOnAPointLayerAtTheClick()
        {
            Form form = new HostForm();
            Map map = new Map("draw");
            Squares(map);
            MemoryFeatureClassField id = new MemoryFeatureClassField();
            id.FieldName = "id"; id.FieldType = MemoryFeatureClassFieldType.String; id.FieldLength = 8;
            IFeatureClass poles = new MemoryFeatureClassClass("poles", 10, GeometryType.Point, new List<MemoryFeatureClassField> { id });
            IFeatureLayer layer = new FeatureLayerClass(poles);
            map.AddLayer(layer);
            MapControl mc = Show(map, form);
            try
            {
                ITool tool = new ToolDrawGeometry(layer);
                tool.OnCreate(mc);
                mc.CurTool = tool;
                // A left click at pixel (120,80). Its map point is compared with the saved point
                // below.
                tool.OnMouseDown(mc, new MouseEventArgs(MouseButtons.Left, 1, 120, 80, 0));
                // the save button (the top left one) of a cross-hair box, answered Yes
                Action<DrawControl> pressSave = box =>
                {
                    // The save box is a private PictureBox. PictureBox has no PerformClick, so the
                    // protected OnClick is invoked through reflection, with every dialog answered
                    // Yes.
                    PictureBox save = (PictureBox)typeof(DrawControl).GetField("picTopLeft", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    WithDialogs(f => f.DialogResult = DialogResult.Yes, () => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(save, new object[] { EventArgs.Empty }));
                };
                DrawControl toolBox = All(mc).OfType<DrawControl>().Single();
                pressSave(toolBox);
                Assert.Equal(1, poles.FeatureCount);
                IPoint p = (IPoint)poles.GetFeature(0).Shape, at = mc.PointToMapPoint(120, 80);
                Assert.Equal(at.X, p.X, 9);
                Assert.Equal(at.Y, p.Y, 9);

                // saved again with no point clicked, by the tool and by the edit environment: no shape, no crash
                pressSave(toolBox);
                // The edit environment is given the point layer and shown, and its private draw
                // control is pressed in the same way.
                mc.editEnvironment.Layer = layer;
                mc.editEnvironment.Show();
                pressSave((DrawControl)mc.editEnvironment.GetType().GetField("draw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mc.editEnvironment));
                // Each of the three saves adds a feature, so two have no point. Only the last is
                // checked for a null shape.
                Assert.Equal(3, poles.FeatureCount);
                Assert.Null(poles.GetFeature(2).Shape);
            }
            finally
            {
                form.Close();
            }
        }

        // The edit environment draws its vertices on a copy of the map image: hiding it and refreshing
        // the map must leave the map image usable (it once disposed the image on screen).
        [Fact]
        public void EditEnvironmentShowsAFeatureAndTheMapImageSurvivesRefreshes()
        {
            Form form = new HostForm();
            Map map = new Map("edit");
            IFeatureClass fc = Squares(map);
            MapControl mc = Show(map, form);
            try
            {
                IEditEnvironment env = mc.editEnvironment;
                // The first square is put under edit before Show draws its vertex boxes.
                env.isEditFeature = fc.GetFeature(0);
                env.Show();
                Assert.Equal(4, All(mc).OfType<PictureBox>().Count(p => p.Name.StartsWith("Temp")));   // one per corner
                mc.MapRefresh();
                env.Hide();
                Assert.Equal(0, All(mc).OfType<PictureBox>().Count(p => p.Name.StartsWith("Temp")));
                mc.MapRefresh();
                string png = Path.Combine(Path.GetTempPath(), "example_" + Guid.NewGuid().ToString("N") + ".png");
                mc.SaveImage(png, System.Drawing.Imaging.ImageFormat.Png);
                // A non-empty PNG after a refresh with the environment hidden shows the map image
                // can still be drawn and saved.
                Assert.True(new FileInfo(png).Length > 0);
                File.Delete(png);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
