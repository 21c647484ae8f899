/*
 * A single feature of a feature class. It has a settable geometry, attribute values read and
 * written by integer index, and Save.
 */
using System;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public interface IFeature
    {
        IFeatureClass Class
        {
            get;
        }
        IGeometry Shape
        {
            get;
            set;
        }
        Object GetValue(int Index);
        void SetValue(int Index, Object Value);
        bool Save();
    }
}
