/*
 * Provides a map tool that responds to a mouse press by gathering the features near the clicked
 * point. It searches only layers whose names contain "_point", "_polyline" or "_polygon", lists
 * the hits in a combo box on a floating panel, and lets the user pick one. The constructor builds
 * the panel, combo box and two buttons onto the host form. OnMouseDown fills the shared list and
 * the combo box together, and the select button reads the list at the combo box's index. Choosing
 * a feature stores it in AppInfo.SelectedFeature and, unless the mode is "camera", draws it
 * highlighted over a refreshed map; cancelling clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.MapControls.Tools;

namespace geoSync3
{
	public class ToolSelected : ToolClass
	{
		/// <summary>
		/// Only used to refuse a search when no layer is set; the search itself walks every layer
		/// of the map.
		/// </summary>
		protected IFeatureLayer _layer;
		/// <summary>
		/// StaY holds the Y position inside the panel where a drag began; StaX is recorded, but
		/// dragging uses only Y.
		/// </summary>
		protected int StaX, StaY;
		protected Boolean isMouseDown = false;
		protected Panel _pl;
		protected Button _bt3;
		protected Button _btExit;
		protected Form _frm;
		protected ComboBox _cmb;
		/// <summary>
		/// Filled in step with the combo box items, so combo item i describes list[i]; Btn3Click
		/// depends on that pairing.
		/// </summary>
		internal System.Collections.Generic.List<IFeature> list;
		private System.Threading.Thread _basicthread;
		/// <summary>
		/// The value "camera" makes the select button close the panel without drawing a highlight.
		/// </summary>
		private string _mode = "";
		
		/// <summary>
		/// The form must already exist, because CreateControls adds the panel to it during
		/// construction.
		/// </summary>
		public ToolSelected(Form frm, IFeatureLayer layer, System.Threading.Thread basicthread, string mode)
		{
			this._mode = mode;
			this._frm = frm;
			this._basicthread = basicthread;
			this._layer = layer;
			list = new System.Collections.Generic.List<IFeature>();

			// create controls
			this.CreateControls();
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if(_layer == null) {
				MessageBox.Show(" 편집할 도형의 레이어를 선택 하세요");
			} else {
				// The point carries the raw mouse pixel coordinates of the press.
				NorteZa.Geometry.IPoint pt = new NorteZa.Geometry.PointClass();
				pt.X = e.X;
				pt.Y = e.Y;

				NorteZa.Geometry.IEnvelope env = Map.Map.Envelope;
				
				ISpatialFilter sf = new SpatialFilterClass();
				sf.Geometry = pt;
			    // Widens the hit test around the point, so features near the click are returned
			    // and not only those exactly under it.
			    sf.Buffer = 20;
				
				IFeature feature = null;
				IFeatureCursor cursor = null;
				IFeatureClass featureClass = null;
				
				// The list and the combo items are both reset here, so their indexes stay aligned
				// for this click.
				list = new System.Collections.Generic.List<IFeature>();
				this._cmb.Items.Clear();
				for(int i = 0; i<Map.Map.LayerCount; i++) {
					if(Map.Map.GetLayer(i).Type == LayerType.FeatureLayer) {
						IFeatureLayer layer = (IFeatureLayer)Map.Map.GetLayer(i);
						string lyName = layer.Name;
						
						// Feature layers whose names contain none of these parts are skipped.
						if(lyName.IndexOf("_point") == -1 && lyName.IndexOf("_polyline") == -1 && lyName.IndexOf("_polygon") == -1) {
							continue;
						}
						
						featureClass = (IFeatureClass)(Map.Map.GetLayer(i).Class);
						cursor = featureClass.Search(sf);
						cursor.Flush();
						feature = cursor.Next();

						while(feature != null) {
							list.Add(feature);
							// layer 명과 도형id값 add - >getSelected시 원하는 도형 선택 가능
							this._cmb.Items.Add(layer.Caption + ", " + feature.GetValue(1).ToString());
							
							feature = cursor.Next();
						} // while
					} // if
				} // for
				// Keeps the panel inside the map. With a 100-pixel panel on a 600-pixel map, a
				// click at Y 550 gives 550+105 > 600, so the panel goes to Y 545. A click at Y 200
				// puts it at Y 305.
				if( e.Y + this._pl.Height + 5 > this.Map.Height ) {
					this._pl.Location = new Point( this._pl.Location.X, e.Y - 5 );
				} else {
					this._pl.Location = new Point( this._pl.Location.X, e.Y + this._pl.Height + 5);
				}
				// Preselects the first hit. With no hits the combo stays empty and the select
				// button returns early.
				if(_cmb.Items.Count > 0) {
					this._cmb.SelectedIndex = 0;
				}
				this._pl.Visible = true;
			}
		}
		
		/// <summary>
		/// Copies the vertices of one part into an array for the map's draw calls; the geometry
		/// must be castable to IPointCollection.
		/// </summary>
		private NorteZa.Geometry.IPoint[] getPts(NorteZa.Geometry.IGeometry geo)
		{
			NorteZa.Geometry.IPointCollection pc = (NorteZa.Geometry.IPointCollection) geo;
			NorteZa.Geometry.IPoint[] pts = new NorteZa.Geometry.PointClass[pc.PointCount];
			
			for(int i = 0; i < pc.PointCount; i ++) {
				pts[i] = new NorteZa.Geometry.PointClass();
				pts[i] = pc.GetPoint(i);
			}
			
			return pts;
		}
		
		// 선택 버튼
		protected virtual void Btn3Click(object sender, EventArgs e)
		{
			if(_cmb.SelectedIndex == -1) {
				return;
			}
			// The index is valid for the list because the combo items and the list were filled in
			// the same order.
			IFeature feature = list[_cmb.SelectedIndex];
			AppInfo.SelectedFeature = feature;
			
			NorteZa.Geometry.IGeometry geo = feature.Shape;
			
			// Refreshing first removes any earlier highlight before the new one is drawn.
			Map.MapRefresh();
			if(_mode != "camera")
			{
				switch (geo.Type)
				{
					case NorteZa.Geometry.GeometryType.Point:
						NorteZa.Geometry.IPoint point = (NorteZa.Geometry.IPoint)geo;
						Point ScreenPoint = this.Map.MapToScreen(point.X, point.Y);
						// Fills a 7 by 7 square around the screen point; a point at (100, 50) gets
						// a square from (96, 46) to (103, 53).
						this.Map.DrawPoint(new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 255, 255)), 
						                   new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255)), 
						                   new System.Drawing.Rectangle(ScreenPoint.X - 4, ScreenPoint.Y - 4, 7, 7));
						break;
					case NorteZa.Geometry.GeometryType.MultiPoint:
						NorteZa.Geometry.IMultiPoint mpoint = (NorteZa.Geometry.IMultiPoint)geo;
						for(int j = 0; j < mpoint.GeometryCount; j ++) {
							point = (NorteZa.Geometry.IPoint)mpoint.GetGeometry(j);
							ScreenPoint = this.Map.MapToScreen(point.X, point.Y);
							this.Map.DrawPoint(new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 255, 255)), 
							                   new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255)), 
							                   new System.Drawing.Rectangle(ScreenPoint.X - 4, ScreenPoint.Y - 4, 7, 7));
						}
						break;
					case NorteZa.Geometry.GeometryType.Polygon:
						NorteZa.Geometry.IPolygon polygon = (NorteZa.Geometry.IPolygon)geo;
						// Each part of the polygon is drawn separately from its own vertex array;
						// polylines below are handled the same way.
						for(int j = 0; j < polygon.GeometryCount; j ++)
						{
							this.Map.DrawPolygon(new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 255, 255)), 
							                     new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255)), 
							                     getPts(polygon.GetGeometry(j)));
						}
						break;
					case NorteZa.Geometry.GeometryType.Polyline:
						NorteZa.Geometry.IPolyline polyline = (NorteZa.Geometry.IPolyline)geo;
						for(int j = 0; j < polyline.GeometryCount; j ++)
						{
							this.Map.DrawLine(new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 255, 255), 2), getPts(polyline.GetGeometry(j)));
						}
						break;
				}
				this._pl.Visible = false;
			}
			else
			{
				// In camera mode the panel closes without any highlight.
				this._pl.Visible = false;
				
				IFeature cfeature = AppInfo.SelectedFeature;
				string str = (string)cfeature.GetValue(2);
			}
		}
		
		// 닫기 버튼
		protected virtual void BtnExitClick(object sender, EventArgs e)
		{
			// Ignores its arguments, so OnToolUpdated can call it with nulls.
			AppInfo.SelectedFeature = null;
			Map.MapRefresh();
			this._pl.Visible = false;
			this._cmb.Items.Clear();
		}
		
		void CmbSelectedIndexChanged(object sender, EventArgs e)
		{
		}
		
		private void CreateControls()
		{
			this._pl = new Panel();
			this._bt3 = new Button();
			this._btExit = new Button();
			this._cmb = new ComboBox();
			
			// create _pl
			this._pl.Width = 400;
			this._pl.Height = 100;
			this._pl.BackColor= Color.FromArgb(192, 192, 192);
			this._pl.MouseDown += new MouseEventHandler(panCtrl_MouseDown);
			this._pl.MouseMove += new MouseEventHandler(panCtrl_MouseMove);
			this._pl.MouseUp += new MouseEventHandler(panCtrl_MouseUp);
			this._pl.Visible = false;
			this._frm.Controls.Add(this._pl);

			// Index 0 puts the panel in front of the form's other controls.
			this._frm.Controls.SetChildIndex(this._pl, 0);

			this._cmb.Location = new System.Drawing.Point(6, 6);
			this._cmb.Width = 388;
			this._cmb.Height = 44;
			_cmb.SelectedIndexChanged += new EventHandler(CmbSelectedIndexChanged);
			_pl.Controls.Add(_cmb);

			this._bt3.Text = "선택";
			this._bt3.Location = new System.Drawing.Point(6, 50);
			this._bt3.Width = 94;
			this._bt3.Height = 40;
			this._bt3.Click += new EventHandler(Btn3Click);
			this._pl.Controls.Add(this._bt3);
			
			this._btExit.Text = "취소";
			this._btExit.Location = new System.Drawing.Point(106, 50);
			this._btExit.Width = 94;
			this._btExit.Height = 40;
			this._btExit.Click += new EventHandler(BtnExitClick);
			this._pl.Controls.Add(this._btExit);
		}
		
		void panCtrl_MouseMove(object sender, MouseEventArgs e)
		{
			if (isMouseDown)
			{
				// Moves the panel only vertically, pinning X at 100. Because e.Y is relative to
				// the panel, adding e.Y - StaY keeps the grab point under the cursor.
				this._pl.Location = new System.Drawing.Point(100,(this._pl.Location.Y + e.Y-StaY));
			}
		}

		void panCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			StaX = e.X;
			StaY = e.Y;
			isMouseDown = true;
		}
		
		void panCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			isMouseDown = false;
		}

		/// <summary>
		/// When the tool changes, the controls are taken off the form and the selection is cleared
		/// as if cancel had been pressed.
		/// </summary>
		protected override void OnToolUpdated(object sender, EventArgs e) {
			_frm.Controls.Remove(this._bt3);
			_frm.Controls.Remove(this._btExit);
			_frm.Controls.Remove(this._cmb);
			_frm.Controls.Remove(this._pl);
			
			BtnExitClick(null, null);
		}
	}
}
