/*
 * Wraps a native layer handle held in m_InPtr. The finalizer frees the handle unless m_Used is
 * set. Each IClass property asks the native library again on every read instead of caching a
 * value.
 */
using System;
using System.Text;

namespace NorteZa.Carto
{
	using NorteZa.Base;
	using NorteZa.Geometry;
	using NorteZa.CoordinateSystem;
	using NorteZa.Carto.Render;
	using NorteZa.Style;

	/// <summary>
	/// 图层句柄的基类
	/// </summary>
	public abstract class ClassClass : NorteZaPtrClass, IClass
	{
		//析构函数
		~ClassClass()
		{
			// When m_Used is true the handle is left alive, so only objects created with m_Used
			// false free the native layer.
			if (m_Used == false)
			{
				VC.KWG_LAYER_DELETE(m_InPtr);
			}
		}

		#region IClass 成员

		/// <summary>
		/// 类型
		/// </summary>
		ClassType IClass.Type
		{
			get
			{
                return (ClassType)VC.KWG_LAYER_GET_TYPE(m_InPtr);
			}
		}

		/// <summary>
		/// 名称
		/// </summary>
		string IClass.Name
		{
			get
			{
				// The native call writes the name into a 255-character buffer; Caption uses the
				// same buffer size.
				StringBuilder strName = new StringBuilder(255);
				VC.KWG_LAYER_GET_NAME(m_InPtr, strName);
				return strName.ToString();
			}
		}

		/// <summary>
		/// 标题
		/// </summary>
		string IClass.Caption
		{
			get
			{
				StringBuilder strName = new StringBuilder(255);
				VC.KWG_LAYER_GET_CAPTION(m_InPtr, strName);
				return strName.ToString();
			}
		}

        /// <summary>
        /// 数据源信息
        /// </summary>
        string IClass.DataSource
        {
            get
            {
                // No native call is made here, so DataSource is the empty string for every layer.
                return "";
            }
        }

		#endregion
	}
}
