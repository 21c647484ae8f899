/*
 * Query filter contract that adds a geometry, a buffer value, a QueryType of Pixel or Map, and cd;
 * SpatialFilterClass implements it.
 */
using System;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry
        {
            get;
            set;
        }
        double Buffer
        {
            get;
            set;
        }
        QueryType QType
        {
            get;
            set;
        }

        ICoordinateSystem cd
        {
            get;
            set;
        }
    }
}
