/*
 * Edits the vertices of a single map feature through a small panel placed on the calling form.
 * Show builds the panel and copies the feature's points into two parallel lists: the map points in
 * listPoint, and their screen positions in listPoint1. It then hands both lists to an
 * EditController and draws. In the combo box, item 0 is the whole shape and each later item is one
 * vertex in list order. Deleting removes a vertex from both lists. Saving rebuilds the geometry
 * from listPoint and writes it to the feature. Cancelling, which both of the other actions also
 * end with, clears the lists and resets the combo box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;

namespace geoSync3
{
    /// <summary>
    /// 도형수정 CallBack 처리담당
    /// </summary>
    public class UpdateGeometry
    {
        /// <summary>
        /// 수정하고자하는 도형
        /// </summary>
        private IFeature _feat;
        /// <summary>
        /// 마우스X좌표
        /// </summary>
        protected int StaX;
        /// <summary>
        /// 마우스Y좌표
        /// </summary>
        protected int StaY;
        /// <summary>
        /// 마우스down flag
        /// </summary>
        protected bool isMouseDown;
        /// <summary>
        /// 설정영역Panel
        /// </summary>
        protected Panel _pl;
        /// <summary>
        /// 삭제버튼
        /// </summary>
        protected Button _bt2;
        /// <summary>
        /// 저장버튼
        /// </summary>
        protected Button _bt3;
        /// <summary>
        /// "취소"버튼
        /// </summary>
        protected Button _btExit;
        /// <summary>
        /// 설정영역ComboBox
        /// </summary>
        protected ComboBox _cmb;
        /// <summary>
        /// 도형이 포함하는Point리스트
        /// </summary>
        protected List<IPoint> listPoint;
        /// <summary>
        /// 수정시 정점
        /// </summary>
        protected PictureBox picSd;
        /// <summary>
        /// Screen-pixel positions parallel to listPoint; index i in both lists is the same vertex.
        /// </summary>
        protected List<Point> listPoint1;
        /// <summary>
        /// Never assigned or read in the code shown here.
        /// </summary>
        protected IFeatureLayer _layer;
        /// <summary>
        /// Map컨트롤러
        /// </summary>
        protected NorteZa.MapControls.MapControl Map;
        /// <summary>
        /// Created in Show for each supported geometry type and redrawn after a vertex is deleted.
        /// </summary>
        protected EditController MeController = null;
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frm">호출Form</param>
        /// <param name="map">Map컨트롤러</param>
        public UpdateGeometry(Form frm, NorteZa.MapControls.MapControl map)
        {
            // The panel is not created here; Show must run before any handler, since the handlers
            // use _pl, _cmb and the lists.
            _frm = frm;
            Map = map;
            isMouseDown = false;
            picSd = null;
        }

        protected Form _frm;

        /// <summary>
        /// Labels the new vertex with listPoint1.Count - 1 and selects it. For example, the first
        /// vertex added gets "点0" at combo index 1.
        /// </summary>
        private void setCmd()
        {
            int count = listPoint1.Count - 1;
            _cmb.Items.Add("点" + count.ToString());
            _cmb.SelectedIndex = _cmb.Items.Count - 1;
        }

        /// <summary>
        /// 수정설정영역Panel을 표시
        /// </summary>
        /// <param name="feat">수정하고자하는 도형</param>
        public void Show(NorteZa.Carto.IFeature feat)
        {
            // Each call builds a new panel and adds it to the form again.
            CreateControls();
            _feat = feat;
            listPoint = new List<IPoint>();             //초기화        
            listPoint1 = new List<Point>();
            IGeometry geo = null;
            IPointCollection pc = null;

            // A point is handled fully inside its case, while polygons and polylines only set geo
            // so that the loop below can copy their vertices.
            switch (feat.Shape.Type)
            {
                //点：수정점
                case GeometryType.Point:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Point);

                    IPoint pt = (IPoint)feat.Shape;
                    listPoint.Add(pt);
                    
                    // MapToScreen stores the position in pixels, so it reflects the map view at
                    // the time Show ran.
                    listPoint1.Add(Map.MapToScreen(pt.X, pt.Y));
                    setCmd();
                    break;
                //多边形
                case GeometryType.Polygon:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Point);
                    geo = feat.Shape;
                    break;
                //折线
                case GeometryType.Polyline:
                    MeController = new EditController(Map, listPoint, listPoint1, PicType.Point);
                    geo = feat.Shape;
                    break;
            }

            //多边形，折线中얻取정점,点정점
            if (geo != null)
            {
                IPoint p = null;
                // Polygon and polyline shapes are read through IPointCollection, so each vertex
                // PointCount reports is copied in order.
                pc = (IPointCollection)geo;
                for (int i = 0; i < pc.PointCount; i++)
                {
                    p = pc.GetPoint(i);
                    listPoint.Add(p);
                    listPoint1.Add(Map.MapToScreen(p.X, p.Y));
                    setCmd();
                }
            }

            MeController.Draw();

            // The panel was hidden on creation and becomes visible only after the lists are filled
            // and drawn.
            _pl.Visible = true;
        }

        /// <summary>
        /// 만들기설정영역按Panel
        /// </summary>
        private void CreateControls()
        {
            _pl = new Panel();
            _bt2 = new Button();
            _bt3 = new Button();
            _btExit = new Button();
            _cmb = new ComboBox();

            _pl.Width = 240;
            _pl.Height = 27;
            _pl.BackColor = Color.FromArgb(192, 192, 192);
            _pl.MouseDown += panCtrl_MouseDown;
            _pl.MouseMove += panCtrl_MouseMove;
            _pl.MouseUp += panCtrl_MouseUp;
            _pl.Visible = false;
            _frm.Controls.Add(_pl);
            // Child index 0 places the panel in front of the form's other controls.
            _frm.Controls.SetChildIndex(_pl, 0);

            _cmb.Location = new Point(3, 3);
            _cmb.Width = 75;
            _cmb.Height = 22;
            _cmb.SelectedIndexChanged += CmbSelectedIndexChanged;
            _pl.Controls.Add(_cmb);

            _bt2.Text = "删除";
            _bt2.Location = new Point(84, 3);
            _bt2.Width = 47;
            _bt2.Height = 20;
            _bt2.Click += Btn2Click;
            _pl.Controls.Add(_bt2);

            _bt3.Text = "保存";
            _bt3.Location = new Point(137, 3);
            _bt3.Width = 47;
            _bt3.Height = 20;
            _bt3.Click += Btn3Click;
            _pl.Controls.Add(_bt3);

            _btExit.Text = "取消";
            _btExit.Location = new Point(190, 3);
            _btExit.Width = 47;
            _btExit.Height = 20;
            _btExit.Click += BtnExitClick;
            _pl.Controls.Add(_btExit);
            _cmb.Items.Add("全部");
            _cmb.SelectedIndex = 0;

            #region
            _pl = new Panel();
            _bt2 = new Button();
            _bt3 = new Button();
            _btExit = new Button();
            _cmb = new ComboBox();

            _pl.Width = 240;
            _pl.Height = 27;
            _pl.BackColor = Color.FromArgb(192, 192, 192);
            _pl.MouseDown += panCtrl_MouseDown;
            _pl.MouseMove += panCtrl_MouseMove;
            _pl.MouseUp += panCtrl_MouseUp;
            _pl.Visible = false;
            _frm.Controls.Add(_pl);
            _frm.Controls.SetChildIndex(_pl, 0);

            _cmb.Location = new Point(3, 3);
            _cmb.Width = 75;
            _cmb.Height = 22;
            _cmb.SelectedIndexChanged += CmbSelectedIndexChanged;
            _pl.Controls.Add(_cmb);

            _bt2.Text = "删除";
            _bt2.Location = new Point(84, 3);
            _bt2.Width = 47;
            _bt2.Height = 20;
            _bt2.Click += Btn2Click;
            _pl.Controls.Add(_bt2);

            _bt3.Text = "保存";
            _bt3.Location = new Point(137, 3);
            _bt3.Width = 47;
            _bt3.Height = 20;
            _bt3.Click += Btn3Click;
            _pl.Controls.Add(_bt3);

            _btExit.Text = "取消";
            _btExit.Location = new Point(190, 3);
            _btExit.Width = 47;
            _btExit.Height = 20;
            _btExit.Click += BtnExitClick;
            _pl.Controls.Add(_btExit);
            _cmb.Items.Add("全部");
            _cmb.SelectedIndex = 0;
            #endregion
        }

        /// <summary>
        /// Drags the panel vertically only, keeping X at 0. e.Y is measured relative to the panel,
        /// so with StaY = 10 and e.Y = 25 the panel moves 15 pixels down. The grab point stays
        /// under the cursor.
        /// </summary>
        private void panCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                _pl.Location = new Point(0, _pl.Location.Y + e.Y - StaY);
            }
        }

        /// <summary>
        /// Only StaY is used by the drag; StaX is recorded but not read.
        /// </summary>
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

        #region Btn2Click : 删除

        /// <summary>
        /// Choosing "全部" discards every edit by calling BtnExitClick. Otherwise the combo index is
        /// shifted by one to skip that item: selecting index 2 removes listPoint[1] and
        /// listPoint1[1]. The remaining labels keep their old numbers.
        /// </summary>
        private void Btn2Click(object sender, EventArgs e)
        {
            if (_cmb.SelectedItem.ToString() == "全部")
            {
                BtnExitClick(null, null);
            }
            else
            {
                int index = _cmb.SelectedIndex;
                _cmb.Items.RemoveAt(index);
                listPoint.RemoveAt(index - 1);
                listPoint1.RemoveAt(index - 1);
                if (_cmb.Items.Count > 0)
                {
                    _cmb.SelectedIndex = _cmb.Items.Count - 1;
                    MeController.Draw();
                }
            }
        }

        #endregion

        #region Btn3Click : 保存

        /// <summary>
        /// Builds the new shape from listPoint. A point takes the first listed point. A polygon or
        /// polyline is a new collection of all the points in list order. An empty list sets Shape
        /// to null. The feature is saved either way, then the map is refreshed and the editor is
        /// reset.
        /// </summary>
        protected virtual void Btn3Click(object sender, EventArgs e)
        {
            //保存形状
            IGeometry geo = null;
            IPointCollection pl = null;
            switch (_feat.Shape.Type)
            {
                case GeometryType.Point:
                    if (listPoint.Count > 0)
                    {
                        geo = listPoint[0];
                    }
                    break;
                case GeometryType.Polygon:
                    pl = new PolygonClass();
                    break;
                case GeometryType.Polyline:
                    pl = new PolylineClass();
                    break;
            }

            // Checked after the switch, so an empty list always stores a null shape, whatever the
            // geometry type.
            if (listPoint.Count == 0)
            {
                _feat.Shape = null;
            }
            else
            {
                if (geo == null)
                {
                    for (int i = 0; i < listPoint.Count; i++)
                        pl.AddPoint(listPoint[i]);
                    geo = pl;
                }
                _feat.Shape = geo;
            }
            _feat.Save();
            Map.MapRefresh();
            _pl.Visible = false;
            BtnExitClick(null, null);
        }

        #endregion

        #region BtnExitClick

        /// <summary>
        /// Virtual, so a subclass can extend the cancel behaviour. It is also called after a save
        /// and after choosing "全部" for delete. The combo box is reset so that only "全部" remains,
        /// selected.
        /// </summary>
        protected virtual void BtnExitClick(object sender, EventArgs e)
        {
            listPoint.Clear();
            listPoint1.Clear();
            Map.MapRefresh();
            _pl.Visible = false;
            _cmb.Items.Clear();
            _cmb.Items.Add("全部");
            _cmb.SelectedIndex = 0;
        }


        #endregion

        /// <summary>
        /// Selection changes have no effect; Btn2Click reads the current selection when it runs.
        /// </summary>
        private void CmbSelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
