/*
 * Holds one feature of a native feature layer as managed data: the attribute values in a list and
 * the shape as an IGeometry built from the native geometry. Loading copies everything out of the
 * native layer and frees the temporary handles. Edits change only the managed copy and set dirty
 * flags, and nothing reaches the layer until Save rebuilds a native row and geometry from them.
 * DataIndex links the object to its stored feature; -1 means not yet stored, and Save chooses
 * between adding and updating on it. AddPoint skips the managed copy and writes straight to the
 * stored feature.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorteZa.Carto
{
	using NorteZa.Geometry;
	using VCLib;
	using NorteZa.Base;

	internal class FeatureClass : IFeature2
	{
		private ClassClass _Class;
		private IGeometry _Shape;
		/// <summary>
		/// Index of the feature inside the layer, or -1 for a feature created but not yet saved;
		/// Save replaces -1 with the index returned when the feature is added.
		/// </summary>
		protected internal int DataIndex;
		private List<object> listValue;
		/// <summary>
		/// Dirty flags are set by SetValue and the Shape setter, and cleared by the loading
		/// constructor and by Save once the matching native write is done.
		/// </summary>
		private bool _isDataUpdate;
		private bool _isGeometryUpdate;


		private void Ini(IFeatureClass Class)
		{
			// The cast requires Class to derive from ClassClass; any other IFeatureClass
			// implementation throws InvalidCastException here.
			this._Class = (ClassClass)Class;
			listValue = new List<object>();
		}

		internal FeatureClass(IFeatureClass Class, int DataIndex)
		{
			Ini(Class);	
			this.DataIndex = DataIndex;

			// Both calls return temporary native handles that this constructor owns and deletes
			// after copying, so the feature keeps no native resource.
			int iGeometry=VC.KWG_FEATURELAYER_GET_GEOMETRY(Class.InPtr, DataIndex);
			int iRow= VC.KWG_FEATURELAYER_GET_DATAROW(Class.InPtr, DataIndex);
			//属性集
			for (int i = 0; i < Class.Fields.FieldCount; i++)
			{
				// Every cell is read as text into a 255-character buffer, so GetValue on a loaded
				// feature returns strings whatever the field type.
				StringBuilder value = new StringBuilder(255);
				VC.KWG_DATAROW_GET_CELL(iRow, i, value);
				listValue.Add(value.ToString());
			}
			//几何数据
			setGeometry(iGeometry);
			
			VC.KWG_GEOMETRY_DELETE(iGeometry);
			VC.KWG_DATAROW_DELETE(iRow);

			// Loading is not an edit, so both flags end false and a Save right after loading
			// writes nothing to an existing feature.
			_isGeometryUpdate = false;
			_isDataUpdate = false;
		}

		internal FeatureClass(IFeatureClass Class)
		{
			Ini(Class);
			// -1 marks the feature as new: Save adds it to the layer, and AddPoint refuses it
			// until then.
			DataIndex = -1;
			//属性集空
			for (int i = 0; i < Class.Fields.FieldCount; i++)
			{
				// Every field starts as an empty string, which Save writes as the cell text if the
				// field is never set.
				listValue.Add("");
			}
		}

		/// <summary>
		/// Rebuilds _Shape from a native geometry handle without taking ownership of it, since the
		/// caller frees the handle. The type code picks one of four groups, each matched by three
		/// codes: point, multipoint, polyline and polygon.
		/// </summary>
		private void setGeometry(int geometry_ptr)
		{
			//几何数据
			int iSegmentCount = VC.KWG_GEOMETRY_GET_SEGMENT_COUNT(geometry_ptr);
			// A geometry with no segments becomes a null shape whatever its type code.
			if (iSegmentCount == 0)
			{
				_Shape = null;
				return;
			}
			//根据不同类型创建几何对象
			IGeometry pGeometry = null;
			IGeometry[] aryGeometry = null;
			switch (VC.KWG_GEOMETRY_GET_TYPE(geometry_ptr))
			{
				case 1:
				case 11:
				case 21:
					IPoint pDotTemp = new PointClass();
					double x = 0;
					double y = 0;
					double z = 0;
					// Only point index 0 is read, so a point geometry keeps just its first point.
					VC.KWG_GEOMETRY_GET_POINTX(geometry_ptr, 0, ref x);
					VC.KWG_GEOMETRY_GET_POINTY(geometry_ptr, 0, ref y);
					VC.KWG_GEOMETRY_GET_POINTZ(geometry_ptr, 0, ref z);

					pDotTemp.X = x;
					pDotTemp.Y = y;
					pDotTemp.Z = z;
					_Shape = pDotTemp;
					return;

				case 8:
				case 18:
				case 28:
					pGeometry = new MultiPointClass();
					aryGeometry = new IGeometry[iSegmentCount];
					for (int i = 0; i < iSegmentCount; i++)
					{
						aryGeometry[i] = new PointClass();
					}
					break;

				case 3:
				case 13:
				case 23:
					pGeometry = new PolylineClass();
					aryGeometry = new IGeometry[iSegmentCount];
					for (int i = 0; i < iSegmentCount; i++)
					{
						aryGeometry[i] = new PolylineClass();
					}
					break;

				case 5:
				case 15:
				case 25:
					pGeometry = new PolygonClass();
					aryGeometry = new IGeometry[iSegmentCount];
					for (int i = 0; i < iSegmentCount; i++)
					{
						aryGeometry[i] = new PolygonClass();

					}
					break;
			}
			//形成群
			IGeometryCollection pGeometryC = (IGeometryCollection)pGeometry;
			//根据不同类型赋值
			for (int i = 0; i < iSegmentCount; i++)
			{
				int iPointCount = VC.KWG_GEOMETRY_GET_SEGMENT_POINT_COUNT(geometry_ptr, i);
				// Multipoints read point i by its flat index rather than by segment, so each
				// segment counts as one point.
				if (pGeometry.GetType() == typeof(MultiPointClass))
				{
					IPoint pDotTemp = new PointClass();
					double x = 0;
					double y = 0;
					double z = 0;
					VC.KWG_GEOMETRY_GET_POINTX(geometry_ptr, i, ref x);
					VC.KWG_GEOMETRY_GET_POINTY(geometry_ptr, i, ref y);
					VC.KWG_GEOMETRY_GET_POINTZ(geometry_ptr, i, ref z);

					pDotTemp.X = x;
					pDotTemp.Y = y;
					pDotTemp.Z = z;
					//多点
					if (i == 0)
					{
                        // The first point also sets the multipoint's own coordinates, with M set
                        // to 0, and is stored at slot 0 with SetGeometry; later points are
                        // appended.
                        IMultiPoint pMultiDotTemp = (IMultiPoint)pGeometry;
                        pMultiDotTemp.X = x;
                        pMultiDotTemp.Y = y;
                        pMultiDotTemp.M = 0;
                        pMultiDotTemp.Z = z;

						pGeometryC.SetGeometry(i, pDotTemp);
					}
					else
					{
						pGeometryC.AddGeometry(pDotTemp);
					}
				}
				else
				{
					// Each segment's points go into its own pre-built part, read by segment index
					// and point index.
					IPointCollection tempPC = (IPointCollection)aryGeometry[i];
					for (int j = 0; j < iPointCount; j++)
					{
						IPoint pDotTemp = new PointClass();
						double x = 0;
						double y = 0;
						double z = 0;
						VC.KWG_GEOMETRY_GET_SEGMENT_POINTX(geometry_ptr, i, j, ref x);
						VC.KWG_GEOMETRY_GET_SEGMENT_POINTY(geometry_ptr, i, j, ref y);
						VC.KWG_GEOMETRY_GET_SEGMENT_POINTZ(geometry_ptr, i, j, ref z);

						pDotTemp.X = x;
						pDotTemp.Y = y;
						pDotTemp.Z = z;
						tempPC.AddPoint(pDotTemp);
					}
					// The first part becomes the collection that later parts are added to,
					// replacing the container made in the switch. With three segments, _Shape is
					// aryGeometry[0] with parts 1 and 2 added to it.
					if (i == 0)
					{
						pGeometryC = (IGeometryCollection)aryGeometry[i];
					}
					else
					{
						pGeometryC.AddGeometry(aryGeometry[i]);
					}
				}

			}
			_Shape = (IGeometry)pGeometryC;
		}

		#region IFeature 成员

		/// <summary>
		/// 矢量数据集的句柄
		/// </summary>
		IFeatureClass IFeature.Class
		{
			get { return (IFeatureClass)_Class; }
		}

		IGeometry IFeature.Shape
		{
			get { return _Shape;}
			// Assigning any shape, null included, marks the geometry dirty so the next Save
			// rewrites it; its type is not checked until Save.
			set
			{ 
				_Shape=value;
				_isGeometryUpdate = true;
			}
		}

		object IFeature.GetValue(int Index)
		{
			// An index outside 0 to FieldCount-1 (as counted at construction) throws
			// ArgumentOutOfRangeException from the list.
			return listValue[Index];
		}

		void IFeature.SetValue(int Index, object Value)
		{
			IFeatureClass pFeatureClass = (IFeatureClass)_Class;
			// Outside edit mode the write is silently ignored and the dirty flag stays as it was.
			if (pFeatureClass.IsEdit() == false)
			{
				return;
			}
			listValue[Index] = Value;
			_isDataUpdate = true;
		}

		bool IFeature.Save()
		{
			// The shared timing list is created on first use with ten zero slots. Save adds
			// geometry build time to slot 0, row update time to slot 1 and geometry update time to
			// slot 2.
			if (TimeCounter.m_Times == null)
			{
				TimeCounter.m_Times = new List<double>();
				for (int i = 0; i < 10; i++)
				{
					TimeCounter.m_Times.Add(0d);
				}
			}
			TimeCounter counter = new TimeCounter();
			IFeatureClass pFeatureClass = (IFeatureClass)_Class;
			// When the layer is not being edited, Save returns false without touching anything.
			if (pFeatureClass.IsEdit() == false)
			{
				return false;
			}
			IFeatureClass fc = (IFeatureClass)_Class;
			// A null shape skips the type check; a non-null shape must match the layer's geometry
			// type exactly.
			if (_Shape != null)
			{
				if (_Shape.Type != fc.GeometryType)
				{
					return false;
				}
			}

			// Stays 0 when the geometry is unchanged, so only the branches that check
			// _isGeometryUpdate use it.
			int iNewGeometry = 0;
			if (_isGeometryUpdate)
			{
				// The native layer's own type code, not the managed shape's, selects how the
				// geometry is written.
				int iGeometryType = VC.KWG_FEATURELAYER_GET_GEOMETRYTYPE(fc.InPtr);
				if (_Shape == null)
				{
					// A null shape is written as an empty geometry of type 0 with no segments; the
					// one-element array just gives the native call a valid reference.
					int[] pPointCount2 = new int[1];
					iNewGeometry= VC.KWG_GEOMETRY_CREATE(0, 0, ref pPointCount2[0]);
				}
				else
				{
					int[] pPointCount2 = null;
					IGeometryCollection pGeomC = null;
					IPointCollection pPointC = null;
					switch (iGeometryType)
					{
						case 1:
						case 11:
						case 21:
							// A point is written as one segment that holds one point, at index 0.
							pPointCount2 = new int[1] { 1 };
							iNewGeometry = VC.KWG_GEOMETRY_CREATE(iGeometryType, 1, ref pPointCount2[0]);
							VC.KWG_GEOMETRY_SET_POINTX(iNewGeometry, 0, ((IPoint)_Shape).X);
							VC.KWG_GEOMETRY_SET_POINTY(iNewGeometry, 0, ((IPoint)_Shape).Y);
							VC.KWG_GEOMETRY_SET_POINTZ(iNewGeometry, 0, ((IPoint)_Shape).Z);
							VC.KWG_GEOMETRY_MATH_BOUND(iNewGeometry);
							break;

						case 8:
						case 18:
						case 28:
							// Each point of a multipoint is a one-point segment written with the flat
							// index, as setGeometry reads it; entries that are not points (a built
							// MultiPointClass holds itself at index 0) are skipped.
							pGeomC = (IGeometryCollection)_Shape;
							List<IPoint> pMultiPts = new List<IPoint>();
							for (int i = 0; i < pGeomC.GeometryCount; i++)
							{
								if (pGeomC.GetGeometry(i) is IPoint)
								{
									pMultiPts.Add((IPoint)pGeomC.GetGeometry(i));
								}
							}
							// Math.Max keeps the array at least one long, so pPointCount2[0] can
							// be passed by reference even with no points. For example, three
							// points give counts {1, 1, 1}, and no points give {0} and a type-0
							// geometry.
							pPointCount2 = new int[Math.Max(pMultiPts.Count, 1)];
							for (int k = 0; k < pMultiPts.Count; k++)
							{
								pPointCount2[k] = 1;
							}
							iNewGeometry = VC.KWG_GEOMETRY_CREATE(pMultiPts.Count > 0 ? iGeometryType : 0, pMultiPts.Count, ref pPointCount2[0]);
							for (int k = 0; k < pMultiPts.Count; k++)
							{
								VC.KWG_GEOMETRY_SET_POINTX(iNewGeometry, k, pMultiPts[k].X);
								VC.KWG_GEOMETRY_SET_POINTY(iNewGeometry, k, pMultiPts[k].Y);
								VC.KWG_GEOMETRY_SET_POINTZ(iNewGeometry, k, pMultiPts[k].Z);
							}
							VC.KWG_GEOMETRY_MATH_BOUND(iNewGeometry);
							break;

						case 3:
						case 13:
						case 23:
						case 5:
						case 15:
						case 25:
							pGeomC = (IGeometryCollection)_Shape;
							// Holds one point count per part; for example, a polygon with rings of
							// 5 and 4 points gives {5, 4}.
							pPointCount2 = new int[pGeomC.GeometryCount];
							for (int i = 0; i < pGeomC.GeometryCount; i++)
							{
								pPointC = (IPointCollection)pGeomC.GetGeometry(i);
								switch (iGeometryType)
								{
									case 8:
									case 18:
									case 28:
										// Parts below the minimum point count (2 for polyline, 3
										// for polygon; multipoints are written above) turn the whole
										// shape into an empty geometry and stop the loop.
										if (pPointC.PointCount < 1)
										{
											iNewGeometry = VC.KWG_GEOMETRY_CREATE(0, 0, ref pPointCount2[0]);
										}
										break;

									case 3:
									case 13:
									case 23:
										if (pPointC.PointCount < 2)
										{
											iNewGeometry = VC.KWG_GEOMETRY_CREATE(0, 0, ref pPointCount2[0]);
										}
										break;

									case 5:
									case 15:
									case 25:
										if (pPointC.PointCount < 3)
										{
											iNewGeometry = VC.KWG_GEOMETRY_CREATE(0, 0, ref pPointCount2[0]);
										}
										break;
								}
								// A positive handle here means an empty geometry was made for a
								// part that is too short, so the remaining parts are not checked.
								if (iNewGeometry > 0)
								{
									break;
								}
								pPointCount2[i] = pPointC.PointCount;
							}
							// Only when every part passed the check is the full geometry created
							// and each point written by part and point index.
							if (iNewGeometry == 0)
							{
								iNewGeometry = VC.KWG_GEOMETRY_CREATE(iGeometryType, pGeomC.GeometryCount, ref pPointCount2[0]);
								for (int i = 0; i < pGeomC.GeometryCount; i++)
								{
									pPointC = (IPointCollection)pGeomC.GetGeometry(i);
									for (int j = 0; j < pPointC.PointCount; j++)
									{
										VC.KWG_GEOMETRY_SET_SEGMENT_POINTX(iNewGeometry, i, j, pPointC.GetPoint(j).X);
										VC.KWG_GEOMETRY_SET_SEGMENT_POINTY(iNewGeometry, i, j, pPointC.GetPoint(j).Y);
										VC.KWG_GEOMETRY_SET_SEGMENT_POINTZ(iNewGeometry, i, j, pPointC.GetPoint(j).Z);
									}
								}
								VC.KWG_GEOMETRY_MATH_BOUND(iNewGeometry);
							}
							break;
					}
				}
			}

			TimeCounter.m_Times[0] += counter.GetTime();
			// A new feature is added whole, writing every cell and the geometry regardless of the
			// dirty flags.
			if (DataIndex == -1)
			{
				int iNewRow = 0;
				// Shape and KSP layers create rows through the shape-layer call and all other
				// layer kinds through the memory-layer call; 0 means no row was made.
				if (fc.FeatureClassType == FeatureClassType.ShapeLayer || fc.FeatureClassType == FeatureClassType.KSPLayer)
				{
					iNewRow = VC.KWG_SHAPELAYER_CREATEROW(fc.InPtr);
				}
				else
				{
					iNewRow = VC.KWG_MEMLAYER_CREATEROW(fc.InPtr);
				}
				if (iNewRow == 0)
				{
					VC.KWG_GEOMETRY_CLEAR(iNewGeometry);
					VC.KWG_GEOMETRY_DELETE(iNewGeometry);
					return false;
				}
				for (int i = 0; i < listValue.Count; i++)
				{
					VC.KWG_DATAROW_SET_CELL(iNewRow, i, new StringBuilder(listValue[i].ToString()));
				}
				// The returned index becomes DataIndex, so later saves of this object update the
				// stored feature instead of adding it again. The temporary row and geometry are
				// freed whatever the result.
				int iResult = VC.KWG_FEATURELAYER_ADD_FEATURE(fc.InPtr, iNewRow, iNewGeometry);
				//更改关联
				DataIndex = iResult;
				VC.KWG_DATAROW_CLEAR(iNewRow);
				VC.KWG_DATAROW_DELETE(iNewRow);
				VC.KWG_GEOMETRY_CLEAR(iNewGeometry);
				VC.KWG_GEOMETRY_DELETE(iNewGeometry);
				_isDataUpdate = false;
				_isGeometryUpdate = false;
				// A negative index reports failure, after the flags have already been cleared.
				if (iResult < 0)
				{
					return false;
				}
			}
			else
			{
				// An existing feature writes its row and its geometry separately, each only when
				// its own flag is set.
				if (_isDataUpdate)
				{
					counter.Reset();
					int iNewRow = 0;
					if (fc.FeatureClassType == FeatureClassType.ShapeLayer || fc.FeatureClassType == FeatureClassType.KSPLayer)
					{
						iNewRow = VC.KWG_SHAPELAYER_CREATEROW(fc.InPtr);
					}
					else
					{
						iNewRow = VC.KWG_MEMLAYER_CREATEROW(fc.InPtr);
					}
					if (iNewRow == 0)
					{
						// If no row can be made, Save returns false before writing the geometry,
						// and the flags stay as they were.
						return false;
					}
					for (int i = 0; i < listValue.Count; i++)
					{
						// The whole row is rewritten from listValue, not only the changed cells.
						VC.KWG_DATAROW_SET_CELL(iNewRow, i, new StringBuilder(listValue[i].ToString()));
					}
					VC.KWG_FEATURELAYER_UPDATE_DATAROW(fc.InPtr, DataIndex, iNewRow);
					VC.KWG_DATAROW_CLEAR(iNewRow);
					VC.KWG_DATAROW_DELETE(iNewRow);
					_isDataUpdate = false;
					TimeCounter.m_Times[1] += counter.GetTime();
				}
				if (_isGeometryUpdate)
				{
					counter.Reset();
					// iNewGeometry was built earlier under the same flag, so it holds the current
					// shape.
					VC.KWG_FEATURELAYER_UPDATE_GEOMETRY(fc.InPtr, DataIndex, iNewGeometry);
					VC.KWG_GEOMETRY_CLEAR(iNewGeometry);
					VC.KWG_GEOMETRY_DELETE(iNewGeometry);
					_isGeometryUpdate = false;
					TimeCounter.m_Times[2] += counter.GetTime();
				}
			}
			return true;
		}

		#endregion


		bool IFeature2.AddPoint(double x, double y)
		{
			// Only a feature already stored in the layer can take points, so a new one must be
			// saved first.
			if (DataIndex == -1)
			{
				return false;
			}
			IFeatureClass fc = (IFeatureClass)_Class;
			int fcInPtr = fc.InPtr;
			// The point goes straight to the native feature with z set to 0, and the managed
			// _Shape is not updated.
			return VC.KWG_FEATURELAYER_ADD_POINT(fcInPtr, DataIndex, x, y, 0);
		}

		bool IFeature2.AddPoint(double x, double y, double z)
		{
			if (DataIndex == -1)
			{
				return false;
			}
			IFeatureClass fc = (IFeatureClass)_Class;
			int fcInPtr = fc.InPtr;
			return VC.KWG_FEATURELAYER_ADD_POINT(fcInPtr, DataIndex, x, y, z);
		}
	}  // FeatureClass
}
