/*
 * Cursor returned by IFeatureClass.Search; features are read with Next, and Flush is also offered.
 */
namespace NorteZa.Carto
{
    public interface IFeatureCursor
    {
        IFeature Next();
        void Flush();
    }
}
