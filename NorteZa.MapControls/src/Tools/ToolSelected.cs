/*
 * A tool that picks features under a mouse click. On mouse down, it searches every map layer with
 * a filter buffered by 20 around the click. The hits go into list, and a matching entry for each
 * hit goes into a combo box on a floating panel added to the host form. The select button redraws
 * a clean copy of the map image taken at tool creation, outlines the chosen feature and sets
 * Map.SelectedFeature. Cancel clears the selection and hides the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.Style;
using NorteZa.MapControls;
using NorteZa.MapControls.ResourceFile;

namespace NorteZa.MapControls.Tools
{
    /// <summary>
    ///选中落在鼠标点击处的矢量图层要素
    /// </summary>
	public class ToolSelected:ToolClass
	{
		protected IFeatureLayer _layer;	
		protected int StaX = 0 ; 
        protected int StaY = 0 ; 
		protected bool isMouseDown = false; 

		protected Panel _pl;
		protected Button _bt3,_btExit;
		protected Form _frm;
		protected ComboBox _cmb;
	    internal List<IFeature> list;
		/// <summary>
		/// Each highlight is drawn on a fresh clone of this copy, so only one feature is outlined
		/// at a time.
		/// </summary>
		private Image imgOld;

        /// <param name="frm">地图控件所在的Form</param>
		public ToolSelected(Form frm,IFeatureLayer layer)
		{
			_frm = frm;
            _layer = layer;
            list = new List<IFeature>();
			CreateControls();
		}

		protected override void OnToolCreate(MapControl Map)
		{
			base.OnToolCreate(Map);
			imgOld = (Image)this.Map.MapImage.Clone();//保存一个拷贝现在地图的图像 便于 首先清除 选定
	    }

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// The filter point holds raw pixel coordinates from the mouse event, not map
			// coordinates.
			IPoint pt = new PointClass();
			pt.X = e.X;
			pt.Y = e.Y;


			IEnvelope Env = Map.Map.Envelope;
			ISpatialFilter filter = new SpatialFilterClass();
			filter.Geometry = pt;
			filter.Buffer = 20;
		    IFeature pFeature = null;

		    IFeatureCursor fCur = null;
		    IFeatureClass fCls = null;
		    IFeatureLayer fLayer = null;
            // list and the combo are rebuilt in the same loop, so combo index i always matches
            // list[i], which Btn3Click relies on.
            list = new List<IFeature>();
            this._cmb.Items.Clear();
            for (int layerIndex = 0; layerIndex < Map.Map.LayerCount; layerIndex++)
            {
                // Every layer in the map is searched, not only the layer given to the constructor.
                fLayer = (IFeatureLayer)Map.Map.GetLayer(layerIndex);
                fCls = (IFeatureClass)Map.Map.GetLayer(layerIndex).Class;
                fCur = fCls.Search(filter);
                fCur.Flush();
                pFeature = fCur.Next();
                while (pFeature != null)
                {
                    list.Add(pFeature);
                    // Each entry shows the layer caption and the feature's first field value.
                    this._cmb.Items.Add("图层：" + fLayer.Caption + " 名称：" + pFeature.GetValue(0).ToString());
                    pFeature = fCur.Next();
                }
            }

            


			// If the panel plus a 5-pixel gap below the click would pass the map's bottom, its top
			// goes to Y-5; otherwise to Y+height+5. For example, with map height 300 and a click
			// at 280, 280+27+5=312>300, so the top is 275.
			if (e.Y+this._pl.Height+5 >Map.Height)
			{
				_pl.Location = new Point(_pl.Location.X,e.Y - 5 );
			}
			else
			{
				_pl.Location = new Point(_pl.Location.X,e.Y + _pl.Height + 5);
			}
			// The first hit is preselected; with no hits the index stays -1 and Btn3Click returns
			// early.
			if (_cmb.Items.Count > 0)
			{
				_cmb.SelectedIndex = 0;
			}

			_pl.Visible = true;

		}

		/// <summary>
		/// The geometry must be an IPointCollection; its vertices are copied for conversion to
		/// screen points.
		/// </summary>
		private IPoint[] getPts(IGeometry geo)
		{
			IPointCollection c = (IPointCollection)geo;
			IPoint[] pTs = new PointClass[c.PointCount];
			for (int i = 0; i < c.PointCount; i++)
			{
				pTs[i] = new PointClass();
				pTs[i] = c.GetPoint(i);
			}
			return pTs;
		}

		protected virtual void Btn3Click(object sender, EventArgs e)
		{
				
			if (_cmb.SelectedIndex == -1) return; 
			IFeature f = list[_cmb.SelectedIndex];
            Map.SelectedFeature = f;
			IGeometry geo = f.Shape;
			
			// Restoring the saved image erases any earlier highlight before drawing the new one.
			Map.MapImage = (Image)imgOld.Clone();
			Graphics g = Graphics.FromImage(Map.MapImage);
			switch (geo.Type)
			{
				case GeometryType.Point:
					IPoint pt =  (IPoint)geo;
					Point p = Map.MapToScreen(pt.X,pt.Y);
					// A point is marked by a 7x7 square whose corner is 4 pixels up and left of
					// its screen position.
					g.DrawRectangle(new Pen(Color.FromArgb(128,255,255)),new Rectangle(p.X-4,p.Y-4,7,7));
					break;
				case GeometryType.Polygon:
					g.DrawPolygon(new Pen(Color.FromArgb(128,255,255)), Map.Map.MapToScreen(getPts(geo)));
					break;
				case GeometryType.Polyline:
					g.DrawLines(new Pen(Color.FromArgb(128,255,255)),Map.Map.MapToScreen(getPts(geo)));
					break;
			}

			this._pl.Visible = false;
			this.Map.picMap.Refresh();
		}

		protected virtual void BtnExitClick(object sender, EventArgs e)
		{
            Map.SelectedFeature = null;
			this._pl.Visible = false;
			this._cmb.Items.Clear();
		}

		private void CmbSelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void CreateControls()
		{

			_pl = new Panel();
			_bt3 = new Button();
			_btExit = new Button();
			_cmb = new ComboBox();

			#region 创建panel
			_pl.Width = 240;
			_pl.Height = 27;
			_pl.BackColor = System.Drawing.Color.FromArgb(192,192,192);
			_pl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panCtrl_MouseDown);
			_pl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panCtrl_MouseMove);
			_pl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panCtrl_MouseUp);
			_pl.Visible = false;
			_frm.Controls.Add(_pl);
			// Index 0 brings the panel to the front so it draws over the map.
			_frm.Controls.SetChildIndex(_pl,0);
			#endregion
			
			#region 创建下拉列表项控件
			this._cmb.Location = new Point(3, 3);
			this._cmb.Width = 131;
			this._cmb.Height = 22;
			this._cmb.SelectedIndexChanged += new EventHandler(this.CmbSelectedIndexChanged);

			this._pl.Controls.Add(this._cmb);
			#endregion

			#region 创建确定按钮
			_bt3.Text = "选中";
			_bt3.Location = new Point(137,3);
			_bt3.Width = 47;
			_bt3.Height = 20;
			_bt3.Click +=new EventHandler(Btn3Click);
			_pl.Controls.Add(_bt3);
			#endregion

			#region 创建取消按钮
			this._btExit.Text = "取消";
			this._btExit.Location = new Point(190,3);
			this._btExit.Width = 47;
			this._btExit.Height = 20;
			this._btExit.Click +=new EventHandler(BtnExitClick);
			_pl.Controls.Add(_btExit);
			#endregion
		}

		//拖动Panel
		private void panCtrl_MouseMove(object sender, MouseEventArgs e)
		{

			// Dragging is vertical only: X is reset to 0, and Y shifts by the offset from the grab
			// point StaY.
			if(isMouseDown)         			 //判断mouse键是否是按下状态， 若是移动Panel
			{
				this._pl.Location = new Point(0,_pl.Location.Y + e.Y - StaY);  //移动Panel
			}
			
		}

		private void panCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			StaX = e.X;
			StaY = e.Y;
			isMouseDown = true;
		}

		private void panCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			isMouseDown = false;

		}

		/// <summary>
		/// Teardown releases the saved image, clears the selection, removes the panel from the
		/// form, and then reuses the cancel handler to hide it and empty the combo.
		/// </summary>
		protected override void OnToolUpdated(object sender, EventArgs e)
		{
			this.imgOld.Dispose();
            Map.SelectedFeature = null;
			this._frm.Controls.Remove(this._bt3);
			this._frm.Controls.Remove(this._btExit);
			this._frm.Controls.Remove(this._cmb);
			this._frm.Controls.Remove(this._pl);
			BtnExitClick(null,null);
		}
	}



}
