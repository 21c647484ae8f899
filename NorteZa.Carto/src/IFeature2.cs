/*
 * A feature that can also append points with AddPoint, in either 2D or 3D.
 */
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public interface IFeature2:IFeature
    {
        bool AddPoint(double x, double y);
        bool AddPoint(double x, double y, double z);
    }
}
