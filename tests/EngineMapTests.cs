/*
 * Checks the NorteZa map engine without the main form: a memory layer is filled with a few
 * features and searched by attribute and by a tapped pixel, capped at its maximum and emptied by
 * deletion. Other tests check that envelope, scale, centre and pixel conversions agree, and that a
 * MapControl draws a polygon in its render colour, read back from a saved PNG. Each test builds
 * its own map from the helpers, which make a layer, a square, a feature, a map with a pixel frame
 * and an envelope.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Carto.Render;
using NorteZa.Geometry;
using NorteZa.MapControls;
using Xunit;

namespace geoSync3.Tests
{
    // The native engine stand-in (stubs/KMGisLib) through the NorteZa classes: a map with a
    // memory layer, attribute and tap queries, the view, and drawing in a MapControl.
    public class EngineMapTests
    {
        /// <summary>
        /// Two fields, an Int "id" and a 50-character String "name", so SetValue index 0 is the id
        /// and 1 the name; maxRecs caps how many features the class takes.
        /// </summary>
        static IFeatureClass PoiLayer(Map map, GeometryType type, int maxRecs)
        {
            var fields = new List<MemoryFeatureClassField>();
            var f = new MemoryFeatureClassField();
            f.FieldName = "id"; f.FieldType = MemoryFeatureClassFieldType.Int; f.FieldLength = 4;
            fields.Add(f);
            f = new MemoryFeatureClassField();
            f.FieldName = "name"; f.FieldType = MemoryFeatureClassFieldType.String; f.FieldLength = 50;
            fields.Add(f);
            IFeatureClass fc = new MemoryFeatureClassClass("POI", maxRecs, type, fields);
            map.AddLayer(new FeatureLayerClass(fc));
            return fc;
        }

        static IPolygon Square(double x, double y, double size)
        {
            // Four corners from (x,y) going round the square; the first point isn't repeated at
            // the end.
            IPolygon p = new PolygonClass();
            double[,] c = { { x, y }, { x + size, y }, { x + size, y + size }, { x, y + size } };
            for (int i = 0; i < 4; i++)
            {
                IPoint pt = new PointClass();
                pt.X = c[i, 0]; pt.Y = c[i, 1];
                p.AddPoint(pt);
            }
            return p;
        }

        /// <summary>
        /// Returns what Save returns, which is false once the layer is full.
        /// </summary>
        static bool Add(IFeatureClass fc, int id, string name, IGeometry shape)
        {
            IFeature f = fc.CreateFeature();
            f.SetValue(0, id);
            f.SetValue(1, name);
            f.Shape = shape;
            return f.Save();
        }

        static Map NewMap(int w, int h)
        {
            Map map = new Map("test");
            map.LayerChanged += delegate { };
            // The frame's pixel size is what envelope-to-screen conversions use.
            map.SetFrameBound(w, h);
            return map;
        }

        static IEnvelope Env(double minx, double miny, double maxx, double maxy)
        {
            IEnvelope e = new EnvelopeClass();
            e.MinX = minx; e.MinY = miny; e.MaxX = maxx; e.MaxY = maxy;
            return e;
        }

        [Fact]
        public void MemoryLayerIsQueriedByAttributeAndByAClickedPoint()
        {
            Map map = NewMap(200, 100);
            IFeatureClass fc = PoiLayer(map, GeometryType.Polygon, 10);
            Assert.True(Add(fc, 1, "abc park", Square(0, 0, 10)));
            Assert.True(Add(fc, 2, "xyz hall", Square(20, 0, 10)));
            map.Envelope = Env(0, 0, 40, 20);                 // 0.2 map units per pixel

            IQueryFilter q = new QueryFilterClass();
            // The data is lowercase and the pattern uppercase, so this LIKE matches without regard
            // to case.
            q.WhereClause = new StringBuilder("name like 'ABC%'");
            IFeatureCursor cur = fc.Search(q);
            Assert.Equal("abc park", cur.Next().GetValue(1));
            Assert.Null(cur.Next());

            // a tap on the second square (map 25,5) with a 3-pixel buffer
            Point tap = map.MapToScreen(25, 5);
            // The filter gets the tap's pixel position, not a map position, with a 3-pixel buffer:
            // map (25,5) at 0.2 units per pixel is pixel (125, 100 - 25) = (125,75), since screen
            // y grows downward.
            ISpatialFilter sf = new SpatialFilterClass();
            IPoint px = new PointClass();
            px.X = tap.X; px.Y = tap.Y;
            sf.Geometry = px;
            sf.Buffer = 3;
            IFeature hit = fc.Search(sf).Next();
            // The Int id comes back as the string "2".
            Assert.Equal("2", hit.GetValue(0));
            Assert.Equal(GeometryType.Polygon, hit.Shape.Type);

            // a deleted feature is no longer found, and an unknown field finds nothing
            Assert.True(fc.DeleteFeature(hit));
            Assert.Null(fc.Search(sf).Next());
            q.WhereClause = new StringBuilder("nosuchfield = 1");
            Assert.Null(fc.Search(q).Next());

            // the layer's wrapper of its map doesn't own it: destroying that wrapper leaves the map
            map.GetLayer(0).Map.Destory();
            Assert.Equal(1, map.LayerCount);
            Assert.Equal("test", map.MapName);
        }

        [Fact]
        public void MemoryLayerRefusesFeaturesBeyondItsMaximum()
        {
            Map map = NewMap(100, 100);
            IFeatureClass fc = PoiLayer(map, GeometryType.Point, 1);
            IPoint p = new PointClass();
            p.X = 1; p.Y = 2;
            Assert.True(Add(fc, 1, "a", p));
            // With maxRecs 1, the second Save fails and the count stays 1.
            Assert.False(Add(fc, 2, "b", p));
            Assert.Equal(1, fc.FeatureCount);
        }

        [Fact]
        public void ViewZoomsAndPansWithPixelsFollowing()
        {
            Map map = NewMap(200, 100);
            map.Envelope = Env(0, 0, 200, 100);
            // A 200 by 100 envelope on a 200 by 100 pixel frame is scale 1, and pixel (0,0) is map
            // (0,100), the top-left corner.
            Assert.Equal(1.0, map.MapScale, 9);
            IPoint tl = map.PointToMapPoint(0, 0);
            Assert.Equal(0, tl.X, 9); Assert.Equal(100, tl.Y, 9);

            map.MapScale = 0.5;                                 // zoom in about the centre
            IPoint c = map.PointToMapPoint(100, 50);
            Assert.Equal(100, c.X, 9); Assert.Equal(50, c.Y, 9);
            // At scale 0.5 the view is 100 units wide about centre 100, so its left edge is at 50.
            Assert.Equal(50, map.PointToMapPoint(0, 0).X, 9);

            IPoint centre = new PointClass();
            centre.X = 10; centre.Y = 20;
            map.CenterAt = centre;                              // pan
            Assert.Equal(new Point(100, 50), map.MapToScreen(10, 20));
            // Centred on (10,20) at scale 0.5, map (20,30) is 10 units right and up, which is 20
            // pixels each way from pixel (100,50): (120,30). The left edge is 10 - 100 × 0.5 =
            // -40.
            Assert.Equal(new Point(120, 30), map.MapToScreen(20, 30));
            Assert.Equal(-40, map.PointToMapPoint(0, 0).X, 9);

            // an inverted envelope is normalised
            map.Envelope = Env(0, 100, 200, 0);
            Assert.Equal(new Point(0, 0), map.MapToScreen(0, 100));
        }

        [Fact]
        public void MapControlDrawsThePolygonInItsStyleColour()
        {
            Form form = new Form();
            form.ClientSize = new Size(220, 120);
            MapControl mc = new MapControl();
            mc.Size = new Size(200, 100);
            form.Controls.Add(mc);
            form.Show();
            try
            {
                Map map = NewMap(200, 100);
                IFeatureClass fc = PoiLayer(map, GeometryType.Polygon, 10);
                Assert.True(Add(fc, 1, "abc park", Square(10, 10, 20)));
                IFeatureLayer layer = (IFeatureLayer)map.GetLayer(0);
                IFeatureLayerSimpleRender render = new FeatureLayerSimpleRenderClass();
                render.PolygonStyle.FillColor = Color.FromArgb(0, 128, 255);
                layer.Render = render;
                mc.Map = map;
                map.Envelope = Env(0, 0, 100, 50);              // 0.5 map units per pixel
                mc.Size = new Size(200, 0);                     // a window with no room for the map, then room again
                mc.Size = new Size(200, 100);
                mc.MapRefresh();

                string png = Path.Combine(Path.GetTempPath(), "enginemap_" + Guid.NewGuid().ToString("N") + ".png");
                // The map is checked through a saved PNG read back pixel by pixel: (20,20) is
                // inside the square from 10 to 30, so it must have the fill colour, while (60,20)
                // lies outside and must stay white.
                mc.SaveImage(png, System.Drawing.Imaging.ImageFormat.Png);
                using (Bitmap bmp = new Bitmap(png))
                {
                    Point inside = map.MapToScreen(20, 20);
                    Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), bmp.GetPixel(inside.X, inside.Y).ToArgb());
                    Point outside = map.MapToScreen(60, 20);
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(outside.X, outside.Y).ToArgb());
                }
                File.Delete(png);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
