/*
 * Creates or wraps a native in-memory feature class. The list-based constructor turns each managed
 * field description into the parallel forms that KWG_MEMORYLAYER_CREATE expects: a comma-delimited
 * name string, a string of one-letter type codes, and integer arrays of lengths and decimals,
 * followed by the field count. The helper methods map geometry types and field types to those
 * native codes. Fields must not be null.
 */
namespace NorteZa.Carto
{
	/// <summary>
	/// 要素的内存类
	/// </summary>
	public class MemoryFeatureClassClass:
		FeatureClassClass
	{
		/// <summary>
		/// 内存类构造函数。
		/// </summary>
		public MemoryFeatureClassClass(
			int InPtr,	//内存指针
			bool Used
			):base(InPtr, Used)
		{
			// The base constructor already received these same values, and they are assigned again
			// here.
			this.m_InPtr = InPtr;
			this.m_Used = Used;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Name">内存图层名称</param>
        /// <param name="MaxRecs">要素的最大数量</param>
        /// <param name="GeoType">要素的类型</param>
        /// <param name="Fields">字段列表</param>
		public MemoryFeatureClassClass(
			string Name,//名称
			int MaxRecs,
			NorteZa.Geometry.GeometryType GeoType,
			System.Collections.Generic.List<MemoryFeatureClassField> Fields):base(0,false)
		{
			System.Text.StringBuilder sbFields=new System.Text.StringBuilder();
			// The arrays always hold at least one element so that ref fieldLength[0] is valid when
			// Fields is empty; in that case the name string becomes "," and the type string is
			// empty.
			int[] fieldLength= new int[System.Math.Max(1, Fields.Count)];
			int[] fieldFddecimals= new int[System.Math.Max(1, Fields.Count)];
			System.Text.StringBuilder sbfieldsType=new System.Text.StringBuilder();
			for(int i=0; i<Fields.Count;i++)
			{            
				// Each name gets a leading comma, and a trailing comma is added after the loop, so
				// fields A and B give ",A,B,".
				sbFields.Append(","+ Fields[i].FieldName);
				fieldLength[i]=this.GetVCFieldLength(Fields[i]);
				fieldFddecimals[i]=this.GetVCFieldFieldDecimals(Fields[i]);
				// Type codes are joined with no separator; for example Double followed by String
				// gives "DC".
				sbfieldsType.Append(this.GetVCFieldsType(Fields[i]));
			}
			sbFields.Append(",");
			// Name is passed twice as two separate StringBuilders, and ref to element 0 gives the
			// native side the start of each array.
			this.m_InPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_MEMORYLAYER_CREATE(
				new System.Text.StringBuilder(Name),
				new System.Text.StringBuilder(Name),
				this.GetVCGeoType(GeoType),
				MaxRecs,
				sbFields,
				sbfieldsType,
				ref fieldLength[0],
				ref fieldFddecimals[0],
				Fields.Count
				);

			// Used is false, so this wrapper is marked as not handed over to another owner.
			this.m_Used=false;
		}

		/// <summary>
		/// 获取要素类型
		/// </summary>
		protected internal int GetVCGeoType(NorteZa.Geometry.GeometryType geotype)
		{
			switch(geotype)
			{
				case NorteZa.Geometry.GeometryType.Point:
					return (int)SyteLin.NorteZa.WinAPI.VC.Imp.GEOTYPE.GT_POINT;
				case NorteZa.Geometry.GeometryType.Polyline:
					return (int)SyteLin.NorteZa.WinAPI.VC.Imp.GEOTYPE.GT_POLYLINE;
				case NorteZa.Geometry.GeometryType.Polygon:
					return (int)SyteLin.NorteZa.WinAPI.VC.Imp.GEOTYPE.GT_POLYGON;
				case NorteZa.Geometry.GeometryType.Annotation:
					return (int)SyteLin.NorteZa.WinAPI.VC.Imp.GEOTYPE.GT_ANNOTATION;
					// Any geometry type outside point, polyline, polygon and annotation maps to 0.
					default:
					return 0;
			}
		}
		/// <summary>
		/// 获取字段类型 
		/// </summary>
		protected internal string GetVCFieldsType(MemoryFeatureClassField fd)
		{
			string sType ="";
			switch(fd.FieldType)
			{
				case MemoryFeatureClassFieldType.Double:
					sType="D";
					break;
				case MemoryFeatureClassFieldType.Float:
					sType="F";
					break;
				case MemoryFeatureClassFieldType.Int:
					sType="N";
					break;
				case MemoryFeatureClassFieldType.String:
					sType="C";
					break;
			}
			return sType;
		}
		/// <summary>
		/// 字段名称
		/// </summary>
		protected internal string GetVCFieldName(MemoryFeatureClassField fd)
		{
			return fd.FieldName ;
		}
		/// <summary>
		/// 字段的长度
		/// </summary>
		protected internal int GetVCFieldLength(MemoryFeatureClassField fd)
		{
			int sLength ;
			if(fd.FieldType == MemoryFeatureClassFieldType.Int)
			{
				// Int fields always report a length of 4, whatever FieldLength says.
				sLength = 4;

			}
			else
			{
				sLength = fd.FieldLength;
			}
			return sLength ;
		}
		/// <summary>
		/// 字段的长度（小数）
		/// </summary>
		protected internal int GetVCFieldFieldDecimals(MemoryFeatureClassField fd)
		{
			// Stays -1 for any type outside the four cases; Int and String get 0, while Double and
			// Float use FieldDecimals.
			int sLength = -1;
			switch(fd.FieldType)
			{
				case MemoryFeatureClassFieldType.Double:
					sLength = fd.FieldDecimals;
					break;
				case MemoryFeatureClassFieldType.Float:sLength = fd.FieldDecimals;
					break;
				case MemoryFeatureClassFieldType.Int:
					sLength = 0;
					break;
				case MemoryFeatureClassFieldType.String:
					sLength = 0;
					break;
					
			}
			return sLength;
		}
	}
}
