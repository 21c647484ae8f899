/*
 * Lets the user edit the vertices of one feature on the map through a floating toolbar with a
 * vertex combo box and Del, Save and Cancel buttons. Show copies the feature's vertices into
 * listPoint (map coordinates) and listPoint1 (screen coordinates) and asks a PicCtrl, which
 * receives the same list objects, to create one marker per vertex. Combo item 0 is "All", and item
 * i (i ≥ 1) addresses vertex and marker i − 1. Save rebuilds the geometry from listPoint and saves
 * it into the feature; Cancel empties both lists and the markers and resets the combo. The panel
 * dragging handlers move the toolbar only vertically.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorteZa.Geometry;
using NorteZa.Style;
using NorteZa;
using NorteZa.Carto;
using NorteZa.Base;

namespace NorteZa.MapControls.Tools
{
	public class EditGeometry
	{
        /// <summary>
        /// The feature passed to the last Show call; Btn3Click writes the rebuilt geometry back
        /// into it.
        /// </summary>
        private IFeature _feat;
		/// <summary>
		/// Shares listPoint and listPoint1 with this class, so both see the same vertex data, and
		/// it is indexed to get the marker controls.
		/// </summary>
		private PicCtrl MePic;
        #region 控件窗口使用设置
        protected int StaX;
        protected int StaY;
        protected Boolean isMouseDown;
        protected  IFeatureLayer _layer;
        protected Panel _pl;
        protected Button _bt2;
        protected Button _bt3;
        protected Button _btExit;
        protected Form _frm;
        protected ComboBox _cmb;
        /// <summary>
        /// Vertices in map coordinates, kept index-parallel to listPoint1.
        /// </summary>
        protected List<IPoint> listPoint;
        /// <summary>
        /// The marker currently highlighted in blue. It is repainted red when another item is
        /// selected, and set to null after a delete so a removed marker is not recolored.
        /// </summary>
        protected PictureBox picSd;
        /// <summary>
        /// Screen positions of the vertices, produced by Map.MapToScreen.
        /// </summary>
        protected List<Point> listPoint1;
        protected MapControl Map;
        protected IPoint _GPSPoint;
        #endregion
        public EditGeometry(Form frm, MapControl map)
        {
            this._frm = frm;
            this.Map = map;
            this.isMouseDown = false;
            this.picSd = null;
            this._GPSPoint = null;
        }                     

        /// <summary>
        /// 设置combox的值
        /// </summary>
        private void setCmd()
        {
            // The label uses the index of the vertex just added, so after the first vertex the
            // item is "Point0" at combo index 1. Selecting it raises CmbSelectedIndexChanged,
            // which is why the marker must already exist when this runs.
            int count = this.listPoint1.Count - 1;
            this._cmb.Items.Add("Point" + count.ToString());
            this._cmb.SelectedIndex = this._cmb.Items.Count - 1;
        }



		/// <summary>
		/// 显示要素的编辑点和控件
		/// </summary>
		/// <param name="feat"></param>
		public  void Show(IFeature feat)
		{
            // A new panel is created and added to the form on every Show.
            this.CreateControls();
            this._feat = feat;
            this.listPoint = new List<IPoint>();
            this.listPoint1 = new List<Point>();


            // A point gets its single vertex here. Polygons and polylines only get their PicCtrl
            // here, and their vertices are added by the loop below.
            switch (feat.Shape.Type)
            {
                case GeometryType.Point:
                    {
                        MePic = new PicCtrl(this.Map, this.listPoint, this.listPoint1, PicType.Point);
                        IPoint p = (IPoint)feat.Shape;
                        this.listPoint.Add(p);
                        this.listPoint1.Add(this.Map.MapToScreen(p.X, p.Y));
                        MePic.CreatePic(this.listPoint1[this.listPoint1.Count - 1].X, this.listPoint1[this.listPoint1.Count - 1].Y);
                        this.setCmd();
                        break;
                    }
                case GeometryType.Polygon:
                    { MePic = new PicCtrl(this.Map, this.listPoint, this.listPoint1, PicType.Polygon); break; }
                case GeometryType.Polyline:
                    { MePic = new PicCtrl(this.Map, this.listPoint, this.listPoint1, PicType.Polyline); break; }
            }

            if (feat.Shape.Type == GeometryType.Polygon || feat.Shape.Type == GeometryType.Polyline)
            {
                
                IPoint temp = null;
                IPointCollection temppnt = (IPointCollection)feat.Shape;
                // Each vertex goes through the same steps: store it, convert it to a screen point,
                // create a marker there and add a combo item. A triangle ends with the items All,
                // Point0, Point1 and Point2, with Point2 selected.
                for (int i = 0; i < temppnt.PointCount; i++)
                {
                    temp = temppnt.GetPoint(i);
                    this.listPoint.Add(temp);
                    this.listPoint1.Add(this.Map.MapToScreen(temp.X, temp.Y));
                    MePic.CreatePic(this.listPoint1[this.listPoint1.Count - 1].X, this.listPoint1[this.listPoint1.Count - 1].Y);
                    setCmd();
                }
            }

            MePic.Draw();
            // The toolbar is shown only after all markers have been created and drawn.
            this._pl.Visible = true;
		}

        private void CreateControls()
        {
            this._pl = new Panel();
            this._bt2 = new Button();
            this._bt3 = new Button();
            this._btExit = new Button();
            this._cmb = new ComboBox();
            // The panel is 240 by 27, with the combo and the three buttons placed left to right at
            // x = 3, 84, 137 and 190.
            this._pl.Width = 240;
            this._pl.Height = 27;
            this._pl.BackColor = Color.FromArgb(192, 192, 192);
            this._pl.MouseDown += new MouseEventHandler(panCtrl_MouseDown);
            this._pl.MouseMove += new MouseEventHandler(panCtrl_MouseMove);
            this._pl.MouseUp += new MouseEventHandler(panCtrl_MouseUp);
            this._pl.Visible = false;
            this._frm.Controls.Add(_pl);
            // Index 0 puts the toolbar in front of the form's other controls.
            this._frm.Controls.SetChildIndex(this._pl, 0);

            this._cmb.Location = new Point(3, 3);
            this._cmb.Width = 75;
            this._cmb.Height = 22;
            this._cmb.SelectedIndexChanged += new EventHandler(CmbSelectedIndexChanged);
            this._pl.Controls.Add(this._cmb);

            this._bt2.Text = "Del";
            this._bt2.Location = new Point(84, 3);
            this._bt2.Width = 47;
            this._bt2.Height = 20;
            this._bt2.Click += new EventHandler(Btn2Click);
            this._pl.Controls.Add(this._bt2);

            this._bt3.Text = "Save";
            this._bt3.Location = new Point(137, 3);
            this._bt3.Width = 47;
            this._bt3.Height = 20;
            this._bt3.Click += new EventHandler(Btn3Click);
            this._pl.Controls.Add(this._bt3);

            this._btExit.Text = "Cancel";
            this._btExit.Location = new Point(190, 3);
            this._btExit.Width = 47;
            this._btExit.Height = 20;
            this._btExit.Click += new EventHandler(BtnExitClick);
            this._pl.Controls.Add(_btExit);

            this._cmb.Items.Add("All");
            this._cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// 小面板鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panCtrl_MouseMove(Object sender, MouseEventArgs e)
        {
            if (this.isMouseDown)
            {
                // X is pinned at 0 and Y shifts by the distance from the press point. Pressing at
                // e.Y = 10 and moving to e.Y = 25 moves the panel down 15 pixels. Because the
                // panel moves, later mouse coordinates are again relative to the grab point.
                this._pl.Location = new Point(0, this._pl.Location.Y + e.Y - this.StaY);
            }
        }

        /// <summary>
        /// 小面板鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panCtrl_MouseDown(Object sender, MouseEventArgs e)
        {
            this.StaX = e.X;
            // The grab point inside the panel; only the Y value is read while dragging.
            this.StaY = e.Y;
            this.isMouseDown = true;
        }

        /// <summary>
        /// 小面板鼠标弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panCtrl_MouseUp(Object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn2Click(Object sender, EventArgs e)
        {
            // Delete with "All" selected behaves like Cancel and drops every edit without saving.
            if (this._cmb.SelectedItem.ToString() == "All")
            {
                this.BtnExitClick(null, null);
                return;
            }

            // Marker index equals combo index minus one. Later items keep their labels: after
            // deleting Point1 of three vertices, "Point2" sits at combo index 2 and addresses
            // marker 1.
            this.MePic.Delete(this._cmb.SelectedIndex - 1);
            this._cmb.Items.RemoveAt(this._cmb.SelectedIndex);
            this.picSd = null;
            // Selects the last remaining item. Once all vertices are gone, this is index 0, "All".
            this._cmb.SelectedIndex = this._cmb.Items.Count - 1;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Btn3Click(Object sender, EventArgs e)
        {
            IGeometry geo = null;
            IPointCollection geopnt = null;

            // A point reuses the first stored vertex directly. A polygon or polyline gets a new
            // empty collection, which is filled below in listPoint order.
            switch (this._feat.Shape.Type)
            {
                case GeometryType.Point:
                    {
                        if (this.listPoint.Count>0)
                        {
                            geo = this.listPoint[0];
                        }
                        break;
                    }
                case GeometryType.Polygon:
                    { geopnt = new PolygonClass(); break; }
                case GeometryType.Polyline:
                    { geopnt = new PolylineClass(); break; }
            }

            // With no vertices left, the shape is set to null for every geometry type.
            if (this.listPoint.Count == 0)
            {
                this._feat.Shape = null;
            }
            else
            {
                // geo is still null here only for polygons and polylines, because a point with
                // vertices was assigned above.
                if (geo==null)
                {
                    for (int i = 0; i < this.listPoint.Count; i++)
                    {
                        geopnt.AddPoint(this.listPoint[i]);
                    }
                    geo = geopnt;
                }
                this._feat.Shape = geo;
            }
            this._feat.Save();
            this.Map.MapRefresh();
            this._pl.Visible = false;
            // Cancel's cleanup is reused after saving to empty the lists, markers and combo.
            this.BtnExitClick(null, null);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void BtnExitClick(Object sender, EventArgs e)
        {
            // Both lists are cleared in place, so the PicCtrl holding them sees them empty.
            this.listPoint.Clear();
            this.listPoint1.Clear();
            this.MePic.Clear(false);
            this.Map.MapRefresh();
            this._pl.Visible = false;
            // Resets the combo to its starting state with only "All" selected, ready for the next
            // Show.
            this._cmb.Items.Clear();
            this._cmb.Items.Add("All");
            this._cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbSelectedIndexChanged(Object sender, EventArgs e)
        {
            // Restores the previous highlight to red, then colors the newly selected marker blue,
            // using combo index minus one as the marker index.
            if (this.picSd != null)
            {
                this.picSd.BackColor = Color.Red;
            }
            if (this._cmb.SelectedItem.ToString() != "All")
            {
                MePic[this._cmb.SelectedIndex - 1].BackColor = Color.Blue;
                this.picSd = MePic[this._cmb.SelectedIndex - 1];
            }
        }

        /// <summary>
        /// 设置或获取GPS坐标
        /// </summary>
        public IPoint GPSPoint
        {
            get
            {
                return _GPSPoint;
            }
            set
            {
                _GPSPoint = value;
            }
        }

        private void test()
        {
            // Replaces the entry at the combo's SelectedIndex in both lists with GPSPoint and its
            // screen position, then asks PicCtrl to move the marker at that same index. GPSPoint
            // must be non-null.
            this.listPoint[this._cmb.SelectedIndex] = GPSPoint;
            this.listPoint1[this._cmb.SelectedIndex] = this.Map.MapToScreen(GPSPoint.X, GPSPoint.Y);
            this.MePic.MovePic(_cmb.SelectedIndex);

        }
    }
}
