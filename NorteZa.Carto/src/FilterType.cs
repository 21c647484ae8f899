/*
 * Filter kinds reported by IQueryFilter.Type; SpatialFilterClass assigns SpatialFilter.
 */
using NorteZa.Base;

namespace NorteZa.Carto
{
    public enum FilterType
    {
        NotType = 0,
        QueryFilter=1,
        SpatialFilter=2,
        GroupFilter=3
    }
}
