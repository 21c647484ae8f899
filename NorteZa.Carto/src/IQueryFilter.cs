/*
 * Filter contract with a mutable StringBuilder where clause and a read-only FilterType.
 */
using System;
using System.Text;
using NorteZa.Geometry;

namespace NorteZa.Carto
{
    public interface IQueryFilter
    {
        StringBuilder WhereClause
        {
            get;
            set;
        }

        FilterType Type
        {
            get;
        }
    }
}
