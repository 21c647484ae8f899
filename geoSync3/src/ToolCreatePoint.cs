/*
 * Map tool that collects vertices from map clicks or GPS fixes and saves them as point features.
 * Each vertex is stored twice, in map coordinates in listPoint and in screen pixels in listPoint1.
 * Both lists go to an EditController that draws them, so they must keep the same length and order.
 * A floating panel with a vertex combo box and delete, save and cancel buttons drives editing;
 * combo index 0 is a placeholder, so combo index i matches list index i - 1. OnToolCreate must run
 * before any input, because it creates MeController.
 */
using System;
using System.Collections.Generic;

using NorteZa.Carto;
using NorteZa.Geometry;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.MapControls;

namespace geoSync3
{
	/// <summary>
	/// 설명 : 点、线、面 生成工具类
	/// </summary>
	public class ToolCreatePoint : NorteZa.MapControls.Tools.ToolClass
	{
		protected int StaX;
		protected int StaY;
		
		protected bool isMouseDown;
		protected List<IPoint> listPoint = null;
		protected List<Point>  listPoint1 = null;
		
		protected PictureBox picSd;
		//---------------------------
		protected IFeatureLayer _layer2;
		protected IFeatureLayer _layer;
		protected Panel _pl;
		protected Button _bt2;
		protected Button _bt3;
		protected Button _btExit;
		protected Form _frm;
		protected ComboBox _cmb;
		protected MapControl _Map;
        protected LayerControlForCombox _LC;
		protected EditController MeController = null;
        private int pointindex = 0;

        /// <summary>
        /// _Map is taken from the base Map property here and assigned again in OnToolCreate when
        /// the tool is registered. CreateControls must run before the combo box is filled.
        /// pointindex starts from the saved point count so new labels continue the numbering.
        /// </summary>
        public ToolCreatePoint(Form frm, IFeatureLayer layer,LayerControlForCombox LC)
		{
            _LC = LC;
			_frm = frm;
			_Map = Map;
			_layer2 = layer;
			
			
			CreateControls();
			
			listPoint   = new List<IPoint>();
			listPoint1  = new List<Point>();
			
			
			_cmb.Items.Add("전체");
			_cmb.SelectedIndex = 0;
			
			
			isMouseDown = false;
			picSd = null;

            pointindex = Form1.feat_point_count;

		}

		/// <summary>
		/// 상속된 클래스를 Map에 등록할 때 호출된다.
		/// </summary>
		/// <param name="Map"></param>
		protected override void OnToolCreate(MapControl Map)
		{
			_Map = Map;
			base.OnToolCreate(Map);
			MeController = new EditController(Map, listPoint, listPoint1, PicType.Point);
		}
		
		/// <summary>
		/// 마우스를 눌렀을 때 발생하는 이벤트를 처리한다.
		/// </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (MeController.MouseDown(new Point(e.X, e.Y)))
				return;
			
			// The vertex is stored before the layer check, so a mismatch below discards it
			// together with every earlier vertex.
			listPoint.Add(this.Map.PointToMapPoint(e.X, e.Y));
			listPoint1.Add(new Point(e.X, e.Y));
			
			
			// _layer follows the layer chosen in the layer combo on each click, while _layer2 is
			// the layer the tool was created for.
			_layer = _LC.GetLayer() as IFeatureLayer;
            // 레이어의 geometry 타입이 일치하지 않으면 건너뜀.
			if (_layer2.GeometryType != _layer.GeometryType)
			{
				// The lists are cleared in place, so MeController keeps seeing the same
				// instances.
				listPoint.Clear();
				listPoint1.Clear();
				MessageBox.Show("레이어 변경시 다시 도형 그리기 메뉴를 클릭 후 사용해 주세요");
				return;
			}
			
			setCmd();
			
			_pl.Visible = true;
			
			MeController.Draw();
		}

        /// <summary>
        /// Adds a GPS fix given in map coordinates, using MapToScreen so that listPoint1 stays
        /// parallel to listPoint. If no click has set _layer yet, the tool's own layer is used, and
        /// the map is centred on the new point.
        /// </summary>
        public void Recieve_GPS_XY(double gps_x, double gps_y)
        {
            System.Drawing.Point pntTemp = _Map.MapToScreen(gps_x, gps_y);                    
            MessageBox.Show("RECIEVE_GPS 진입");
            if (MeController.MouseDown(new Point(pntTemp.X, pntTemp.Y)))
                return;
                                    
            IPoint pntPoint = new PointClass();
            pntPoint.X = gps_x;
            pntPoint.Y = gps_y;
            MessageBox.Show("x : " + pntPoint.X.ToString() + " Y : " + pntPoint.Y.ToString());
            listPoint.Add(pntPoint);
            listPoint1.Add(new Point(pntTemp.X, pntTemp.Y));

            if (_layer == null)
                _layer = _layer2;
            setCmd();
            _Map.Map.CenterAt = pntPoint;               
            _pl.Visible = true;

            MeController.Draw();
        }

		
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			
			MeController.MouseMove(new Point(e.X, e.Y));
		}
		
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			MeController.MouseUp(new Point(e.X, e.Y));
			
			return;
			
		}
		
		//제거
		private void Btn2Click(object sender, EventArgs e)
		{
			// For point layers, deleting a vertex lowers pointindex so the next added vertex
			// reuses the freed label number.
			int selectItem = 0;
			selectItem = _cmb.SelectedIndex;
            
			// 데이터 삭제시 점갯수 버그 수정.
			// GEOMETRY TYPE이 변경된 후 점 그리기 메뉴를 재선택안했기 때문에 발생하는 문제 
            if (_layer.GeometryType == GeometryType.Point && selectItem != 0)
			{
				//XY Point                                
				pointindex--;
			}
			else if (_layer.GeometryType == GeometryType.Polyline)
			{
				// Polyline
				if (selectItem == 1)
				{
				}
			}
			else
			{
				// Polygon
				if (selectItem == 1)
				{
				}
			}

			// Index 0 is the placeholder, so nothing is removed.
			if (selectItem == 0)
			{
				// The placeholder at index 0 is never removed, so choosing it removes nothing.
				MessageBox.Show("더 이상 삭제할 버텍스(vertex)가 없습니다.");
				return;
			}

			// Combo index selectItem corresponds to list index selectItem - 1 because of the
			// placeholder.
			_cmb.Items.RemoveAt(selectItem);
			listPoint.RemoveAt(selectItem-1);
			listPoint1.RemoveAt(selectItem-1);
			
			picSd = null;
			
			// The placeholder remains, so the last remaining item, or the placeholder alone, is
			// selected and the vertices are redrawn.
			if(_cmb.Items.Count > 0)
			{
				_cmb.SelectedIndex = _cmb.Items.Count-1;
				MeController.Draw();
			}

		}
		
		//저장
		protected virtual void Btn3Click(object sender, EventArgs e)
		{		
			// Each collected vertex becomes one feature inside a single BeginEdit/SaveEdit pair.
			// Example: with feat_point_count at 5 and two vertices, field 1 gets 점6 and 점7,
			// matching the combo labels setCmd made from pointindex 5.
			IFeatureClass fc = (IFeatureClass)_layer.Class;
			IFeature feat = null;
			fc.BeginEdit();
			for (int i = 0; i < listPoint.Count; i++)
			{
			    // 피처 이름 값 넣어주기
			    Form1.feat_name_count++;
                Form1.feat_point_count++;

				feat = fc.CreateFeature();
				feat.Shape = listPoint[i];
                for (int j = 0; j < fc.Fields.FieldCount; j++)
                {
                    // Field 0 gets the running feature count, field 1 the point label, field 2 an
                    // empty string, and each later field its own index.
                    if (j == 0)
                    {
                        feat.SetValue(0, Form1.feat_name_count);
                    }
                    else if (j == 1)
                    {

                        feat.SetValue(1, "점" + Form1.feat_point_count);
                    }
                    else if (j == 2)
                    {
                        feat.SetValue(j, "");
                    }
                    else
                    {
                        feat.SetValue(j, j);
                    }
                }
                feat.Save();
			}

			fc.SaveEdit();
			fc.Compress();
			
			Map.MapRefresh();
			_pl.Visible = false;

			// The reset sets pointindex to the updated saved count, so numbering continues from
			// the saved features.
			BtnExitClick(null,null);		


		}
		//종료
		protected virtual void BtnExitClick(object sender, EventArgs e)
		{
            pointindex = Form1.feat_point_count;
			listPoint.Clear();
			listPoint1.Clear();

			Map.MapRefresh();
			_pl.Visible = false;
			_cmb.Items.Clear();
			_cmb.Items.Add("전체");
			_cmb.SelectedIndex = 0;
			
		}
		private void CmbSelectedIndexChanged(object sender, EventArgs e)
		{

		}

		
		
		//콤보박스와 삭제버튼 안에 레이어 명 만들기
		protected void setCmd()
		{
			// Point labels advance pointindex on each added vertex. Polyline and polygon labels
			// use their saved count plus one without advancing, so every vertex added before a
			// save gets the same label.
			if (_layer.GeometryType == GeometryType.Point)
			{
				pointindex++;
				_cmb.Items.Add("점" + pointindex.ToString());
				_cmb.SelectedIndex = _cmb.Items.Count - 1;
			}
			else if (_layer.GeometryType == GeometryType.Polyline)
			{
                int l = Form1.feat_polyline_count + 1;
                _cmb.Items.Add("선" + l);
                _cmb.SelectedIndex = _cmb.Items.Count - 1;
			}
			else
			{
                int l = Form1.feat_polygon_count + 1;
                _cmb.Items.Add("면" + l);
                _cmb.SelectedIndex = _cmb.Items.Count - 1;
			}
		}

		private void CreateControls()
		{
			_pl  = new Panel();
			_bt2 = new Button();
			_bt3 = new Button();
			_btExit = new Button();
			_cmb = new ComboBox();
			
			_pl.Width = 480;_pl.Height = 54;
			_pl.BackColor = Color.FromArgb(192,192,192);
			_pl.MouseDown += new MouseEventHandler(panCtrl_MouseDown);
			_pl.MouseMove += new MouseEventHandler(panCtrl_MouseMove);
			_pl.MouseUp += new MouseEventHandler(panCtrl_MouseUp);
			_pl.Visible = false;
			_frm.Controls.Add(_pl);
			// Index 0 brings the panel in front of the form's other controls.
			_frm.Controls.SetChildIndex(_pl, 0);
			
			_cmb.Location = new Point(3,3);
			_cmb.Width    = (160-10)/1;
			_cmb.Height   = 44;
			_cmb.SelectedIndexChanged += new EventHandler(CmbSelectedIndexChanged);
			_pl.Controls.Add(_cmb);			
			
			_bt2.Text = "삭제";
			_bt2.Location = new Point(156,3);
			_bt2.Width    = 94;
			_bt2.Height   = 40;
			_bt2.Click += new EventHandler(Btn2Click);
			_pl.Controls.Add(_bt2);
			_bt3.Text = "저장";
			_bt3.Location = new Point(253, 3);
			_bt3.Width    = 94;
			_bt3.Height   = 40;
			_bt3.Click += new EventHandler(Btn3Click);
			_pl.Controls.Add(_bt3);
			
			_btExit.Text = "취소";
			_btExit.Location = new Point(350, 3);
			_btExit.Width    = 94;
			_btExit.Height   = 40;
			_btExit.Click += new EventHandler(BtnExitClick);
			_pl.Controls.Add(_btExit);
			
		}
		private void panCtrl_MouseMove(object sender, MouseEventArgs e)
		{
			if(!this.isMouseDown){ return;}
			// Dragging moves the panel vertically only, by the offset from the press point, with x
			// kept at 0.
			_pl.Location = new Point(0,_pl.Location.Y+ (e.Y - this.StaY));
		}

		private void panCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			this.StaX = e.X;
			this.StaY = e.Y;
			this.isMouseDown = true;
		}
		private void panCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			this.isMouseDown = false;			
		}
		
		protected override void OnToolUpdated(object sender, EventArgs e)
		{
			// Detaches the editing controls from the form, then resets the vertex lists and the
			// combo box.
			_frm.Controls.Remove(_bt2);
			_frm.Controls.Remove(_bt3);
			_frm.Controls.Remove(_btExit);
			_frm.Controls.Remove(_cmb);
			_frm.Controls.Remove(_pl);
			
			BtnExitClick(null,null);
		}	
		
	}
	

}
