using System;

using NorteZa.MapControls;
using NorteZa.Carto;
using NorteZa.Geometry;
using System.Windows.Forms;

namespace geoSync3
{
    /// <summary>
    /// Draws polylines with the point-collecting logic inherited from ToolCreatePoint and saves them
    /// as features.
    /// </summary>
    public class ToolCreatePolyline : ToolCreatePoint
    {
        public ToolCreatePolyline(Form frm, IFeatureLayer layer, LayerControlForCombox LC)
            : base(frm, layer, LC)
        { 
            
        }

        protected override void OnToolCreate(MapControl Map)
        {
            base.OnToolCreate(Map);

            MeController = new EditController(Map, listPoint, listPoint1, PicType.Polyline);
        }

        protected override void Btn3Click(object sender, EventArgs e)
        {
            // A line needs at least two vertices, so fewer points leaves the layer untouched.
            if (listPoint.Count < 2)
            {
                MessageBox.Show("2개 이상의 포인트가 있어야 합니다.");
                return;
            }
            IFeatureClass featLayer = _layer.Class as IFeatureClass;
            IFeature feat = null;

            IPointCollection polyline = new PolylineClass();

            featLayer.BeginEdit();
            feat = featLayer.CreateFeature();

            Form1.feat_polyline_count = Form1.feat_polyline_count + 1;

            // Field 0 takes the counter value and field 1 the label prefix plus the same number.
            feat.SetValue(0, Form1.feat_polyline_count);
            feat.SetValue(1, "선" + Form1.feat_polyline_count);
            feat.SetValue(2, "");

            for (int i = 0; i < listPoint.Count; i++)
            {
                IPoint point = new PointClass();
                point.X = listPoint[i].X;
                point.Y = listPoint[i].Y;

                polyline.AddPoint(point);
                
            }
            feat.Shape = polyline;

            feat.Save();
            featLayer.SaveEdit();
            featLayer.Compress();

            // Closes the tool once the line is stored.
            BtnExitClick(null, null);
        }
    }
}
