/*
 * Shows the layers of the map held by an assigned MapControl as a list with check boxes, one row
 * per layer in layer order, so row i always stands for layer i. Assigning Map hooks the control's
 * MapChanged and the inner map's LayerChanged, and each of these rebuilds the rows through
 * SetLayer(). Ticking a box sets that layer's Visible and raises LayerControlEvent with
 * LayerVisibleChanged. Changing the selection raises SelectLayerChanged with the selected layer,
 * or with null when no row is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.Style;

namespace NorteZa.MapControls
{
	public class LayerControl : UserControl
	{
		/// <summary>
		/// Index 0 is the map icon shown in the header picture box, and index 1 is the icon used by
		/// every layer row; imgOld holds the two images that SetChNode copies back in.
		/// </summary>
		private ImageList img;
		private ImageList imgOld;
		private IContainer components;
		private ListView listLayer;
		private Panel panelSpaceL;
		private Label labelMapName;
		private PictureBox pictureBox1;
		private Panel panelFill;
		private Panel panelTop;
		private Panel panelSpaceR;
		private Panel panelSpaceB;
		private ColumnHeader columnHeader1;
		private Panel panel1;
		private Panel panelSpaceT;
		private MapControl _Map;
		private bool NodeRef;

		public LayerControl()
		{
			InitializeComponent();
			_Map = null;
			NodeRef = true;
			oldNode = null;

			// Row height follows the list font: image lists, the map icon and the top panel are
			// all sized to the measured text height, so icons stay square and match each row.
			// Measured on a scratch bitmap: reading img.Images before the ImageSize change below
			// creates the list's handle, and the resize then drops all its images.
			Graphics tmp =Graphics.FromImage(new Bitmap(1, 1));
			SizeF sztmp = tmp.MeasureString("test",listLayer.Font);
			img.ImageSize = new System.Drawing.Size(Convert.ToInt32(sztmp.Height),Convert.ToInt32(sztmp.Height));
			imgOld.ImageSize = new Size(Convert.ToInt32(sztmp.Height),Convert.ToInt32(sztmp.Height));
			tmp.Dispose();

			this.pictureBox1.Size = new Size(Convert.ToInt32(sztmp.Height),Convert.ToInt32(sztmp.Height));
			panelTop.Height = Convert.ToInt32(sztmp.Height);
			// The header takes img's first image, while rows use index 1, so img must keep at
			// least two images.
			pictureBox1.Image = img.Images[0];
			labelMapName.Text = "";
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		/// <summary>
		/// Raised by the inner map's LayerChanged. Deselecting each row first raises
		/// SelectedIndexChanged, which sends SelectLayerChanged with a null layer before the rows
		/// are rebuilt.
		/// </summary>
		private void OnLayerChanged(object sender, EventArgs e)
		{
			for(int i=0;i<this.listLayer.Items.Count;i++)
				this.listLayer.Items[i].Selected = false;

			SetLayer();
		}

		/// <summary>
		/// The MapControl may now hold a different Map object, so LayerChanged is moved to it
		/// before the rows are rebuilt from it.
		/// </summary>
		private void OnMapChanged(object sender, EventArgs e)
		{
			HookLayerChanged();

			for(int i=0;i<this.listLayer.Items.Count;i++)
				this.listLayer.Items[i].Selected = false;

			SetLayer();
		}

		/// <summary>
		/// Re-assigning Map rebuilds the list from the current map, so Refresh also picks up layer
		/// changes; the selected row stays selected (Mono refreshes the controls of a form each
		/// time a modal dialog disables and enables it).
		/// </summary>
		public override void Refresh()
		{
			// Scanning downward leaves index at the lowest selected row, or -1 when none is
			// selected; for example, with rows 1 and 3 selected it ends as 1.
			int index = -1;
			for (int i = listLayer.Items.Count - 1; i >= 0; i--)
				if (listLayer.Items[i].Selected)
					index = i;
			base.Refresh();
			// Assigning the same control removes its MapChanged handler before adding it again, so
			// the handler is not doubled, and the rows are rebuilt.
			this.Map = this._Map;
			SetLayer(index);
		}

		public MapControl Map
		{
			get
			{
				return _Map;
			}
			// Each assignment removes the handlers from the previous map control and its map
			// before adding them to the new ones.
			set
			{
				if(_Map != null)
					_Map.MapChanged -=new EventHandler(OnMapChanged);
				this._Map = value;
				this.SetLayer();
				HookLayerChanged();
				if(_Map != null)
					_Map.MapChanged +=new EventHandler(OnMapChanged);
			}
		}

		/// <summary>
		/// Remembers the Map object whose LayerChanged is hooked, so the handler can still be
		/// removed after _Map.Map has changed to another object.
		/// </summary>
		private Map _LayerMap;

		private void HookLayerChanged()
		{
			if(_LayerMap != null)
				_LayerMap.LayerChanged -=new EventHandler(OnLayerChanged);
			_LayerMap = _Map != null ? _Map.Map : null;
			if(_LayerMap != null)
				_LayerMap.LayerChanged +=new EventHandler(OnLayerChanged);
		}

		private void OnStyleChanged(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// 设置哪一个图层为选中
		/// </summary>
		/// <param name="index"></param>
		public void SetLayer(int index)
		{
			for(int i=0;i<this.listLayer.Items.Count;i++)
				this.listLayer.Items[i].Selected = i==index;
		}
		/// <summary>
		/// ItemCheck is detached while rows are filled, so setting their check states from Visible
		/// cannot write back to the layers or raise LayerVisibleChanged. With no map or inner map
		/// the list stays empty and the label keeps its text.
		/// </summary>
		private void SetLayer()
		{
			this.listLayer.ItemCheck-=new ItemCheckEventHandler(listLayer_ItemCheck);
			Map pcMap = this.Map != null ? this.Map.Map : null;
			listLayer.Items.Clear();
			if(pcMap != null)
			{
				ILayer pcLayer;
				this.labelMapName.Text = pcMap.MapName;
			
				for(int tti = 0; tti < pcMap.LayerCount ; tti++)
				{
					pcLayer = pcMap.GetLayer(tti);
					ListViewItem itmx = new ListViewItem(pcLayer.Caption);
					itmx.ImageIndex = 1;
					itmx.Checked = pcLayer.Visible;
					listLayer.Items.Add(itmx);
				}
			}
			this.listLayer.ItemCheck+=new ItemCheckEventHandler(listLayer_ItemCheck);
		}
		/// <summary>
		/// Ignores both arguments and resets img to the two images held in imgOld.
		/// </summary>
		private void  SetChNode(TreeNode Node, ILayer lyr)
		{ 
			img.Images.Clear();
			img.Images.Add(imgOld.Images[0]);
			img.Images.Add(imgOld.Images[1]);
		}

		private void listLayer_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// e.Index is the row index, which is the layer index because SetLayer adds rows in
			// layer order. Visible is set before the event is raised, so handlers see the new
			// visibility.
			ILayer lyr = this._Map.Map.GetLayer(e.Index);
			if(e.NewValue == CheckState.Checked)
			{
				lyr.Visible = true;

			}
			else
			{
				lyr.Visible = false;
			}
			if (mLayerControlHandler != null)
			{
				LayerControlEventArgs lca = new LayerControlEventArgs(lyr,LayerControlAction.LayerVisibleChanged);
				mLayerControlHandler(sender,lca);
			}
		}
		#region Event
		/// <summary>
		/// The add and remove accessors are synchronized on this control, so concurrent
		/// subscriptions cannot lose a handler.
		/// </summary>
		private LayerControlEventHandler mLayerControlHandler = null;
		public event LayerControlEventHandler LayerControlEvent 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mLayerControlHandler += value;
			}
			//註销自定义事件时触发执行 
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mLayerControlHandler -= value;
			}
		}

		#endregion
		#region Old Code
		/// <summary>
		/// 【打开图层风格界面】
		/// </summary>
		/// <param name="node">图层节点</param>
		private void OpenStyle(TreeNode node)
		{
			Map map = this.Map.Map;
			switch(node.Tag.ToString())
			{
				case "Color":
				{
					IFeatureLayer lyr = (IFeatureLayer)map.GetLayer(node.Parent.Index);
				}
					break;
			}
		}

		/// <summary>
		/// Node.ImageIndex must be a valid index into img, which here is 0 or 1.
		/// </summary>
		protected internal Image GetNodeImage(TreeNode Node)
		{
			return img.Images[Node.ImageIndex];
		}

		/// <summary>
		/// Returns the layer of the first selected row, or null when no row is selected; Map and
		/// its inner map must be set.
		/// </summary>
		public ILayer GetLayer()
		{
			Map map = this.Map.Map;
			ILayer lyr = null;
			for(int i=0;i<this.listLayer.Items.Count;i++)
			{
				if(this.listLayer.Items[i].Selected)
				{
					lyr = map.GetLayer(i);
					break;
				}
			}
			return lyr;
		}

		#endregion
		private System.Windows.Forms.TreeNode oldNode;
		/// <summary>
		/// Collapses the previously expanded node, so at most one layer node tracked here is open
		/// at a time.
		/// </summary>
		private void treeLayer_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if(e.Node != null )
			{
				if(e.Node.Tag.ToString()=="Layer")
				{
					if(oldNode != null)
						oldNode.Collapse();
					e.Node.Nodes.Clear();
					ILayer lyr = this.Map.Map.GetLayer(e.Node.Index);
					SetChNode(e.Node,lyr);
					oldNode = e.Node;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerControl));
			this.img = new System.Windows.Forms.ImageList();
			this.imgOld = new System.Windows.Forms.ImageList();
			this.listLayer = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.panelSpaceL = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelMapName = new System.Windows.Forms.Label();
			this.panelFill = new System.Windows.Forms.Panel();
			this.panelSpaceT = new System.Windows.Forms.Panel();
			this.panelSpaceB = new System.Windows.Forms.Panel();
			this.panelSpaceR = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelFill.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// img
			// 
			this.img.Images.Clear();
			this.img.Images.AddRange(new System.Drawing.Image[] {
																	((System.Drawing.Image)(resources.GetObject("resource"))),
																	((System.Drawing.Image)(resources.GetObject("resource1")))});
			// 
			// imgOld
			// 
			this.imgOld.Images.Clear();
			this.imgOld.Images.AddRange(new System.Drawing.Image[] {
																	   ((System.Drawing.Image)(resources.GetObject("resource2"))),
																	   ((System.Drawing.Image)(resources.GetObject("resource3")))});
			// 
			// listLayer
			// 
			this.listLayer.CheckBoxes = true;
			this.listLayer.Columns.Add(this.columnHeader1);
			this.listLayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listLayer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listLayer.LargeImageList = this.img;
			this.listLayer.Location = new System.Drawing.Point(5, 5);
			this.listLayer.Name = "listLayer";
			this.listLayer.Size = new System.Drawing.Size(140, 205);
			this.listLayer.SmallImageList = this.img;
			this.listLayer.TabIndex = 1;
			this.listLayer.View = System.Windows.Forms.View.Details;
			this.listLayer.SelectedIndexChanged += new System.EventHandler(this.listLayer_SelectedIndexChanged);
			this.listLayer.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listLayer_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "ColumnHeader";
			this.columnHeader1.Width = 200;
			// 
			// panelSpaceL
			// 
			this.panelSpaceL.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelSpaceL.Location = new System.Drawing.Point(0, 0);
			this.panelSpaceL.Name = "panelSpaceL";
			this.panelSpaceL.Size = new System.Drawing.Size(5, 220);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(31, 31);
			// 
			// labelMapName
			// 
			this.labelMapName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelMapName.Location = new System.Drawing.Point(36, 0);
			this.labelMapName.Name = "labelMapName";
			this.labelMapName.Size = new System.Drawing.Size(114, 31);
			this.labelMapName.Text = "label1";
			// 
			// panelFill
			// 
			this.panelFill.Controls.Add(this.listLayer);
			this.panelFill.Controls.Add(this.panelSpaceT);
			this.panelFill.Controls.Add(this.panelSpaceB);
			this.panelFill.Controls.Add(this.panelSpaceR);
			this.panelFill.Controls.Add(this.panelSpaceL);
			this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFill.Location = new System.Drawing.Point(0, 31);
			this.panelFill.Name = "panelFill";
			this.panelFill.Size = new System.Drawing.Size(150, 220);
			// 
			// panelSpaceT
			// 
			this.panelSpaceT.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSpaceT.Location = new System.Drawing.Point(5, 0);
			this.panelSpaceT.Name = "panelSpaceT";
			this.panelSpaceT.Size = new System.Drawing.Size(140, 5);
			// 
			// panelSpaceB
			// 
			this.panelSpaceB.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelSpaceB.Location = new System.Drawing.Point(5, 210);
			this.panelSpaceB.Name = "panelSpaceB";
			this.panelSpaceB.Size = new System.Drawing.Size(140, 10);
			// 
			// panelSpaceR
			// 
			this.panelSpaceR.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelSpaceR.Location = new System.Drawing.Point(145, 0);
			this.panelSpaceR.Name = "panelSpaceR";
			this.panelSpaceR.Size = new System.Drawing.Size(5, 220);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.labelMapName);
			this.panelTop.Controls.Add(this.panel1);
			this.panelTop.Controls.Add(this.pictureBox1);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(150, 31);
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(31, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(5, 31);
			// 
			// LayerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelFill);
			this.Controls.Add(this.panelTop);
			this.Name = "LayerControl";
			this.Size = new System.Drawing.Size(150, 251);
			this.panelFill.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Does nothing without a map. Otherwise it reports the layer of the first selected row, or
		/// a null layer when the selection is empty, so listeners can drop their current layer.
		/// </summary>
		private void listLayer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this._Map == null) return;
			if(this._Map.Map == null) return;
			if(listLayer.SelectedIndices.Count>0)
			{
				Map map = this.Map.Map;
				int index = listLayer.SelectedIndices [0];
				ILayer lyr = map.GetLayer(index);
				if (mLayerControlHandler != null)
				{
					LayerControlEventArgs lca = new LayerControlEventArgs(lyr,LayerControlAction.SelectLayerChanged);
					mLayerControlHandler(sender,lca);
				}
			}
			else
			{
				if (mLayerControlHandler != null)
				{
					LayerControlEventArgs lca = new LayerControlEventArgs(null,LayerControlAction.SelectLayerChanged);
					mLayerControlHandler(sender,lca);
				}
			}
		}

	}
}
