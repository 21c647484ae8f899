using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Carto.Render;
using NorteZa.CoordinateSystem;
using NorteZa.Geometry;
using NorteZa.MapControls;
using Xunit;

namespace geoSync3.Tests
{
    // The native engine stand-in (stubs/KMGisLib) through the NorteZa classes: coordinate systems,
    // Gauss/TM projections and the geodesic distance; group renders and label settings of a layer.
    public class EngineStyleCoordTests
    {
        // Korean 1985 / Central Belt (EPSG:2097): Bessel 1841, latitude of origin 38N, CM 127E, k0 1,
        // false easting 200 000 m, false northing 500 000 m, so (127E, 38N) is (200 000, 500 000).
        // (128E, 38N) -> E 287 823.029, N 500 471.870: computed independently with Snyder's series
        // (USGS Prof. Paper 1395, eq. 8-9, 8-10) and with Krueger's series (Karney 2011); both agree to 1 mm.
        [Fact]
        public void KoreanTmMidBeltProjectsAndInvertsAsTheProgramAsksForIt()
        {
            ICoordinateSystem cs = new CoordinateSystemClass(CoordinateSystemType.KoreanTM);
            IProjection tm = new Projection_GaussClass(GaussProjectionType.Mid, true);
            double x = 0, y = 0, lon = 0, lat = 0;
            tm.ProjCal(cs, 127, 38, ref x, ref y);
            Assert.Equal(200000, x, 0.001);
            Assert.Equal(500000, y, 0.001);
            tm.ProjCal(cs, 128, 38, ref x, ref y);
            Assert.Equal(287823.029, x, 0.002);
            Assert.Equal(500471.870, y, 0.002);
            tm.ProjInvCal(cs, x, y, ref lon, ref lat);
            Assert.Equal(128, lon, 1e-9);
            Assert.Equal(38, lat, 1e-9);
            cs.Dispose();
            tm.Dispose();
        }

        // Snyder, Map Projections - A Working Manual (USGS Prof. Paper 1395, 1987), worked example of the
        // ellipsoidal transverse Mercator: Clarke 1866 (a 6 378 206.4 m, 1/f 294.978 698 2), CM 75W, k0 0.9996,
        // 40d30'N 73d30'W -> x 127 106.5 m, y 4 484 124.4 m. The custom Gauss projection has k0 1 and false
        // easting 500 000 m, so X = 500 000 + 127 106.5 / 0.9996 and Y = 4 484 124.4 / 0.9996.
        [Fact]
        public void CustomEllipsoidAndCentralMeridianGiveSnydersWorkedExample()
        {
            ICoordinateSystem cs = new CoordinateSystem_CustomClass("Clarke 1866", 6378206.4, 294.9786982);
            Assert.Equal(1 / 294.9786982, cs.F, 1e-15);            // inverse flattening stored as f
            IProjection tm = new Projection_GaussClass((int)GaussProjectionType.Gauss3, -75.0);
            double x = 0, y = 0;
            tm.ProjCal(cs, -73.5, 40.5, ref x, ref y);
            Assert.Equal(500000 + 127106.5 / 0.9996, x, 0.1);
            Assert.Equal(4484124.4 / 0.9996, y, 0.1);
            cs.Dispose();
            tm.Dispose();
        }

        // 3-degree zones (CM = 3n) with the zone number before the easting: 119.2E lies in zone 40 (CM 120E),
        // the example of the ProjCal remarks; the inverse reads the zone back from the easting.
        [Fact]
        public void Gauss3ZoneNumberPrefixesTheEastingAndComesBack()
        {
            ICoordinateSystem cs = new CoordinateSystemClass(CoordinateSystemType.WGS84);
            IProjection g3 = new Projection_GaussClass(GaussProjectionType.Gauss3, true);
            double x = 0, y = 0, lon = 0, lat = 0;
            g3.ProjCal(cs, 120, 30, ref x, ref y);
            Assert.Equal(40500000, x, 0.001);
            g3.ProjCal(cs, 119.2, 30, ref x, ref y);
            Assert.InRange(x, 40400000, 40500000);
            g3.ProjInvCal(cs, x, y, ref lon, ref lat);
            Assert.Equal(119.2, lon, 1e-9);
            Assert.Equal(30, lat, 1e-9);
        }

        // GeographicLib's documented GeodSolve example (JFK 40.6N 73.8W to LHR 51.6N 0.5W on WGS84):
        // s12 = 5 551 759.400 m. The callers pass x (longitude) first.
        [Fact]
        public void DistanceIsTheWgs84GeodesicWithLongitudeFirst()
        {
            Assert.Equal(5551759.400, CoordinateSystemClass.Distance(-73.8, 40.6, -0.5, 51.6), 0.001);
        }

        static IFeatureLayer KindLayer(Map map, params string[] kinds)
        {
            var fields = new List<MemoryFeatureClassField>();
            var f = new MemoryFeatureClassField();
            f.FieldName = "kind"; f.FieldType = MemoryFeatureClassFieldType.String; f.FieldLength = 10;
            fields.Add(f);
            IFeatureClass fc = new MemoryFeatureClassClass("kinds", 10, GeometryType.Polygon, fields);
            for (int i = 0; i < kinds.Length; i++)
            {
                IPolygon p = new PolygonClass();
                double[,] c = { { 20 * i, 0 }, { 20 * i + 10, 0 }, { 20 * i + 10, 10 }, { 20 * i, 10 } };
                for (int k = 0; k < 4; k++)
                {
                    IPoint pt = new PointClass();
                    pt.X = c[k, 0]; pt.Y = c[k, 1];
                    p.AddPoint(pt);
                }
                IFeature ft = fc.CreateFeature();
                ft.SetValue(0, kinds[i]);
                ft.Shape = p;
                Assert.True(ft.Save());
            }
            IFeatureLayer layer = new FeatureLayerClass(fc);
            map.AddLayer(layer);
            return layer;
        }

        [Fact]
        public void GroupRenderDrawsEachValueInItsStyleAndOthersInTheBaseStyle()
        {
            Form form = new Form();
            form.ClientSize = new Size(220, 120);
            MapControl mc = new MapControl();
            mc.Size = new Size(200, 100);
            form.Controls.Add(mc);
            form.Show();
            try
            {
                Map map = new Map("groups");
                map.LayerChanged += delegate { };
                map.SetFrameBound(200, 100);
                IFeatureLayer layer = KindLayer(map, "road", "park", "lake");
                IFeatureLayerGroupRender render = new FeatureLayerGroupRenderClass(layer, "KIND");
                Assert.Equal(0, render.FieldIndex);
                render.AddGroupValue(new StringBuilder("road"));
                render.AddGroupValue(new StringBuilder("park"));
                render.GetPolygonStyle(new StringBuilder("road")).FillColor = Color.FromArgb(255, 0, 0);
                render.GetPolygonStyle(new StringBuilder("park")).FillColor = Color.FromArgb(0, 160, 0);
                render.DefaultPolygonStyle.FillColor = Color.FromArgb(0, 0, 255);
                Assert.Equal(-1, render.GetGroupValueIndex("Park"));  // values match case-sensitively
                layer.Render = render;
                Assert.Equal(FeatureLayerRenderType.GroupLayerRender, layer.Render.RenderType);
                mc.Map = map;
                IEnvelope env = new EnvelopeClass();
                env.MinX = 0; env.MinY = 0; env.MaxX = 60; env.MaxY = 30;
                map.Envelope = env;
                mc.MapRefresh();

                string png = Path.Combine(Path.GetTempPath(), "enginestyle_" + Guid.NewGuid().ToString("N") + ".png");
                mc.SaveImage(png, System.Drawing.Imaging.ImageFormat.Png);
                using (Bitmap bmp = new Bitmap(png))
                {
                    Point road = map.MapToScreen(5, 5), park = map.MapToScreen(25, 5), lake = map.MapToScreen(45, 5);
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(road.X, road.Y).ToArgb());
                    Assert.Equal(Color.FromArgb(0, 160, 0).ToArgb(), bmp.GetPixel(park.X, park.Y).ToArgb());
                    Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bmp.GetPixel(lake.X, lake.Y).ToArgb());
                }
                File.Delete(png);
            }
            finally
            {
                form.Close();
            }
        }

        // Form1.OpenProjectAndSurveyStart.cs sets these on every layer it opens; each layer keeps its own label settings.
        [Fact]
        public void LabelSettingsAreKeptPerLayer()
        {
            Map map = new Map("labels");
            map.LayerChanged += delegate { };
            IFeatureLayer a = KindLayer(map, "x"), b = KindLayer(map, "y");
            a.FeatureLayerIsAllowSameLabel = false;
            a.LabelFontSize = 15;
            a.LabelArrangementType = LabelArrangementType.Along;
            Assert.False(a.FeatureLayerIsAllowSameLabel);
            Assert.Equal(15, a.LabelFontSize);
            Assert.Equal(LabelArrangementType.Along, a.LabelArrangementType);
            Assert.True(b.FeatureLayerIsAllowSameLabel);
            Assert.NotEqual(15, b.LabelFontSize);
        }
    }
}
