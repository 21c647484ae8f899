/*
 * Layer kinds; Map builds wrappers only for FeatureLayer and KRasterLayer, and returns null for
 * any other kind.
 */
namespace NorteZa.Carto
{
    public enum LayerType
    {
        NotType = 0,
        FeatureLayer = 1,
        KRasterLayer=2
    }
}
