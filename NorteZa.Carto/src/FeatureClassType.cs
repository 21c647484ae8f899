/*
 * Feature class kinds reported by IFeatureClass.FeatureClassType, where zero means none.
 */
namespace NorteZa.Carto
{
    public enum FeatureClassType
    {
        NotType = 0,
        ShapeLayer = 1,
        MemoryLayer = 2,
        ShapeGroupLayer=3,
        OgrLayer=4,
        KSPLayer = 5
    }
}
