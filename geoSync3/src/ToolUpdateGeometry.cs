/*
 * Edits an existing feature's geometry on top of the point-creation tool. OnToolCreate copies the
 * feature's vertices into listPoint (map) and listPoint1 (screen) and builds an EditController of
 * the matching type over those same lists, so drags change them directly. It then opens an edit
 * session on the layer's feature class and shows _pl. Btn3Click rebuilds the shape from listPoint,
 * saves the feature, closes the edit with SaveEdit, hides the panel and exits. OnToolCreate must
 * run before Btn3Click, because cls is set only there.
 */
using System;
using System.Collections.Generic;
using NorteZa.MapControls;
using System.Windows.Forms;
using NorteZa.Geometry;
using NorteZa.Carto;
using System.Drawing;

namespace geoSync3
{
    class ToolUpdateGeometry : ToolCreatePoint
    {
        IFeature _feat;
        IFeatureClass cls;
        public ToolUpdateGeometry(Form frm, IFeatureLayer layer, IFeature feat, LayerControlForCombox LC)
            : base(frm, layer, LC)
        {
            _layer = layer;
            _feat = feat;
        }

        protected override void OnToolCreate(MapControl Map)
        {
            base.OnToolCreate(Map);
            // New lists on every activation; the controller below keeps these same instances.
            listPoint = new List<IPoint>();
            listPoint1 = new List<Point>();
            IGeometry geo = null;
            IPointCollection pc = null;
            switch (_feat.Shape.Type)
            {
                case GeometryType.Point:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Point);
                    // A point shape contributes its single vertex directly.
                    IPoint p = (IPoint)_feat.Shape;
                    listPoint.Add(p);
                    listPoint1.Add(Map.MapToScreen(p.X,p.Y));
                    setCmd();
                    break;
                case GeometryType.Polygon:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Polygon);
                    // Polygon and polyline vertices are copied after the switch through the point
                    // collection.
                    geo = _feat.Shape;
                    break;
                case GeometryType.Polyline:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Polyline);
                    geo = _feat.Shape;
                    break;
            }
            cls = (IFeatureClass)_layer.Class;
            // Opens the edit that Btn3Click closes with SaveEdit.
            cls.BeginEdit();
            if (geo != null)
            {
                IPoint p = null;
                pc=(IPointCollection)geo;
                for (int i = 0; i < pc.PointCount; i++)
                {
                    p = pc.GetPoint(i);
                    listPoint.Add(p);
                    listPoint1.Add(Map.MapToScreen(p.X, p.Y));
                    setCmd();
                }
            }
            _pl.Visible = true;
        }
        public void show()
        {
            MeController.Draw();
        }
        protected override void Btn3Click(object sender, EventArgs e)
        {
            IGeometry geo = null;
            IPointCollection pCollecton=null;
            switch (_feat.Shape.Type)
            {
                case GeometryType.Point:
                    // A point takes the first vertex, if there is one.
                    if (listPoint.Count>0)
                    {
                        geo = listPoint[0];
                    }
                    break;
                case GeometryType.Polygon:
                    pCollecton = new PolygonClass();
                    break;
                case GeometryType.Polyline:
                    pCollecton = new PolylineClass();
                    break;
            }
            // With no vertices left, the shape becomes null whatever its type.
            if (listPoint.Count==0)
            {
                _feat.Shape = null;
            }
            else
            {
                // geo is still null here only for polygon and polyline, which get a new collection
                // filled in list order.
                if (geo==null)
                {
                    for (int i = 0; i < listPoint.Count; i++)
                    {
                        pCollecton.AddPoint(listPoint[i]);
                    }
                    geo = pCollecton;
                }
                _feat.Shape = geo;
            }
            _feat.Save();
            // The feature is saved before the class edit is closed.
            cls.SaveEdit();
            Map.MapRefresh();
            _pl.Visible = false;
            this.BtnExitClick(null, null);
        }
    }
}
