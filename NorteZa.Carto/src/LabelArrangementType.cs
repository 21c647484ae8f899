/*
 * Label layout choices for IFeatureLayer.LabelArrangementType, with SpaceReturn numbered zero.
 */
namespace NorteZa.Carto
{
    public enum LabelArrangementType
    {
        SpaceReturn=0,
        Split=1,
        Along=2
    }
}
