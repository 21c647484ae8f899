/*
 * Builds an example window around a map with an optional layer file opened in the constructor. It
 * adds a toolbar of map tools and commands with generated caption images, a layer list tied to the
 * map, and menus for image export, flashing, editing and language. The constructor adds the
 * controls and opens the layer, then gives the map to the layer list and toolbar before adding
 * tools. OnLoad then shows the tools and zooms to the data. The edit and flash items act on the
 * feature layer selected in the layer list, or on the first layer when none is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Driver;
using NorteZa.MapControls;
using NorteZa.MapControls.Tools;

namespace MapControlsExample
{
    // The map (MapControl), the toolbar of tools and commands (ToolboxControl), the layer list
    // (LayerControl), and a menu for the jobs that are no toolbar items.
    public class MapForm : Form
    {
        MapControl mapControl = new MapControl();
        ToolboxControl toolbox = new ToolboxControl();
        LayerControl layerControl = new LayerControl();
        StatusBar status = new StatusBar();
        IFeatureLayer layer;

        public MapForm(string file)
        {
            Text = "NorteZa map controls";
            ClientSize = new Size(800, 560);
            mapControl.Dock = DockStyle.Fill;
            layerControl.Dock = DockStyle.Left;
            layerControl.Width = 160;
            toolbox.Dock = DockStyle.Top;
            toolbox.Height = 30;
            // Docked controls are laid out from the last added to the first. So the status bar and
            // toolbar span the full width, the layer list fills the left below the toolbar, and
            // the map, added first, takes what is left.
            Controls.Add(mapControl);
            Controls.Add(layerControl);
            Controls.Add(toolbox);
            Controls.Add(status);

            mapControl.Map = new Map("Example");
            // A missing or unopenable file leaves layer null, and the selection and drawing tools
            // below receive it as it is.
            if (file != null)
                layer = OpenLayer(mapControl.Map, file);
            layerControl.Map = mapControl;
            layerControl.LayerControlEvent += delegate { mapControl.MapRefresh(); };
            toolbox.Map = mapControl;
            mapControl.MouseMove += delegate(object s, MouseEventArgs e)
            {
                NorteZa.Geometry.IPoint p = mapControl.PointToMapPoint(e.X, e.Y);
                // Shows map coordinates to at most three decimals; for example, 123.45678 becomes
                // 123.457.
                status.Text = p.X.ToString("0.###") + ", " + p.Y.ToString("0.###");
            };

            AddTool(new CommandAddLayer(false, true), "Add");
            AddTool(new CommandFullMap(), "Full");
            AddTool(new CommandBeforeView(), "<");
            AddTool(new CommandAfterView(), ">");
            AddTool(new CommandGotoXY(), "XY");
            AddTool(new ToolZoomIn(), "Z+");
            AddTool(new ToolZoomOut(), "Z-");
            AddTool(new ToolPan(), "Pan");
            AddTool(new ToolInfo(), "Info");
            AddTool(new ToolDistance(), "Dist");
            AddTool(new ToolSelected(this, layer), "Sel");
            AddTool(new ToolDrawGeometry(layer), "Draw");

            // Begin edit and Save edit act on the class of SelectedLayer; Save edit refreshes the
            // map even when no layer is found.
            Menu = new MainMenu(new MenuItem[] {
                new MenuItem("&File", new MenuItem[] {
                    new MenuItem("Save image...", SaveImage),
                    new MenuItem("Exit", delegate { Close(); }) }),
                new MenuItem("&Map", new MenuItem[] {
                    new MenuItem("Flash layer", Flash),
                    new MenuItem("Refresh", delegate { mapControl.MapRefresh(); }) }),
                new MenuItem("&Edit", new MenuItem[] {
                    new MenuItem("Begin edit (selected layer)", delegate { if (Class() != null) Class().BeginEdit(); }),
                    new MenuItem("Save edit", delegate { if (Class() != null) Class().SaveEdit(); mapControl.MapRefresh(); }),
                    new MenuItem("Edit environment: new feature", EditNew),
                    new MenuItem("Edit environment: selected feature", EditSelected),
                    new MenuItem("Edit environment: hide", delegate { mapControl.editEnvironment.Hide(); }),
                    new MenuItem("Edit vertices of selected feature", delegate {
                        // Vertex editing opens only when a feature is selected on the map.
                        if (mapControl.SelectedFeature != null)
                            new EditGeometry(this, mapControl).Show(mapControl.SelectedFeature); }) }),
                new MenuItem("&Language", new MenuItem[] {
                    new MenuItem("English", delegate { Setup.Language = LanguageType.English; }),
                    new MenuItem("中文", delegate { Setup.Language = LanguageType.Chinese; }) }) });
        }

        // Opens a layer file as CommandAddLayer does: the folder gives the factory, the file name the layer.
        public static IFeatureLayer OpenLayer(Map map, string file)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(file));
            // Only a .dxf extension, in any letter case, picks the OGR driver; every other
            // extension, .shp or not, goes to the shapefile driver.
            IDataFactory factory = Path.GetExtension(file).ToLower() == ".dxf"
                ? (IDataFactory)new NorteZa.Driver.Ogr.OgrDataFactory(folder)
                : new NorteZa.Driver.Shape.ShapeDataFactory(folder);
            IFeatureClass fc = (IFeatureClass)factory.Open(Path.GetFileName(file), false);
            // Nothing is added to the map when the open fails.
            if (fc == null)
                return null;
            IFeatureLayer lyr = new FeatureLayerClass(fc);
            map.AddLayer(lyr);
            return lyr;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            toolbox.ShowTools();
            // Zooms to the full extent only when a layer was opened in the constructor.
            if (layer != null)
                mapControl.Map.Envelope = mapControl.Map.FullEnvelope;
            mapControl.MapRefresh();
        }

        void AddTool(object tool, string caption)
        {
            // Two 30×30 images carry the caption: a light blue one for the normal state and a
            // SteelBlue one for the selected state.
            Bitmap img = new Bitmap(30, 30), sel = new Bitmap(30, 30);
            foreach (Bitmap b in new Bitmap[] { img, sel })
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(b == img ? Color.FromArgb(201, 220, 233) : Color.SteelBlue);
                    // A 29×29 rectangle from 0,0 covers pixels 0 through 29, the whole 30-pixel
                    // bitmap.
                    g.DrawRectangle(Pens.Gray, 0, 0, 29, 29);
                    using (Font f = new Font(FontFamily.GenericSansSerif, 7f))
                        g.DrawString(caption, f, Brushes.Black, new RectangleF(0, 8, 30, 16),
                            new StringFormat { Alignment = StringAlignment.Center });
                }
            // Tools and commands go to different AddTool overloads; an object that is neither
            // throws InvalidCastException.
            if (tool is ITool)
                toolbox.AddTool((ITool)tool, caption, img, sel);
            else
                toolbox.AddTool((ICommand)tool, caption, img, sel);
        }

        // The layer selected in the layer list, else the first one.
        IFeatureLayer SelectedLayer()
        {
            ILayer l = layerControl.GetLayer();
            if (l == null && mapControl.Map.LayerCount > 0)
                l = mapControl.Map.GetLayer(0);
            // Gives null when the layer found is not a feature layer, or when the map has no
            // layers.
            return l as IFeatureLayer;
        }

        IFeatureClass Class()
        {
            IFeatureLayer l = SelectedLayer();
            return l == null ? null : (IFeatureClass)l.Class;
        }

        void SaveImage(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "PNG (*.png)|*.png";
            if (dlg.ShowDialog() == DialogResult.OK)
                mapControl.SaveImage(dlg.FileName, ImageFormat.Png);
        }

        void Flash(object sender, EventArgs e)
        {
            IFeatureClass fc = Class();
            if (fc == null)
                return;
            List<IFeature> list = new List<IFeature>();
            // Collects every feature of the selected class by index before flashing them in red.
            for (int i = 0; i < fc.FeatureCount; i++)
                list.Add(fc.GetFeature(i));
            mapControl.Flash(list, Color.Red, 3, 500);
        }

        // The edit bar goes over the map's top left corner; drag the cross-hair and let go to add a vertex.
        void EditNew(object sender, EventArgs e)
        {
            // layerControl.Width and toolbox.Bottom give the map's corner only because the layer
            // list docks left below a full-width toolbar.
            mapControl.editEnvironment.Location = new Point(layerControl.Width, toolbox.Bottom);
            mapControl.editEnvironment.Layer = SelectedLayer();
            mapControl.editEnvironment.Show();
        }

        void EditSelected(object sender, EventArgs e)
        {
            mapControl.editEnvironment.Location = new Point(layerControl.Width, toolbox.Bottom);
            // The selected feature may be null; it is handed over as it stands.
            mapControl.editEnvironment.isEditFeature = mapControl.SelectedFeature;
            mapControl.editEnvironment.Show();
        }
    }
}
