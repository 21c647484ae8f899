/*
 * Query filter extended with a geometry, a buffer, QType and cd, all stored in plain fields with
 * no checks. These members are explicit ISpatialFilter implementations, so callers need an
 * ISpatialFilter reference to use them. Subclasses can reach all four fields, and same-assembly
 * code can reach every field except _cd.
 */
using System;
using NorteZa.Base;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;

namespace NorteZa.Carto
{
    public class SpatialFilterClass : QueryFilterClass,ISpatialFilter
    {
        protected internal IGeometry _Geometry;//几何体对像
        protected internal double _Buffer;//缓冲区
        protected internal QueryType _QType;
        protected ICoordinateSystem _cd;

        /// <summary>
        /// Marks the filter as FilterType.SpatialFilter. It starts with no where clause, no
        /// geometry, a zero buffer, QType Pixel and a null _cd.
        /// </summary>
        public SpatialFilterClass()
        {
            _Type = FilterType.SpatialFilter;
            _WhereClause = null;
            _Geometry = null;
            _Buffer = 0;
            _QType = QueryType.Pixel;
            _cd = null;
        }

        #region ISpatialFilterClass 成员

        ICoordinateSystem ISpatialFilter.cd
        {
            get
            {
                return _cd;
            }
            set
            {
                _cd = value;
            }
        }

        /// <summary>
        /// A plain assignment with no validation, so null is accepted and simply stored.
        /// </summary>
        IGeometry ISpatialFilter.Geometry
        {
            get
            {
                return _Geometry;
            }
            set
            {
                _Geometry = value;
            }
        }

        double ISpatialFilter.Buffer
        {
            get
            {
                return _Buffer;
            }
            set
            {
                _Buffer = value;
            }
        }

        QueryType ISpatialFilter.QType
        {
            get
            {
                return _QType;
            }
            set
            {
                _QType = value;
            }
        }
        #endregion
    }
}
