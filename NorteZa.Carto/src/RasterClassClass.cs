/*
 * Raster layer wrapper that only stores a native layer handle and its m_Used flag; all behaviour
 * comes from ClassClass.
 */
namespace NorteZa.Carto
{
	using NorteZa.Base;
	using NorteZa.Geometry;
	using NorteZa.CoordinateSystem;
	using NorteZa.Carto.Render;
	using NorteZa.Style;

	/// <summary>
	/// 栅格图层的实现（RasterClassClass）
	/// </summary>
	public class RasterClassClass : ClassClass
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="InPtr">图层指针</param>
		public RasterClassClass(int InPtr, bool Used)
		{
			m_InPtr = InPtr;
			// Used decides whether the ClassClass finalizer frees the handle; true leaves it
			// alive.
			m_Used = Used;
		}
	}
}
