/*
 * Two filter classes that only hold state. One is a WHERE clause buffer that callers can read and
 * replace through the interface. The other is a type fixed at construction: QueryFilter for the
 * base class and GroupFilter for the subclass.
 */
using System;
using System.Text;

namespace NorteZa.Carto
{
	using NorteZa.Geometry;
	using NorteZa.CoordinateSystem;
	using NorteZa.Style;

	/// <summary>非空间过滤器的实现(QueryFilter)</summary>
	public class QueryFilterClass : IQueryFilter
	{
		/// <summary>
		/// 查询条件
		/// </summary>
		protected internal StringBuilder _WhereClause;
		/// <summary>
		/// 过滤器类型
		/// </summary>
		protected internal FilterType _Type;
        
        /// <summary>构造函数</summary>
        public QueryFilterClass()
		{
			// The clause stays null until a caller assigns one.
			_WhereClause = null;
			_Type = FilterType.QueryFilter;
		}


        #region IQueryFilter 成员

		/// <summary>WHERE子句</summary> 
		 StringBuilder IQueryFilter.WhereClause
        {
			get { return _WhereClause; }
			set { _WhereClause = value; }
        }

		 /// <summary>
		 /// 指示过滤器类型
		 /// </summary> 
		 FilterType IQueryFilter.Type
		{
			get { return _Type; }
		}

	
        #endregion


	}

	//--------------------------------------------
	//GroupFilterClass
	//--------------------------------------------

	/// <summary>组分类过滤器的实现</summary>
	public class GroupFilterClass : QueryFilterClass
	{
		///<summary>构造函数</summary>
		public GroupFilterClass() : base()
		{
			// The base constructor runs first and sets QueryFilter, so this assignment overrides
			// it.
			_Type = FilterType.GroupFilter;
		}
		
	}
}
