using System;
using System.Text;

namespace NorteZa.Carto
{
	using NorteZa.Base;
	using NorteZa.Geometry;

	/// <summary>
	/// 字段集类及接口的实现（FieldsClass）
	/// </summary>
	public class FieldsClass : IFields
	{
		/// <summary>
		/// 字段集归属的图层类
		/// </summary>
		protected internal ClassClass _Class;

		/// <summary>
		/// 构造函数
		/// </summary>
		public FieldsClass()
		{
			_Class = null;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		protected internal FieldsClass(IFeatureClass Class)
		{
			_Class = (ClassClass)Class;
		}


		#region IFields 成员

		/// <summary>
		/// 返回指定索引的字段
		/// </summary>
		/// <param name="Index">> 字段的索引</param>
		/// <returns>> 字段对象接口地址</returns>
		IField IFields.GetField(int Index)
		{
			StringBuilder name = new StringBuilder(255);
			// The field name buffer holds at most 255 characters.
			VC.KWG_FEATURELAYER_GET_FIELD_NAME(_Class.InPtr, Index, name);
			int iFieldType = VC.KWG_FEATURELAYER_GET_FIELD_TYPE(_Class.InPtr, Index);
			IField pField = new FieldClass((FieldType)iFieldType, name.ToString());
			return pField;
		}

		/// <summary>
		/// 返回字段集字段数
		/// </summary>
		/// <value>字段集字段数</value>
		int IFields.FieldCount
		{
			get { return VC.KWG_FEATURELAYER_GET_FIELD_COUNT(_Class.InPtr); }
		}

		/// <summary>
		/// 检索名称为Name的字段（不区分大小写），返回字段所在的索引，不存在返回-1．
		/// </summary>
		/// <param name="Name">字段名称</param>
		/// <returns>返回字段所在的索引，不存在返回-1</returns>
		int IFields.FindField(string Name)
		{
			// FieldCount and GetField both call into the engine on every pass, so the lookup costs
			// one native round trip per field.
			for (int i = 0; i < ((IFields)this).FieldCount; i++)
			{
				IField pField = ((IFields)this).GetField(i);
				// Comparison is case-insensitive by upper-casing both sides; a null Name throws
				// here.
				if (pField.Name.ToUpper() == Name.ToUpper())
				{
					return i;
				}
			}
			return -1;
		}

		#endregion
	}
}
