/*
 * Exercises the mapping library's file layers through ShapeDataFactory, OgrDataFactory and
 * KSPDataFactory, opened as IFeatureClass. Each test works in its own temporary folder from
 * NewDir, which returns the path with backslashes; Dispose deletes every such folder. Shapefiles
 * are created with a three-field schema, filled with Add and SaveEdit, and read back, often
 * through a fresh factory. The checks cover values, geometry, deletion and compression,
 * where-clause queries, a read-only DXF drawing, and files that give empty feature classes which a
 * map does not take.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using NorteZa.Carto;
using NorteZa.Driver;
using NorteZa.Driver.KSP;
using NorteZa.Driver.Ogr;
using NorteZa.Driver.Shape;
using NorteZa.Geometry;
using Xunit;

namespace geoSync3.Tests
{
    // The engine stand-in's file layers (stubs/KMGisLib be_shape.c, be_ogr.c, be_ksp.c) through the
    // data factories and IFeatureClass as the program uses them; folders go in device form.
    public class EngineShapeTests : IDisposable
    {
        readonly List<string> dirs = new List<string>();

        public void Dispose()
        {
            // The folders are kept in native form, so they can be deleted recursively as they are.
            foreach (string d in dirs) Directory.Delete(d, true);
        }

        string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "engshape_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            dirs.Add(dir);
            // Callers get the backslash form. Tests that touch files directly convert back with
            // Replace('\\', '/').
            return dir.Replace('/', '\\');                       // e.g. "\tmp\engshape_..."
        }

        static IFeatureClass Open(IDataFactory factory, string name, bool edit)
        {
            return (IFeatureClass)factory.Open(name, edit);
        }

        static ShapeDataFactory.ShapeFieldsDefine Field(string name, FieldType type, int length)
        {
            // ShapeFieldsDefine is a struct, so its fields can be assigned on an uninitialised
            // local.
            ShapeDataFactory.ShapeFieldsDefine f;
            f.name = name; f.type = type; f.length = length;
            return f;
        }

        /// <summary>
        /// Field indexes 0, 1 and 2 are ID, 이름 and VAL, the order in which Add writes them.
        /// </summary>
        static readonly ShapeDataFactory.ShapeFieldsDefine[] Fields =
        {
            Field("ID", FieldType.Int, 8), Field("이름", FieldType.String, 20), Field("VAL", FieldType.Double, 12)
        };

        static IPoint Pt(double x, double y)
        {
            IPoint p = new PointClass();
            p.X = x; p.Y = y;
            return p;
        }

        /// <summary>
        /// A point sits at (x, 2), and a multipoint adds (x + 4, 6). Lines and polygons get (x, 2),
        /// (x + 4, 2) and (x + 4, 6), so with x = 3 the envelope runs from 3,2 to 7,6.
        /// </summary>
        static IGeometry Shape(GeometryType type, double x)
        {
            if (type == GeometryType.Point) return Pt(x, 2);
            if (type == GeometryType.MultiPoint)
            {
                IMultiPoint m = new MultiPointClass();
                m.AddGeometry(Pt(x, 2)); m.AddGeometry(Pt(x + 4, 6));
                return m;
            }
            IPointCollection c = type == GeometryType.Polyline ? (IPointCollection)new PolylineClass() : new PolygonClass();
            c.AddPoint(Pt(x, 2)); c.AddPoint(Pt(x + 4, 2)); c.AddPoint(Pt(x + 4, 6));
            return c;
        }

        static bool Add(IFeatureClass fc, int id, string name, object val, IGeometry shape)
        {
            IFeature f = fc.CreateFeature();
            f.SetValue(0, id); f.SetValue(1, name); f.SetValue(2, val);
            f.Shape = shape;
            return f.Save();
        }

        // a point layer with three features, saved
        static IFeatureClass ThreePoints(string dir, string name)
        {
            var factory = new ShapeDataFactory(dir);
            Assert.True(factory.Create(name, Fields, GeometryType.Point, true));
            IFeatureClass fc = Open(factory, name + ".shp", true);
            Assert.True(Add(fc, 1, "서울", 1.5, Pt(0, 0)));
            Assert.True(Add(fc, 2, "부산", 2.5, Pt(10, 0)));
            // The query test expects this value to compare as 3.5, so that VAL > 3 picks ID 3
            // only.
            Assert.True(Add(fc, 3, "부천", "3,5", Pt(20, 0)));       // a ',' decimal culture
            Assert.True(fc.SaveEdit());
            return fc;
        }

        [Fact]
        public void ShapefileOfEachTypeIsCreatedWrittenAndReadBackWithKoreanText()
        {
            string dir = NewDir();
            var factory = new ShapeDataFactory(dir);
            foreach (GeometryType type in new[] { GeometryType.Point, GeometryType.MultiPoint, GeometryType.Polyline, GeometryType.Polygon })
            {
                string name = "proj_" + type;
                Assert.True(factory.Create(name, Fields, type, false));
                IFeatureClass fc = Open(factory, name + ".shp", true);
                Assert.Equal(type, fc.GeometryType);
                Assert.True(Add(fc, 7, "측점 위도", 1.25, Shape(type, 3)));
                Assert.True(fc.SaveEdit());

                // Reopened through a new factory with the name upper-cased.
                IFeatureClass back = Open(new ShapeDataFactory(dir), name.ToUpper() + ".SHP", false);
                Assert.False(back.IsEdit());
                Assert.Equal(FeatureClassType.ShapeLayer, back.FeatureClassType);
                Assert.Equal(1, back.Fields.FindField("이름"));
                Assert.Equal(FieldType.Double, back.Fields.GetField(2).Type);
                Assert.Equal(1, back.FeatureCount);
                IFeature f = back.GetFeature(0);
                // Values come back as strings, with the number in invariant form.
                Assert.Equal("7", f.GetValue(0));
                Assert.Equal("측점 위도", f.GetValue(1));
                Assert.Equal(1.25, double.Parse((string)f.GetValue(2), CultureInfo.InvariantCulture));
                Assert.Equal(type, f.Shape.Type);
                IEnvelope env = f.Shape.Envlope;
                Assert.Equal(3, env.MinX); Assert.Equal(2, env.MinY);
                Assert.Equal(type == GeometryType.Point ? 3 : 7, env.MaxX);
                if (type == GeometryType.MultiPoint) Assert.Equal(2, ((IGeometryCollection)f.Shape).GeometryCount);
                if (type == GeometryType.Polygon) Assert.Equal(3, ((IPointCollection)f.Shape).PointCount);  // read open
            }
            // the file holds the polygon's ring closed: 4 points (record 0's point count at byte 148)
            Assert.Equal(4, BitConverter.ToInt32(File.ReadAllBytes(Path.Combine(dir.Replace('\\', '/'), "proj_Polygon.shp")), 148));
            // the DBF holds CP949 ("측점" = C3 F8 C1 A1), cut to the field width at a character boundary
            byte[] dbf = File.ReadAllBytes(Path.Combine(dir.Replace('\\', '/'), "proj_Point.dbf"));
            Assert.Contains("C3-F8-C1-A1", BitConverter.ToString(dbf));
            IFeatureClass pts = Open(factory, "proj_Point.shp", true);
            // At 2 bytes per syllable, ten syllables fill the 20 bytes and the eleventh is dropped
            // whole.
            Assert.True(Add(pts, 8, "가나다라마바사아자차카", 0, Pt(1, 1)));   // 22 bytes into 20
            Assert.Equal("가나다라마바사아자차", pts.GetFeature(1).GetValue(1));
            // an existing layer is kept unless replacing is asked for
            Assert.False(factory.Create("proj_Point", Fields, GeometryType.Point, false));
            Assert.True(factory.Create("proj_Point", Fields, GeometryType.Point, true));
            // Replacing leaves an empty layer.
            Assert.Equal(0, Open(factory, "proj_Point.shp", false).FeatureCount);
        }

        [Fact]
        public void DeletedFeatureIsSkippedAndCompressRemovesIt()
        {
            string dir = NewDir();
            IFeatureClass fc = ThreePoints(dir, "del_point");
            Assert.True(fc.DeleteFeature(fc.GetFeature(1)));
            Assert.True(fc.SaveEdit());
            Assert.Equal(3, fc.FeatureCount);                    // index kept until compress
            // The deleted slot still answers GetFeature, but with a null shape.
            Assert.Null(fc.GetFeature(1).Shape);
            IQueryFilter q = new QueryFilterClass();
            q.WhereClause = new StringBuilder("ID > 0");
            IFeatureCursor cur = fc.Search(q);
            // ID 2 is skipped, and the cursor is expected to give ID 3 before ID 1.
            Assert.Equal("3", cur.Next().GetValue(0));
            Assert.Equal("1", cur.Next().GetValue(0));
            Assert.Null(cur.Next());

            Assert.True(fc.Compress());
            Assert.Equal(2, fc.FeatureCount);
            // After compress, index 1 holds 부천, which was at index 2 before.
            Assert.Equal("부천", fc.GetFeature(1).GetValue(1));
            Assert.True(fc.IsEdit());                            // still editing after compress
            Assert.True(Add(fc, 4, "대구", 4.5, Pt(30, 0)));
            Assert.True(fc.SaveEdit());

            Assert.True(ShapeDataFactory.CopyTo(fc, dir + "\\copied"));
            IFeatureClass copy = Open(new ShapeDataFactory(dir), "copied.shp", false);
            Assert.Equal(3, copy.FeatureCount);
            Assert.Equal("대구", copy.GetFeature(2).GetValue(1));
            // Index 1 of the copy is 부천 at x = 20.
            Assert.Equal(20, ((IPoint)copy.GetFeature(1).Shape).X);
        }

        [Fact]
        public void WhereClauseFindsKoreanNamesAndNumbers()
        {
            IFeatureClass fc = ThreePoints(NewDir(), "query_point");
            IQueryFilter q = new QueryFilterClass();
            q.WhereClause = new StringBuilder("이름 like '부%' and VAL > 3");
            IFeatureCursor cur = fc.Search(q);
            Assert.Equal("3", cur.Next().GetValue(0));
            Assert.Null(cur.Next());
            q.WhereClause = new StringBuilder("이름 = '서울' or ID = 2");
            // ID 1 and ID 2 both match, and the cursor is expected to give ID 2 first.
            Assert.Equal("2", fc.Search(q).Next().GetValue(0));
        }

        [Fact]
        public void DxfDrawingOpensReadOnlyWithItsEntities()
        {
            string dir = NewDir();
            // DXF group codes: 0 starts an entity, 8 is its layer, 10/20 are the first x/y and
            // 11/21 the line's end x/y.
            string[] dxf =
            {
                "0", "SECTION", "2", "ENTITIES",
                "0", "LINE", "8", "ROADS", "10", "0.0", "20", "0.0", "11", "10.0", "21", "5.0",
                "0", "POINT", "8", "POLES", "10", "3.0", "20", "4.0",
                "0", "ENDSEC", "0", "EOF"
            };
            File.WriteAllLines(Path.Combine(dir.Replace('\\', '/'), "plan.dxf"), dxf);

            // The drawing stays read-only even though edit is requested.
            IFeatureClass fc = Open(new OgrDataFactory(dir), "plan.dxf", true);
            Assert.Equal(FeatureClassType.OgrLayer, fc.FeatureClassType);
            Assert.Equal(2, fc.FeatureCount);
            Assert.False(fc.IsEdit());
            Assert.False(fc.BeginEdit());
            Assert.Null(fc.CreateFeature());
            int layerField = fc.Fields.FindField("Layer");
            Assert.True(layerField >= 0);

            IFeature line = fc.GetFeature(0);
            Assert.Equal("ROADS", line.GetValue(layerField));
            IPointCollection pc = (IPointCollection)line.Shape;
            Assert.Equal(2, pc.PointCount);
            Assert.Equal(10, pc.GetPoint(1).X); Assert.Equal(5, pc.GetPoint(1).Y);
            IPoint pole = (IPoint)fc.GetFeature(1).Shape;
            Assert.Equal(3, pole.X); Assert.Equal(4, pole.Y);
        }

        [Fact]
        public void UndocumentedAndMissingFormatsFailAndAddNoLayer()
        {
            string dir = NewDir();
            string unix = dir.Replace('\\', '/');
            File.WriteAllText(Path.Combine(unix, "a.gsf"), "x");
            File.WriteAllText(Path.Combine(unix, "a.kvr"), "x");
            File.WriteAllText(Path.Combine(unix, "bad.dxf"), "not a drawing");
            Assert.Equal("gsf", KSPDataFactory.GetExt());

            Map map = new Map("t");
            // A .gsf file holding one character, a text file that is not a drawing, and a
            // shapefile that does not exist.
            foreach (IFeatureClass fc in new[] {
                Open(new KSPDataFactory(dir), "a.gsf", true),
                Open(new OgrDataFactory(dir), "bad.dxf", true),
                Open(new ShapeDataFactory(dir), "missing.shp", true) })
            {
                Assert.Equal(0, fc.FeatureCount);
                Assert.Null(fc.CreateFeature());
                // Adding these empty layers must leave the map's layer count at 0.
                map.AddLayer(new FeatureLayerClass(fc));
            }
            Assert.Equal(0, map.LayerCount);
            Assert.Null(KRasterLayerClass.Open(dir + "\\a.kvr"));
            var fields = new[] { new KSPDataFactory.KspFieldsDefine { name = "ID", type = FieldType.Int, length = 4 } };
            // Creating a KSP layer fails and returns false.
            Assert.False(new KSPDataFactory(dir).Create("b", fields, GeometryType.Point, true));
        }
    }
}
