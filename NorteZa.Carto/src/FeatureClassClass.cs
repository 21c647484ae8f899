/*
 * Wraps a native feature layer handle for feature access, editing, indexes and searches, and
 * serves search results through a cursor. Search builds a FeatureCursorClass, whose constructor
 * runs the whole native query at once. It either keeps a plain record count (no filter, or an
 * empty where clause) or fills an id array from an SQL, group-field, point or polygon search. Next
 * then hands out FeatureClass objects from the last match back to the first, and Flush rewinds to
 * the last. CreateFeature and DeleteFeature only act while the native layer reports edit mode,
 * which BeginEdit turns on.
 */
using System;
using System.Text;

namespace NorteZa.Carto
{
	using NorteZa.Base;
	using NorteZa.Geometry;
	using VCLib;

	/// <summary>
	/// Forward-only cursor over a result fixed in the constructor; nothing is queried again after
	/// that.
	/// </summary>
	internal class FeatureCursorClass : IFeatureCursor
	{
		private ClassClass _Class;
		private IQueryFilter _Filter;
		private int SearchCount;
		/// <summary>
		/// Non-zero only when every record is read in order (no filter, or an empty where clause);
		/// Next then uses DataRecIndex itself as the record index instead of looking it up in
		/// SearchIds.
		/// </summary>
		private int RecCount;
		private int[] SearchIds;
		/// <summary>
		/// Position of the next result, counting down; -1 means exhausted, and the constructor's
		/// early returns leave it at -1, so such a cursor is empty.
		/// </summary>
		private int DataRecIndex = -1;

		internal FeatureCursorClass(IFeatureClass Class, IQueryFilter Filter)
		{
			this._Class = (ClassClass)Class;
			this._Filter = Filter;

			//返回记录数为0
			if (VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr) == 0)
			{
				// An empty layer gives an empty cursor: DataRecIndex stays -1 and SearchIds stays
				// null.
				return;
			}
			//创建游标
			if (Filter == null)
			{
				SearchCount = VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr);
				RecCount = SearchCount;
			}
			else if (Filter.Type == FilterType.QueryFilter)
			{
				if (Filter.WhereClause == null || Filter.WhereClause.ToString() =="")
				{
					SearchCount = VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr);
					RecCount = SearchCount;
				}
				else 
				{
					// Sized to the full record count so every possible match fits; ref
					// SearchIds[0] hands the array start to the native search, which writes the
					// ids and sets SearchCount.
					SearchIds = new int[VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr)];
					VC.KWG_FEATURELAYER_SEARCHBYSQL(Class.InPtr, Filter.WhereClause, ref SearchIds[0], ref SearchCount);
				}
			}
			else if (Filter.Type == FilterType.GroupFilter)
			{
				int iFieldIndex = -1;
				for (int i = 0; i < Class.Fields.FieldCount; i++)
				{
					// For a group filter, WhereClause holds a field name, matched
					// case-insensitively; an unknown name returns with an empty cursor.
					if (Class.Fields.GetField(i).Name.ToUpper() == Filter.WhereClause.ToString().ToUpper())
					{
						iFieldIndex = i;
						break;
					}
				}
				if (iFieldIndex < 0)
				{
					return;
				}
				SearchIds = new int[VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr)];
				VC.KWG_FEATURELAYER_GET_GROUPIDLIST(Class.InPtr, iFieldIndex, ref SearchIds[0], ref SearchCount);
			}
			else if (Filter.Type == FilterType.SpatialFilter)
			{
				ISpatialFilter pSpatialFilter = (ISpatialFilter)Filter;
				if (pSpatialFilter.Geometry.Type == GeometryType.Point)
				{
					IPoint pPoint=(IPoint)pSpatialFilter.Geometry;
					POINTD vtPoint=new POINTD();
					vtPoint.X=pPoint.X;
					vtPoint.Y=pPoint.Y;
					if (pSpatialFilter.QType == QueryType.Pixel)
					{
						// Pixel query: the point is a screen position, converted to map
						// coordinates through the display condition of the layer's map; a layer
						// with no map yields an empty cursor.
						int iMap = VC.KWG_LAYER_GET_MAP(Class.InPtr);
						if (iMap == 0)
						{
							return;
						}
						POINTD ptMap;
						ptMap.X = 0;
						ptMap.Y = 0;
						int iDis = VC.KWG_MAP_GET_DISPLAYCONDITION(iMap);
						if (VC.KWG_DISPLAYCONDITION_PIXEL_TO_MAP(iDis, (int)pPoint.X, (int)pPoint.Y, ref ptMap.X, ref ptMap.Y))
						{
							double dbScale = 0;
							VC.KWG_DISPLAYCONDITION_GET_SCALE(iDis, ref dbScale);
							SearchIds = new int[VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr)];
							// The buffer is multiplied by the display scale before searching; a
							// failed search, or a failed pixel conversion, leaves SearchCount at
							// 0.
							if (VC.KWG_FEATURELAYER_SEARCHBYPOINT(Class.InPtr, ptMap, pSpatialFilter.Buffer * dbScale, pSpatialFilter.WhereClause, ref SearchIds[0], ref SearchCount) == false)
							{
								SearchCount = 0;
							}
						}
					}
					else
					{
						SearchIds = new int[VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr)];
						// Map-coordinate query: the point and buffer go to the native search as
						// given.
						if (VC.KWG_FEATURELAYER_SEARCHBYPOINT(Class.InPtr, vtPoint, pSpatialFilter.Buffer, pSpatialFilter.WhereClause, ref SearchIds[0], ref SearchCount) == false)
						{
							SearchCount = 0;
						}
					}
				}
				else if (pSpatialFilter.Geometry.Type == GeometryType.Polygon)
				{
					IPolygon pPolygon = (IPolygon)pSpatialFilter.Geometry;
					// Vertices are copied or converted into one contiguous POINTD array so the
					// native call can read them all from ref vtPoint[0].
					POINTD[] vtPoint = new POINTD[pPolygon.PointCount];
					if (pSpatialFilter.QType == QueryType.Pixel)
					{
						int iMap = VC.KWG_LAYER_GET_MAP(Class.InPtr);
						int iDis = VC.KWG_MAP_GET_DISPLAYCONDITION(iMap);
						for (int i = 0; i < pPolygon.PointCount; i++)
						{
							IPoint pPoint = pPolygon.GetPoint(i);
							VC.KWG_DISPLAYCONDITION_PIXEL_TO_MAP(iDis, (int)pPoint.X, (int)pPoint.Y, ref vtPoint[i].X, ref vtPoint[i].Y);
						}
					}
					else
					{
						for (int i = 0; i < pPolygon.PointCount; i++)
						{
							vtPoint[i].X = pPolygon.GetPoint(i).X;
							vtPoint[i].Y = pPolygon.GetPoint(i).Y;
						}
					}
					SearchIds = new int[VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(Class.InPtr)];
					if (VC.KWG_FEATURELAYER_SEARCHBYPOLYGON(Class.InPtr, ref vtPoint[0], pPolygon.PointCount, pSpatialFilter.WhereClause, ref SearchIds[0], ref SearchCount) == false)
					{
						SearchCount = 0;
					}
				}
			}
			// Results are read from the end backward: with SearchCount 3 and SearchIds {4, 9, 12},
			// Next returns records 12, 9, 4 and then null. Geometry types other than point and
			// polygon leave SearchCount at 0.
			DataRecIndex = SearchCount - 1;
		}

		IFeature IFeatureCursor.Next()
		{
			IFeature pFeature = null;
			if (DataRecIndex >= 0)
			{
				int iDataRec=-1;
				if (RecCount > 0)
				{
					// For an unfiltered read the position is the record index, so a layer of 5
					// records yields 4, 3, 2, 1, 0.
					iDataRec = DataRecIndex;
				}
				else
				{
					iDataRec = SearchIds[DataRecIndex];
				}
				pFeature = new FeatureClass((IFeatureClass)_Class, iDataRec);
				DataRecIndex--;
			}			
			return pFeature;
		}


		void IFeatureCursor.Flush()
		{
			// Rewinds to the last result without running the search again.
			DataRecIndex = SearchCount - 1;
		}

		
	}

	/// <summary>
	/// 矢量数据集类的接口实现
	/// </summary>
	public class FeatureClassClass : ClassClass, IFeatureClass
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="InPtr">图层指针</param>
		public FeatureClassClass(int InPtr, bool Used)
		{
			m_InPtr = InPtr;
			m_Used = Used;
		}

		/// <summary>
		/// 几何类型
		/// </summary>
		GeometryType IFeatureClass.GeometryType
		{
			get
			{
				// Native codes come in groups of three (n, n+10, n+20) per geometry type; any
				// other code reports NotGeometry.
				int type = VC.KWG_FEATURELAYER_GET_GEOMETRYTYPE(m_InPtr);
				switch (type)
                {
					case 1:
					case 11:
					case 21:
						return GeometryType.Point;

					case 3:
					case 13:
					case 23:
						return GeometryType.Polyline;

					case 5:
					case 15:
					case 25:
						return GeometryType.Polygon;

					case 8:
					case 18:
					case 28:
						return GeometryType.MultiPoint;

					default:
						return GeometryType.NotGeometry;
                }
			}
		}

		int IFeatureClass.FeatureCount
		{
			// Read from the native layer on each call, not cached.
			get { return VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(m_InPtr); }
		}

		IFeature IFeatureClass.GetFeature(int index)
		{
			// An out-of-range index gives null rather than an exception, checked against the
			// current native count.
			if (index < 0 || index >= VC.KWG_FEATURELAYER_GET_GEOMETRY_COUNT(m_InPtr))
			{
				return null;
			}

			return new FeatureClass(this, index);
		}

		FeatureClassType IFeatureClass.FeatureClassType
		{
			get { return (FeatureClassType)VC.KWG_FEATURELAYER_GET_TYPE(m_InPtr); }
		}

		IFields IFeatureClass.Fields
		{
			get 
			{
				// A new FieldsClass is made on each access.
				IFields pFields=new FieldsClass(this);
				return pFields;				
			}
		}

		/// <summary>
		/// The index file is the class Name plus ".ksi". CreateNew always builds a fresh index;
		/// otherwise an existing one is opened, and one is created if that fails. A non-zero handle
		/// is attached to the layer as its spatial index engine; a zero handle returns false and
		/// attaches nothing.
		/// </summary>
		bool IFeatureClass.OpenSpatialIndex(bool CreateNew)
		{
			string name = ((IClass)this).Name;

			int phSI;
			//重新创建
			if (CreateNew)
			{
				phSI = VC.KWG_SPATIAL_CREATE(m_InPtr, new StringBuilder(name + ".ksi"));
				if (phSI == 0)
				{
					return false;
				}
				else
				{
					VC.KWG_FEATURELAYER_SET_SPATIAL_INDEX_ENGINE(m_InPtr, phSI);
					return true;
				}
			}
			//打开
			phSI = VC.KWG_SPATIAL_OPEN(m_InPtr, new StringBuilder(name + ".ksi"));
			if (phSI == 0)
			{//创建
				phSI = VC.KWG_SPATIAL_CREATE(m_InPtr, new StringBuilder(name + ".ksi"));
			}
			if (phSI == 0)
			{
				return false;
			}
			else
			{
				VC.KWG_FEATURELAYER_SET_SPATIAL_INDEX_ENGINE(m_InPtr, phSI);
				return true;
			}
		}

		bool IFeatureClass.OpenDataIndex(DataIndexType type, bool NoneCreate)
		{
			string name = ((IClass)this).Name;
			// The data index file is Name plus ".kdi"; NoneCreate goes to the native open
			// unchanged, and only a non-zero handle is attached to the layer.
			int phSI = VC.KWG_KDI_OPEN(new StringBuilder(name + ".kdi"), (int)type, NoneCreate);
			if (phSI == 0)
			{
				return false;
			}
			else
			{
				VC.KWG_FEATURELAYER_SET_DATA_INDEX_ENGINE(m_InPtr, phSI);				
				return true;
			}
		}

		IFeature IFeatureClass.CreateFeature()
		{
			// A new feature can only be made in edit mode; otherwise null is returned.
			if (!VC.KWG_FEATURELAYER_IS_EDIT(m_InPtr))
			{
				return null;
			}
			IFeature pFeature = new FeatureClass(this);
			return pFeature;
		}

		IFeatureCursor IFeatureClass.Search(IQueryFilter Filter)
		{
			// The query runs now, inside the cursor's constructor.
			return new FeatureCursorClass(this, Filter);
		}

		bool IFeatureClass.DeleteFeature(IFeature obj)
		{
			if (VC.KWG_FEATURELAYER_IS_EDIT(m_InPtr)==false)
			{
				return false;
			}
			// Only FeatureClass instances can be deleted; any other IFeature throws
			// InvalidCastException. The record is removed by its DataIndex, and a false result
			// means only that the layer was not in edit mode.
			FeatureClass pFeatureClass = (FeatureClass)obj;
			VC.KWG_FEATURELAYER_DELETE_FEATURE(m_InPtr, pFeatureClass.DataIndex);
			obj = null;
			return true;
		}

		bool IFeatureClass.IsEdit()
		{
			return VC.KWG_FEATURELAYER_IS_EDIT(m_InPtr);		
		}

		bool IFeatureClass.BeginEdit()
		{
			return VC.KWG_FEATURELAYER_EDIT_BEGIN(m_InPtr);
		}

		bool IFeatureClass.SaveEdit()
		{
			bool bret = VC.KWG_FEATURELAYER_EDIT_SAVE(m_InPtr);
			bool bedit = VC.KWG_FEATURELAYER_IS_EDIT(m_InPtr);
			return bret;
		}

		bool IFeatureClass.StopEdit(bool save)
		{
			return VC.KWG_FEATURELAYER_EDIT_STOP(m_InPtr, save);
		}
		bool IFeatureClass.Compress()
		{
			return VC.KWG_FEATURELAYER_COMPRESS(m_InPtr);
		}
	}
}
