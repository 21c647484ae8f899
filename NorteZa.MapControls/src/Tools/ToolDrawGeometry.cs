/*
 * Lets the user place points on the map through a DrawControl overlay and, on request, writes them
 * as a new feature of the given layer. OnToolCreate builds the hidden overlay, gives it four
 * buttons from embedded bitmaps and picks its drawing type from the layer's geometry type. Each
 * mouse down moves the overlay to the click and adds a point. The top-left button saves the
 * points, the top-right one drops them, and the bottom buttons halve or double MapScale while
 * keeping them; OnToolUpdated drops the points and removes the overlay.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using NorteZa.Geometry;
using NorteZa.Carto;


namespace NorteZa.MapControls.Tools
{
    public class ToolDrawGeometry: ToolClass 
    {
        /// <summary>
        /// Target layer; when null the overlay draws with PicType.Null and SaveData writes nothing.
        /// </summary>
        private IFeatureLayer _lyr;
        /// <summary>
        /// Created only in OnToolCreate; the button and mouse-down handlers use it, so the tool
        /// must be created before any of those events.
        /// </summary>
        DrawControl ctl;

        public ToolDrawGeometry(IFeatureLayer lyr)
        {
            _lyr = lyr;
        }

        private void OnTopLeft_Click(object sender, System.EventArgs e)
        {
                // On Yes, DrawStop(true) hands back the placed points, which SaveData turns into
                // one new feature; on No nothing is called and the overlay keeps its points.
                if (MessageBox.Show(Setup.GetInfo("ToolEditMessage2"), Setup.GetInfo("ToolEditMessage1"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    List<IPoint> pts;
                    List<Point> scrpts;
                    ctl.DrawStop(true, out pts, out scrpts);
                    SaveData(pts);
                    MessageBox.Show(Setup.GetInfo("ToolEditMessage4"));
                }
        }
        private void OnTopRight_Click(object sender, System.EventArgs e)
        {
            // On Yes the points are stopped with false and no feature is written.
            if (MessageBox.Show(Setup.GetInfo("ToolEditMessage3"), Setup.GetInfo("ToolEditMessage1"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                List<IPoint> pts;
                List<Point> scrpts;
                ctl.DrawStop(false, out pts, out scrpts);
                MessageBox.Show(Setup.GetInfo("ToolEditMessage5"));
            }
        }

        private void OnBottomLeft_Click(object sender, System.EventArgs e)
        {
            // Halves the current scale; the bottom-right handler doubles it.
            MoveDraw(Map.Map.MapScale / 2);

        }
        private void OnBottomRight_Click(object sender, System.EventArgs e)
        {
            MoveDraw(Map.Map.MapScale * 2);
        }

        private void MoveDraw(double Scale)
        {
            // Taken before the scale changes, since PointToMapPoint depends on the current view;
            // it lets the overlay reopen at the same map spot.
            IPoint pt = Map.PointToMapPoint(ctl.Location.X, ctl.Location.Y);
            List<IPoint> pts;
            List<Point> scrpts;
            ctl.DrawStop(true, out pts, out scrpts);

            Map.Map.MapScale = Scale;
            Map.MapRefresh();          
            // The overlay gets the redrawn map image, then each returned map point is converted
            // back to screen coordinates under the new scale and re-added in its old order.
            ctl.Img = Map.MapImage;
            for (int i = 0; i < pts.Count; i++)
            {
                ctl.CreatePoint(Map.MapToScreen(pts[i].X, pts[i].Y));
            }
            ctl.Location = Map.MapToScreen(pt.X, pt.Y);
            ctl.Show(Map.MapToScreen(pt.X, pt.Y));
            
        }

        protected override void OnToolCreate(MapControl Map)
        {
            // Base call first, so this.Map is set before ctl.Map is assigned from it.
            base.OnToolCreate(Map);
            ctl = new DrawControl();

            ctl.EdgeMonitor = true;        
            Map.Controls.Add(ctl);
            ctl.BringToFront();
            ctl.Map = this.Map;
            // The overlay is added to the map's controls but kept hidden until the first mouse
            // down.
            ctl.Visible = false;

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Stream myStream = myAssembly.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.save_16x16.bmp");
            System.Drawing.Bitmap map1 = new Bitmap(myStream);
            myStream = myAssembly.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.trash_(delete)_16x16.bmp");
            System.Drawing.Bitmap map2 = new Bitmap(myStream);
            myStream = myAssembly.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.zoom_in_16x16.bmp");
            System.Drawing.Bitmap map3 = new Bitmap(myStream);
            myStream = myAssembly.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.zoom_out_16x16.bmp");
            System.Drawing.Bitmap map4 = new Bitmap(myStream);
            
            // Each button gets two images made from the same bitmap through separate GetHbitmap
            // calls.
            ctl.SetButton(ButtonLocation.TopLeftButton, true, Image.FromHbitmap(map1.GetHbitmap()), Image.FromHbitmap(map1.GetHbitmap()));
            ctl.SetButton(ButtonLocation.TopRightButton, true, Image.FromHbitmap(map2.GetHbitmap()), Image.FromHbitmap(map2.GetHbitmap()));
            ctl.SetButton(ButtonLocation.BottomLeftButton, true, Image.FromHbitmap(map3.GetHbitmap()), Image.FromHbitmap(map3.GetHbitmap()));
            ctl.SetButton(ButtonLocation.BottomRightButton, true, Image.FromHbitmap(map4.GetHbitmap()), Image.FromHbitmap(map4.GetHbitmap()));
            ctl.TopLeft_Click += OnTopLeft_Click;
            ctl.TopRight_Click += OnTopRight_Click;
            ctl.BottomLeft_Click += OnBottomLeft_Click;
            ctl.BottomRight_Click += OnBottomRight_Click;

            if (_lyr != null)
            {
                IFeatureClass layer = (IFeatureClass)_lyr.Class;
                // MultiPoint and Point both use PicType.Point, bag and collection use
                // PicType.Null, and unlisted types leave the overlay's default DrawType.
                switch (layer.GeometryType)
                {
                    case GeometryType.GeometryBag:
                        ctl.DrawType = PicType.Null;    //IGeometryBag处理
                        break;
                    case GeometryType.GeometryCollection:
                        ctl.DrawType = PicType.Null;    //IGeometryCollection处理
                        break;
                    case GeometryType.MultiPoint:
                        ctl.DrawType = PicType.Point;   //IMultiPoint处理
                        break;
                    case GeometryType.Point:
                        ctl.DrawType = PicType.Point;   //IPoint处理
                        break;
                    case GeometryType.Polyline:
                        ctl.DrawType = PicType.Polyline;    // IPolyline处理
                        break;
                    case GeometryType.Polygon:
                        ctl.DrawType = PicType.Polygon; //IPolygon处理
                        break;
                    default:
                        break;
                }
            }
            else
                ctl.DrawType = PicType.Null;
        }

        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Centres the overlay on the click: a 100x60 overlay clicked at (300,200) goes to
            // (250,170); the click point itself is then added.
            ctl.Location = new Point(e.X - ctl.Width / 2, e.Y - ctl.Height / 2);
            ctl.Show(new Point(e.X - ctl.Width / 2, e.Y - ctl.Height / 2));
            ctl.CreatePoint(new Point(e.X,e.Y));
        
            ctl.Visible = true;
        }

        protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
 
        }

        protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
   
        }

        protected override void OnToolUpdated(object sender, System.EventArgs e)
        {
            List<IPoint> pts;
            List<Point> scrpts;
            // Stops without saving, then disposes the overlay and removes it from the map; ctl is
            // not rebuilt unless OnToolCreate runs again.
            ctl.DrawStop(false, out pts, out scrpts);
            ctl.ControlDispose();
            Map.Controls.Remove(ctl);
        }

        private void SaveData(List<IPoint> pts)
        {
            if (_lyr != null)
            {
                IFeatureClass fc = (IFeatureClass)_lyr.Class;
                // The feature is created before the switch, so Save runs even when geometry stays
                // null, as for bag, collection and unlisted types.
                IFeature ft = fc.CreateFeature();
                IGeometry geometry = null;
                switch (fc.GeometryType)
                {
                    case GeometryType.GeometryBag:
                        // These cases only reset the overlay's drawing type; no geometry is built.
                        ctl.DrawType = PicType.Null;    //IGeometryBag处理
                        break;
                    case GeometryType.GeometryCollection:
                        ctl.DrawType = PicType.Null;    //IGeometryCollection处理
                        break;
                    case GeometryType.MultiPoint:
                        IMultiPoint ps = new MultiPointClass();
                        // mp is the same object as ps seen as a collection, so each AddGeometry
                        // adds a point to the multipoint.
                        IGeometryCollection mp = ps;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            mp.AddGeometry(pts[i]);
                        }
                        geometry = ps;
                        break;
                    case GeometryType.Point:
                        IPoint p = new  PointClass();
                        // Only the first point is used. An empty list leaves geometry null.
                        if (pts.Count == 0) break;
                        // Coordinates are copied into a new PointClass instead of storing pts[0]
                        // itself.
                        p.X = pts[0].X;
                        p.Y = pts[0].Y;
                        geometry = p;
                        break;
                    case GeometryType.Polyline:
                        IPolyline lines = new PolylineClass();
                        // Points go in click order and nothing here closes a ring; the polygon
                        // case below adds the same sequence.
                        IPointCollection pc = lines;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            pc.AddPoint(pts[i]);
                        }
                        geometry = lines;
                        break;
                    case GeometryType.Polygon:
                        IPolygon line = new PolygonClass();
                        IPointCollection pcs = line;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            pcs.AddPoint(pts[i]);
                        }
                        geometry = line;
                        break;
                    default:
                        break;
                }

                ft.Shape = geometry;
                ft.Save();
            }
        }

    }
}
