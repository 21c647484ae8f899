/*
 * Runs an on-map vertex editor for one feature. A DrawControl on the map holds the vertices and
 * four corner buttons. A small panel on the parent form lists vertex indices in a combo box and
 * offers insert, delete, save and hide. Show picks Create mode when no feature is set, and the
 * state setter then makes a new feature from the layer's class; otherwise it picks Edit mode.
 * Confirming save stops drawing, turns the returned map points into a geometry matching the
 * class's geometry type and saves Feat. The combo box items and draw.Pts share one index space.
 */
using System;
using System.Collections.Generic;
using NorteZa.Geometry;
using NorteZa.Carto;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using NorteZa.MapControls.Tools.Frm;

namespace NorteZa.MapControls
{
    // 图元编辑类
    internal class EditEnvironmentClass : IEditEnvironment
    {
        // 操作状态
        private enum State:int { Create, Edit };
        /// <summary>
        /// Pointer position, in panel coordinates, recorded at mouse-down as the drag reference.
        /// </summary>
        private int StaX = 0;
        private int StaY = 0;
        /// <summary>
        /// True between mouse-down and mouse-up on the panel; MainPan_MouseMove moves the panel
        /// only while it is set.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// Set from outside through IEditEnvironment.GPSPoint; OnGPSPoint moves a vertex here, or
        /// shows a message when it is null.
        /// </summary>
        private IPoint _GPSPoint = null;
        /// <summary>
        /// A non-null value makes Show enter Edit mode on this feature; when null, Show enters
        /// Create mode, which needs _Layer.
        /// </summary>
        private IFeature _isEditFeature = null;
        /// <summary>
        /// Layer whose feature class supplies new features in Create mode; when set, GetPicType
        /// also takes the geometry type from it.
        /// </summary>
        private IFeatureLayer _Layer = null;
        /// <summary>
        /// Screen position applied to the toolbar panel each time Show runs; starts at (0, 0).
        /// </summary>
        private Point _Location;
        /// <summary>
        /// Backing field for state; assign it through the state property so Feat stays in step with
        /// the mode.
        /// </summary>
        private State _state;
        // 父亲窗体
        private Form ParentForm = null;
        private DrawControl draw;
        private Panel MainPan;
        private ComboBox cmbPoints;
        private MapControl OperationMap = null;
        private List<object> Propertys = null;

        // 图元控制点图片
        private PicCtrl MePic = null;
        /// <summary>
        /// Feature that SaveData writes and OnInfo shows: a newly created feature in Create mode,
        /// the edited feature in Edit mode.
        /// </summary>
        private IFeature Feat;

        #region 构造函数

        // 构造函数
        internal EditEnvironmentClass(Form frm, MapControl Map)
        {
            this.ParentForm = frm;
            this.OperationMap = Map;
            this.Propertys = new List<object>();

            // CreateControls adds the draw control to OperationMap and the panel to ParentForm, so
            // both fields must be assigned before this call.
            this.CreateControls();

            List<IPoint> temppts = new List<IPoint>();
            List<Point> temppts2 = new List<Point>();
            // The control-point picture starts with empty point lists and PicType.Null;
            // OnDeletePoint asks it to redraw.
            this.MePic = new PicCtrl(Map, temppts, temppts2, PicType.Null);

            this._Location = new Point(0, 0);
        }

        #endregion

        #region IEditEnvironment 成员

        IPoint IEditEnvironment.GPSPoint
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

        IFeature IEditEnvironment.isEditFeature
        {
            get
            {
                return _isEditFeature;
            }
            set
            {
                _isEditFeature = value;
            }
        }

        IFeatureLayer IEditEnvironment.Layer
        {
            get
            {
                return _Layer;
            }
            set
            {
                _Layer = value;
            }
        }

        Point IEditEnvironment.Location
        {
            set
            {
                _Location = value;
            }
            get
            {
                return _Location;
            }
        }

        // 显示编辑器
        void IEditEnvironment.Show()
        {
            // With neither a layer to create into nor a feature to edit there is nothing to draw,
            // so the editor is hidden instead.
            if (_Layer == null && _isEditFeature == null)
            {
                this.OnHide();
                return;
            }

            // Assigning state runs its setter, which sets Feat; the early return above means
            // _Layer is non-null whenever Create is chosen, which matters because that setter
            // casts _Layer.Class.
            if (_isEditFeature == null)
            {
                state = State.Create;
            }
            else
            {
                state = State.Edit;
            }

            this.MainPan.BringToFront();
            this.MainPan.Location = _Location;
            this.MainPan.Visible = true;
            // The drawing mode follows the class's geometry type, e.g. a Polygon class gives
            // PicType.Polygon.
            this.draw.DrawType = this.GetPicType();

            if (this.state == State.Create)
            {
                // Create mode centres the draw control on the map: an 800x600 map and a 100x80
                // control give the location (350, 260).
                this.draw.Location = new Point(OperationMap.Width / 2 - draw.Width / 2, OperationMap.Height / 2 - draw.Height / 2);
                this.draw.Show(draw.Location);
            }
            else
            {
                // Edit mode hands the existing feature to the draw control and keeps the control
                // where it is.
                draw.isEditFeature = this._isEditFeature;
            }

            this.draw.BringToFront();

            this.draw.Visible = true;
        }

        void IEditEnvironment.Hide()
        {
            OnHide();
        }

        #endregion

        #region 私有成员

        //  添加控制点
        private void OnAddPoint(int index)
        {
            int X, Y;

            Point p = this.draw.Pts[index];
            X = p.X;
            Y = this.draw.Pts[index].Y;

            // The new vertex is placed 16 pixels left of and above the selected one in screen
            // coordinates, e.g. a vertex at (100, 50) yields one at (84, 34), inserted at the same
            // index.
            X -= 16;
            Y -= 16;
            this.draw.InsertPoint(index, X, Y);
            // The combo is rebuilt from the new vertex count and the selection moves to index - 1;
            // for index 0 that is -1, which OnSettingCmbSelected turns into 0.
            OnSettingCmbSelected(index - 1);
        }
        // 删除控制点
        private void OnDeletePoint(int index)
        {
            this.draw.DeletePoint(index);
            // Rebuilds the combo after the deletion, selecting the vertex before the removed one,
            // or the first when index was 0.
            OnSettingCmbSelected(index - 1);
            this.MePic.Draw();
        }
        // 定位控制点
        private void OnGotoPoint(int index)
        {
            // Modal dialog; its X and Y are read only after it closes.
            FrmXY frm = new FrmXY();
            frm.ShowDialog();

            double x = frm.X;
            double y = frm.Y;

            // The move is skipped when either value is zero, e.g. (0, 35.2) leaves the vertex
            // where it is.
            if (x != 0 && y != 0)
            {
                draw.MovePoint(index, x, y);
            }
        }
        // GPS控制点
        private void OnGPSPoint(int index)
        {
            // 判断GPS点
            if (_GPSPoint == null)
            {
                // The prompt text comes from the current language resources through Setup.GetInfo.
                MessageBox.Show(Setup.GetInfo("EditEnvironmentClassMessage1"));
                return;
            }
            // Moves the vertex to the last GPS position assigned through the GPSPoint property.
            draw.MovePoint(index, _GPSPoint.X, _GPSPoint.Y);
        }
        private void OnInfo()
        {
            // Shows the attributes of Feat, the feature being created or edited, in a modal
            // dialog.
            FrmInfo frm = new FrmInfo(true);
            frm.LoadData(Feat);
            frm.ShowDialog();
        }

        // 保存图元
        private void OnSave()
        {

            // Only Create mode saves from the panel button, by running the same confirm-and-save
            // path as the draw control's top-left button with null sender and args; in Edit mode
            // the click does nothing.
            if (state == State.Create)
            {
                OnTopLeft_Click(null, null);
            }
        }

        // 隐藏编辑器
        private void OnHide()
        {
            List<IPoint> pts = new List<IPoint>();
            List<Point> pts2 = new List<Point>();

            // DrawStop is called with false here, as on cancel, and the points it returns are
            // thrown away, unlike the save path, which passes true and keeps them.
            this.draw.DrawStop(false, out pts, out pts2);

            this.draw.Visible = false;
            this.MainPan.Visible = false;

            // Clearing the items leaves SelectedIndex at -1, so the vertex buttons in BtnClick do
            // nothing until vertices are added again.
            cmbPoints.Items.Clear();

            pts.Clear();
            pts2.Clear();

            draw.ClearDraw();
        }

        // 创建控件
        private void CreateControls()
        {
            // The draw control is placed on the map so it overlays the map image; it stays hidden
            // until Show.
            draw = new DrawControl();
            draw.Map = OperationMap;
            draw.Visible = false;
            OperationMap.Controls.Add(draw);

            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = null;

            // Icons are read from embedded resources of this assembly: save and delete for the top
            // corners, zoom in and zoom out for the bottom ones.
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.save_16x16.bmp");
            Bitmap bmp1 = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.trash_(delete)_16x16.bmp");
            Bitmap bmp2 = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.zoom_in_16x16.bmp");
            Bitmap bmp3 = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.zoom_out_16x16.bmp");
            Bitmap bmp4 = new Bitmap(stream);

            // Each button gets the same image for both of its image arguments.
            draw.SetButton(ButtonLocation.TopLeftButton, true, Image.FromHbitmap(bmp1.GetHbitmap()), Image.FromHbitmap(bmp1.GetHbitmap()));
            draw.SetButton(ButtonLocation.TopRightButton, true, Image.FromHbitmap(bmp2.GetHbitmap()), Image.FromHbitmap(bmp2.GetHbitmap()));
            draw.SetButton(ButtonLocation.BottomLeftButton, true, Image.FromHbitmap(bmp3.GetHbitmap()), Image.FromHbitmap(bmp3.GetHbitmap()));
            draw.SetButton(ButtonLocation.BottomRightButton, true, Image.FromHbitmap(bmp4.GetHbitmap()), Image.FromHbitmap(bmp4.GetHbitmap()));

            // Corner buttons map to confirm-save (top left), cancel (top right), halve scale
            // (bottom left) and double scale (bottom right); AfterAddPoint keeps the combo box in
            // step with vertices added on the control.
            draw.TopLeft_Click += new EventHandler(OnTopLeft_Click);
            draw.TopRight_Click += new EventHandler(OnTopRight_Click);
            draw.BottomLeft_Click += new EventHandler(OnBottomLeft_Click);
            draw.BottomRight_Click += new EventHandler(OnBottomRight_Click);
            draw.AfterAddPoint += new DrawControl.AfterAddPointEvent(OnAfterAddPointEvent);

            // The toolbar panel sits on the parent form, not on the map, and its mouse handlers
            // let it be dragged vertically.
            MainPan = new Panel();
            MainPan.BackColor = Color.Silver;
            MainPan.Visible = false;
            MainPan.Size = new Size(240, 22);
            MainPan.Location = new Point(0, 0);
            MainPan.MouseDown += new MouseEventHandler(MainPan_MouseDown);
            MainPan.MouseMove += new MouseEventHandler(MainPan_MouseMove);
            MainPan.MouseUp += new MouseEventHandler(MainPan_MouseUp);
            ParentForm.Controls.Add(MainPan);

            // Combo items are vertex indices 0 to Pts.Count - 1; changing the selection selects
            // that vertex on the draw control.
            cmbPoints = new ComboBox();
            cmbPoints.Size = new Size(58, 22);
            cmbPoints.Location = new Point(2, 1);
            cmbPoints.SelectedIndexChanged += new EventHandler(CmbSelectedIndexChange);

            PictureBox picInsert = new PictureBox();
            picInsert.Size = new Size(20, 20);
            picInsert.Location = new Point(63, 1);
            // BtnClick tells the picture boxes apart by Name, so each Name must match a case label
            // there.
            picInsert.Name = "picInsert";
            picInsert.Click += new EventHandler(BtnClick);
            picInsert.SizeMode = PictureBoxSizeMode.StretchImage;

            PictureBox picDelete = new PictureBox();
            picDelete.Size = new Size(20, 20);
            picDelete.Location = new Point(88, 1);
            picDelete.Name = "picDelete";
            picDelete.Click += new EventHandler(BtnClick);
            picDelete.SizeMode = PictureBoxSizeMode.StretchImage;

            PictureBox picSave = new PictureBox();
            picSave.Size = new Size(20, 20);
            picSave.Location = new Point(113, 1);
            picSave.Name = "picSave";
            picSave.Click += new EventHandler(BtnClick);
            picSave.SizeMode = PictureBoxSizeMode.StretchImage;

            PictureBox picHide = new PictureBox();
            picHide.Size = new Size(20, 20);
            picHide.Location = new Point(138, 1);
            picHide.Name = "picHide";
            picHide.Click += new EventHandler(BtnClick);
            picHide.SizeMode = PictureBoxSizeMode.StretchImage;

            MainPan.Controls.Add(cmbPoints);
            MainPan.Controls.Add(picInsert);
            MainPan.Controls.Add(picDelete);
            MainPan.Controls.Add(picSave);
            MainPan.Controls.Add(picHide);

            // Panel icons come from embedded resources of the same assembly.
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.flag2_(add)_16x16.bmp");

            Bitmap bmpInsert = new Bitmap(stream);

            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.flag2_(delete)_16x16.bmp");

            Bitmap bmpDelete = new Bitmap(stream);

            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.定位点.bmp");
            Bitmap bmpGotoXY = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.GPS.bmp");
            Bitmap bmpGPS = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.information_16x16.bmp");
            Bitmap bmpInformation = new Bitmap(stream);

            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.save_16x16.bmp");
            Bitmap bmpSave = new Bitmap(stream);
            stream = asm.GetManifestResourceStream("NorteZa.MapControls.ResourceFile.隐藏_16x16.bmp");
            Bitmap bmpHide = new Bitmap(stream);

            picInsert.Image = Image.FromHbitmap(bmpInsert.GetHbitmap());
            picDelete.Image = Image.FromHbitmap(bmpDelete.GetHbitmap());
            picSave.Image = Image.FromHbitmap(bmpSave.GetHbitmap());
            picHide.Image = Image.FromHbitmap(bmpHide.GetHbitmap());
        }

        #endregion

        #region 编辑类附加

        // 状态
        private State state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                // Assigning Create calls CreateFeature on the layer's class, so each such
                // assignment makes a fresh feature and needs _Layer to be non-null; Edit points
                // Feat at _isEditFeature.
                if (value == State.Create)
                {
                    Feat = ((IFeatureClass)_Layer.Class).CreateFeature();
                }
                else
                {
                    Feat = _isEditFeature;
                }
            }
        }

        // 画图类型
        private PicType GetPicType()
        {
            // Point is the result for any geometry type not listed below, such as Annotation.
            PicType result = PicType.Point;
            IFeatureClass FatClass = null;
            // The layer takes precedence; without one, the edited feature's class is used, so at
            // least one of the two must be set.
            if (this._Layer != null)
            {
                FatClass = (IFeatureClass)_Layer.Class;
            }
            else
            {
                FatClass = this._isEditFeature.Class;
            }

            switch (FatClass.GeometryType)
            {
                default:
                    break;
                case GeometryType.MultiPoint:
                    result = PicType.MultiPoint;
                    break;
                case GeometryType.Point:
                    result = PicType.Point;
                    break;
                case GeometryType.Polygon:
                    result = PicType.Polygon;
                    break;
                case GeometryType.Polyline:
                    result = PicType.Polyline;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 设置当前选中
        /// </summary>
        /// <param name="index"></param>
        private void OnSettingCmbSelected(int index)
        {
            // Any exception while rebuilding, such as an index past the last item, is caught and
            // ignored, leaving the rebuilt list with no selection.
            try
            {
                cmbPoints.Items.Clear();
                for (int i = 0; i < draw.Pts.Count; i++)
                {
                    cmbPoints.Items.Add(i);
                }
                // Setting SelectedIndex raises CmbSelectedIndexChange, which selects the same
                // vertex on the draw control; an index of -1 falls back to the first item.
                cmbPoints.SelectedIndex = index;
                if (cmbPoints.SelectedIndex == -1)
                {
                    cmbPoints.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 确定操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTopLeft_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the user answers Yes; the prompt and title strings come from
            // the current language resources.
            if (MessageBox.Show(Setup.GetInfo("ToolEditMessage2"), Setup.GetInfo("ToolEditMessage1"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                List<IPoint> pts;
                List<Point> pts2;

                // Passing true keeps the drawn vertices; pts holds them as map points, which
                // SaveData turns into the feature's shape.
                draw.DrawStop(true, out pts, out pts2);
                this.SaveData(pts);
                MessageBox.Show(Setup.GetInfo("ToolEditMessage4"));

                this.OnHide();

                // After an existing feature is edited, the map's selection is cleared before the
                // refresh.
                if (this._isEditFeature != null)
                {
                    OperationMap.SelectedFeature = null;
                }
                OperationMap.MapRefresh();
            }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTopRight_Click(object sender, EventArgs e)
        {
            // Cancel also needs a Yes; the drawn vertices are dropped with DrawStop(false).
            if (MessageBox.Show(Setup.GetInfo("ToolEditMessage3"), Setup.GetInfo("ToolEditMessage1"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                List<IPoint> pts;
                List<Point> pts2;

                draw.DrawStop(false, out pts, out pts2);

                this.cmbPoints.Items.Clear();
                this.cmbPoints.SelectedIndex = -1;

                MessageBox.Show(Setup.GetInfo("ToolEditMessage5"));

                this.OnHide();
            }
        }

        // 放大
        private void OnBottomLeft_Click(object sender, EventArgs e)
        {
            // Halves MapScale, e.g. 10000 becomes 5000, then redraws the map.
            MoveDraw(this.OperationMap.Map.MapScale / 2);
        }

        // 缩小
        private void OnBottomRight_Click(object sender, EventArgs e)
        {
            // Doubles MapScale, e.g. 10000 becomes 20000, then redraws the map.
            MoveDraw(this.OperationMap.Map.MapScale * 2);
        }

        /// <summary>
        /// 设置比例尺并刷新
        /// </summary>
        /// <param name="Scale"></param>
        private void MoveDraw(double Scale)
        {
            this.OperationMap.Map.MapScale = Scale;
            this.OperationMap.MapRefresh();
        }

        // 添加顶点后
        private void OnAfterAddPointEvent(IPoint MapPoint, Point DisplayPoint)
        {
            // The new vertex is the last in draw.Pts, so its index is Count - 1; e.g. the third
            // vertex adds item 2 and selects it, which also selects it on the draw control.
            cmbPoints.Items.Add(this.draw.Pts.Count - 1);
            cmbPoints.SelectedIndex = cmbPoints.Items.Count - 1;
        }

        // 保存
        private void SaveData(List<IPoint> pts)
        {
            // This local shadows the field and is then set from it, so the feature written is the
            // one chosen by the state setter.
            IFeature Feat = null;

            IGeometry Geometry = null;

            Feat = this.Feat;

            // Each case builds a new geometry from pts in drawn order; Annotation and AnyGeometry
            // only reset the draw type and leave Geometry null, as does any type without a case.
            switch (Feat.Class.GeometryType)
            {
                case GeometryType.Annotation:
                    {
                        this.draw.DrawType = PicType.Null;
                        break;
                    }
                case GeometryType.AnyGeometry:
                    {
                        this.draw.DrawType = PicType.Null;
                        break;
                    }
                case GeometryType.MultiPoint:
                    {
                        // Each vertex is added as a separate point through the multipoint's
                        // geometry collection interface.
                        IMultiPoint NewMulPoit = new MultiPointClass();
                        IGeometryCollection geoColl = NewMulPoit;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            geoColl.AddGeometry(pts[i]);
                        }
                        Geometry = NewMulPoit;
                        break;
                    }
                case GeometryType.Point:
                    {
                        IPoint NewPoit = new PointClass();
                        // A point feature keeps only the first vertex; any extra vertices are
                        // dropped. With none placed, the shape is left null.
                        if (pts.Count == 0) break;
                        NewPoit.X = pts[0].X;
                        NewPoit.Y = pts[0].Y;
                        Geometry = NewPoit;
                        break;
                    }
                case GeometryType.Polyline:
                    {
                        IPolyline NewPolyLine = new PolylineClass();
                        // Vertices are appended in drawn order through the point collection
                        // interface.
                        IPointCollection ptsColl = NewPolyLine;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            ptsColl.AddPoint(pts[i]);
                        }
                        Geometry = NewPolyLine;
                        break;
                    }
                case GeometryType.Polygon:
                    {
                        IPolygon NewPolygon = new PolygonClass();
                        // As in the polyline case, vertices are appended in drawn order.
                        IPointCollection ptsColl = NewPolygon;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            ptsColl.AddPoint(pts[i]);
                        }
                        Geometry = NewPolygon;
                        break;
                    }
            }
            // The shape is assigned even when Geometry is null, and Save then writes the feature.
            Feat.Shape = Geometry;
            Feat.Save();
        }

        /// <summary>
        /// 下拉框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbSelectedIndexChange(object sender, EventArgs e)
        {
            // Forwards the combo's index to the draw control; the index may be -1 when no item is
            // selected.
            draw.SelectedPoint(cmbPoints.SelectedIndex);
        }

        // 按钮事件
        private void BtnClick(object sender, EventArgs e)
        {
            // Dispatches on the picture box Name; vertex actions run only when a combo item is
            // selected, and the info dialog only when Feat is set.
            PictureBox pic = (PictureBox)sender;
            switch (pic.Name)
            {
                default:
                    break;
                case "picInsert":
                    {
                        //添加控制点
                        if (cmbPoints.SelectedIndex != -1)
                        {
                            this.OnAddPoint(cmbPoints.SelectedIndex);
                        }
                        break;
                    }
                case "picDelete":
                    {
                        //删除控制点
                        if (cmbPoints.SelectedIndex != -1)
                        {
                            this.OnDeletePoint(cmbPoints.SelectedIndex);
                        }
                        break;
                    }
                case "picGotoXY":
                    {
                        if (cmbPoints.SelectedIndex != -1)
                        {
                            this.OnGotoPoint(cmbPoints.SelectedIndex);
                        }
                        break;
                    }
                case "picGPS":
                    {
                        if (cmbPoints.SelectedIndex != -1)
                        {
                            this.OnGPSPoint(cmbPoints.SelectedIndex);
                        }
                        break;
                    }
                case "picInfo":
                    {
                        if (this.Feat != null)
                        {
                            this.OnInfo();
                        }
                        break;
                    }
                case "picSave":
                    //保存
                    OnSave();
                    break;
                case "picHide":
                    this.OnHide();
                    break;
            }

        }

        // 运行环境更新
        public void EnvironmentUpdate()
        {
            // Re-syncs the editor after the map view changes: the draw control takes the new map
            // image, and each vertex, read back as map points with DrawStop(false), is recreated
            // at its current screen position.
            draw.Img = this.OperationMap.MapImage;
            List<IPoint> ptsIPoint = new List<IPoint>();
            List<Point> ptsPoint = new List<Point>();
            draw.DrawStop(false, out ptsIPoint, out ptsPoint);

            //清空控制点下拉框消息
            cmbPoints.Items.Clear();
            cmbPoints.SelectedIndex = -1;

            // MapToScreen converts each stored map point for the current view, so vertices follow
            // zoom and pan.
            for (int i = 0; i < ptsIPoint.Count; i++)
            {
                draw.CreatePoint(this.OperationMap.MapToScreen(ptsIPoint[i].X, ptsIPoint[i].Y));
            }

            Point pts;
            // The draw control is centred on the last vertex, or on the map centre when there are
            // none: a last vertex at (300, 200) with a 100x80 control gives the location (250,
            // 160).
            if (ptsIPoint.Count > 0)
            {
                pts = this.OperationMap.MapToScreen(ptsIPoint[ptsIPoint.Count - 1].X, ptsIPoint[ptsIPoint.Count - 1].Y);
            }
            else
            {
                pts = new Point(OperationMap.Width / 2, OperationMap.Height / 2);
            }

            pts.X = pts.X - this.draw.Width / 2;
            pts.Y = pts.Y - this.draw.Height / 2;
            draw.Location = pts;
        }

        #endregion

        #region Main面板鼠标事件

        // 鼠标移动
        private void MainPan_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // Only vertical dragging: X stays 0 and Y moves by the pointer's offset from the
                // press point, e.g. pressed at y = 5 and now at y = 12 moves the panel down 7
                // pixels; e.Y is relative to the moving panel, so each event applies only the
                // remaining offset.
                MainPan.Location = new Point(0, MainPan.Location.Y + e.Y - StaY);
            }
        }

        // 鼠标按下
        private void MainPan_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press point as the reference for MainPan_MouseMove.
            StaX = e.X;
            StaY = e.Y;
            isMouseDown = true;
        }

        // 鼠标弹起
        private void MainPan_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag so later mouse moves leave the panel in place.
            isMouseDown = false;
        }

        #endregion

        #region 判断是否设计时环境
        public static bool IsDesignMode()
        {
            bool result = false;
            return result;
        }
        #endregion
    }
}
