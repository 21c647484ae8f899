/*
 * Group render contract built around FieldIndex and a list of group values. Values are added,
 * deleted, read by index and looked up by string. Each value has its own point, polyline and
 * polygon styles, and there are default styles as well. Per-value styles are addressed by a
 * StringBuilder key.
 */
using System;
using System.Text;
using NorteZa.Base;
using NorteZa.Style;
using NorteZa.Geometry;

namespace NorteZa.Carto.Render
{
    public interface IFeatureLayerGroupRender : IFeatureLayerRender
    {
        int FieldIndex
        {
            get;
        }
        
        int GroupValueCount
        {
            get;
        }
        /// <summary>
        /// Adding takes a StringBuilder, while deleting and index lookup take a plain string.
        /// </summary>
        void AddGroupValue(StringBuilder GroupValue);
        Boolean deleteGroupValue(string GroupValue);
        String GetGroupValue(int nValue);
        int GetGroupValueIndex(string ValueString);
        IPointStyle  DefaultPointStyle
        {
            get;
            set;
        }
        IPolylineStyle  DefaultPolylineStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Polygon styles have getters only, both as the default and per value; point and polyline
        /// styles also have setters.
        /// </summary>
        IPolygonStyle DefaultPolygonStyle
        {
            get;
        }
        IPointStyle GetPointStyle(StringBuilder GroupValue);
        Boolean SetPointStyle(StringBuilder GroupValue,IPointStyle PointStyle);

        IPolylineStyle GetPolylineStyle(StringBuilder GroupValue);
        Boolean SetPolylineStyle(StringBuilder GroupValue, IPolylineStyle PolylineStyle);

        IPolygonStyle GetPolygonStyle(StringBuilder GroupValue);
    }
}
