/*
 * Values for ISpatialFilter.QType; SpatialFilterClass starts at Pixel.
 */
namespace NorteZa.Carto
{
    public enum QueryType
    {
        Pixel=0,
        Map=1
    }
}
