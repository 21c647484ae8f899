using System.Windows.Forms;

namespace NorteZa.MapControls
{
	/// <summary>
	/// 地图工具条按钮位置枚举
	/// 
	/// 左上角 <para>TopLeftButton</para>
	/// 
	/// 右上角 <para>TopRightButton</para>
	/// 
	/// 左下角 <para>BottomLeftButton</para>
	/// 
	/// 右下角 <para>BottomRightButton</para>
	/// 
	/// </summary>
	/// 
	public enum ButtonLocation
	{
		/// <summary>
		/// 左上角
		/// </summary>
		TopLeftButton,
		/// <summary>
		/// 右上角
		/// </summary>
		TopRightButton,
		/// <summary>
		/// 左下角
		/// </summary>
		BottomLeftButton,
		/// <summary>
		/// 右下角
		/// </summary>
		BottomRightButton
	}
}
