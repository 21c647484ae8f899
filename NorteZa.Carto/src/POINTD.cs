/*
 * Plain pair of double X and Y values, used by Map.MappingPoint and Map.UnMappingPoint.
 */
namespace NorteZa.Carto
{
    public struct POINTD
    {
        public double X;
        public double Y;
    }
}
