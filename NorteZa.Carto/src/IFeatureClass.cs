/*
 * Contract for a feature class. It exposes the geometry kind, class kind and field schema, and
 * opens spatial and data indexes. It creates features, searches through a filter into a cursor,
 * deletes features and reads them by index up to FeatureCount. An edit session has begin, save and
 * stop calls plus a state check, and Compress is also offered. Most of its operations report
 * success as a bool.
 */
using NorteZa.Base;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public interface IFeatureClass : IClass
    {
        GeometryType GeometryType
        {
            get;
        }
        FeatureClassType FeatureClassType
        {
            get;
        }
        IFields Fields
        {
            get;
        }
        
        bool OpenSpatialIndex(bool CreateNew);
        bool OpenDataIndex(DataIndexType type, bool NoneCreate);

        IFeature CreateFeature();
        IFeatureCursor Search(IQueryFilter Filter);
        bool DeleteFeature(IFeature obj);

        int FeatureCount
        {
            get;
        }

        IFeature GetFeature(int index);

        bool IsEdit();
        bool BeginEdit();
        bool SaveEdit();
        bool StopEdit(bool save);

        bool Compress();
    }
}
