/*
 * Render contract with one point, one polyline and one polygon style; only the point and polyline
 * styles can be replaced.
 */
using NorteZa.Base;
using NorteZa.Style;
using NorteZa.Geometry;

namespace NorteZa.Carto.Render
{
    public interface IFeatureLayerSimpleRender : IFeatureLayerRender
    {
        IPointStyle PointStyle
        {
            get;
            set;
        }
        IPolylineStyle PolylineStyle
        {
            get;
            set;
        }
        IPolygonStyle PolygonStyle
        {
            get;
        }
    }
}
