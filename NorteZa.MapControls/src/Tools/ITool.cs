/*
 * Contracts for map tools and commands. OnCreate hands each one the MapControl it acts on. A tool
 * then takes mouse, double-click and tool-update events, while a command runs its action on each
 * OnClick and exposes the Control it runs in.
 */
using System;
using System.Windows.Forms;
using NorteZa.Geometry;

namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// 地图操作工具接口类
	/// </summary>
	public interface ITool
	{
		void OnCreate(MapControl Map);
		void OnDoubleClick(object sender, System.EventArgs e);
		void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e);
		void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e);
		void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e);
		void OnToolUpdated(object sender, System.EventArgs e);
	}
	/// <summary>
	/// 地图操作工具接口类
	/// </summary>
	public interface ICommand
	{
		void OnCreate(MapControl Map);
		#region Common
		System.Windows.Forms.Control RunCommandControl{get;set;}
		#endregion
		void OnClick();
	}
}
