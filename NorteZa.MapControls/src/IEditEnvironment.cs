using NorteZa.Carto;
using NorteZa.Geometry;
using System.Drawing;
namespace NorteZa.MapControls
{
	/// <summary>
	/// 编辑辅助界面接口
	/// </summary>
	public interface IEditEnvironment
	{
		/// <summary>
		/// 获得或者设置
		/// 当前正修改的要素
		/// </summary>
		IFeature isEditFeature{get;set;}

		/// <summary>
		/// 获得或者设置
		/// 当前图层
		/// </summary>
		IFeatureLayer Layer{get;set;}

		/// <summary>
		/// 是否显示
		/// 
		/// 显示编辑信息栏
		/// <para>void Show()</para>
		/// 
		/// 隐藏编辑信息栏
		/// <para>void Hide()</para>
		/// 
		/// </summary>
		void Show();
		/// <summary>
		/// Show and Hide toggle the editing info panel.
		/// </summary>
		void Hide();

		/// <summary>
		/// 获得或设置 GPS点
		/// </summary>
		IPoint GPSPoint{get;set;}

		/// <summary>
		/// 获得或者设置控件位置
		/// </summary>
		Point Location	{get;set;}
	}
}
