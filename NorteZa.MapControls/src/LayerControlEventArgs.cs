/*
 * Carries what LayerControlEvent reports: the action, and the layer it concerns, which is null
 * when SelectLayerChanged fires with no selected row. Both values are fixed at construction and
 * exposed read-only.
 */
using System;
using System.Windows.Forms;
using NorteZa.Carto;

namespace NorteZa.MapControls
{
	public delegate void LayerControlEventHandler(object sender, LayerControlEventArgs e);

	/// <summary>
	/// 目录树控件事件
	/// </summary>
	public class LayerControlEventArgs : EventArgs
	{
		private ILayer mLayer;
		private LayerControlAction mLCA;

		public LayerControlEventArgs(ILayer layer, LayerControlAction lca)
		{
			mLayer = layer;
			mLCA = lca;
		}
		/// <summary>
		/// 触发事件
		/// </summary>
		public LayerControlAction Action
		{
			get{return mLCA;}	
		}

		/// <summary>
		/// 选中图层
		/// </summary>
		public ILayer Layer
		{
			get{return mLayer;}
		}
	}
	public enum LayerControlAction
	{
		Unknown=0,
		SelectLayerChanged,
		LayerVisibleChanged
	}
}
