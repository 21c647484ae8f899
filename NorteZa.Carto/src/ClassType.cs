/*
 * Class kinds reported by IClass.Type: none, feature class or KRaster class.
 */
namespace NorteZa.Carto
{
    public enum ClassType
    {
        NotType =0,
        FeatureClass=1,
        KRasterClass = 2,
    }
}
