/*
 * Wraps a native render handle and frees it in the finalizer unless m_Used is set. It also maps
 * the native render type to the managed enum.
 */
namespace NorteZa.Carto.Render
{
	using NorteZa.Base;
    using NorteZa.Style;
	using NorteZa.Geometry;

	/// <summary>
	/// 特征数据图层渲染者类的实现(FeatureLayerRender)
	/// </summary>
	public abstract class FeatureLayerRenderClass : NorteZaPtrClass, IFeatureLayerRender
	{
		//析构函数
		~FeatureLayerRenderClass()
		{
			if (m_Used==false)
			{
				VC.KWG_RENDER_DELETE(m_InPtr);
			}
		}

		#region IFeatureLayerRender 成员

		/// <summary>
		/// 指示渲染类型
		/// </summary>
		FeatureLayerRenderType IFeatureLayerRender.RenderType
		{
			get
			{
				// A zero handle is reported as NullRender without calling the native library.
				if (m_InPtr == 0)
				{
					return FeatureLayerRenderType.NullRender;
				}
				int iret = VC.KWG_RENDER_GET_TYPE(m_InPtr);
				// Native type 0 is reported as the simple renderer; any other value is reported as
				// a group renderer.
				if (iret == 0)
				{
					return FeatureLayerRenderType.SimpleLayerRender;
				}
				else
				{
					return FeatureLayerRenderType.GroupLayerRender;
				}
			}
		}

		#endregion
	}

}
