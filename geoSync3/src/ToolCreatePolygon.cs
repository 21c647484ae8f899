/*
 * Polygon drawing tool built on the point creation tool. It hooks a polygon edit controller to the
 * shared point lists when the tool is created. On the third button it writes the collected points
 * to the layer as one new polygon feature, then exits the tool.
 */
using System;

using NorteZa.MapControls;
using NorteZa.Carto;
using NorteZa.Geometry;
using System.Windows.Forms;

namespace geoSync3
{
    public class ToolCreatePolygon : ToolCreatePoint
    {
        public ToolCreatePolygon(Form frm, IFeatureLayer layer, LayerControlForCombox LC)
            : base(frm, layer, LC)
        { 
            
        }

        protected override void OnToolCreate(MapControl Map)
        {
            base.OnToolCreate(Map);

            MeController = new EditController(Map, listPoint, listPoint1, PicType.Polygon);
        }

        protected override void Btn3Click(object sender, EventArgs e)
        {
            // Fewer than three points cannot enclose an area, so no edit is started.
            if (listPoint.Count < 3)
            {
                MessageBox.Show("3개 이상의 포인트가 있어야 합니다.");
                return;
            }
            IFeatureClass featLayer = _layer.Class as IFeatureClass;
            IFeature feat = null;

            IPointCollection polygon = new PolygonClass();

            featLayer.BeginEdit();
            feat = featLayer.CreateFeature();

            // The shared counter goes up before it is used, so with 4 polygons already made the
            // new feature gets id 5 and the name 면5.
            Form1.feat_polygon_count = Form1.feat_polygon_count + 1;

            feat.SetValue(0, Form1.feat_polygon_count);
            feat.SetValue(1, "면" + Form1.feat_polygon_count);
            feat.SetValue(2, "");

            for (int i = 0; i < listPoint.Count; i++)
            {
                IPoint point = new PointClass();
                point.X = listPoint[i].X;
                point.Y = listPoint[i].Y;

                polygon.AddPoint(point);
                
            }
            feat.Shape = polygon;

            // The feature is saved before the edit session is saved and the class is compressed.
            feat.Save();
            featLayer.SaveEdit();
            featLayer.Compress();

            BtnExitClick(null, null);
        }
    }
}
