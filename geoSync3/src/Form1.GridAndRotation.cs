/*
 * Drives part of the main map form: it switches the GPS link on and off together with the toolbar
 * state, starts the grid tool, builds a floating panel whose buttons step the map angle, toggles a
 * map-rotation mode, draws survey overlays after each map refresh, converts 12-hour clock readings
 * to seconds and maps coordinates through the map. The rotation handlers share rotvalue, the
 * static _pointMapAngleCenter and each layer's AngleLock flag. The first step button to run with
 * no centre sets the centre, and the panel's exit button rebuilds it. Flags such as check_Grid,
 * MAPR and shpstyle_draw carry mode state between the click handlers and the refresh callback.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using NorteZa.Carto;
using NorteZa.Geometry;

namespace geoSync3
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Blocks the caller in a polling loop that pumps window messages and sleeps 500 ms per
		/// pass, until camcomplete or check_pi becomes true. The check_pi exit clears the camera
		/// flags and calls Sattellite_disConnect and Normal_Mouse inside the loop, then clears
		/// check_pi after it.
		/// </summary>
		public void test()
		{
			for (; ; )
			{
				if (camcomplete == true)
				{
					break;
				}
				// Lets queued UI events, such as clicks, run while this loop holds the thread;
				// that is how these flags can change between passes.
				Application.DoEvents();
				System.Threading.Thread.Sleep(500);

				if (check_pi == true)
				{
					camcomplete = false;
					run_cameramode = false;
					Sattellite_disConnect();
					Normal_Mouse();
					break;
				}


			}
			// After a camcomplete exit check_pi is still false, so the else branch does the same
			// cleanup that the check_pi exit already did inside the loop.
			if (check_pi == true)
			{
				Take_Picture.Text = "사진촬영 시작";
				check_pi = false;
			}
			else
			{
				camcomplete = false;
				run_cameramode = false;
				Take_Picture.Text = "사진촬영 시작";
				Sattellite_disConnect();
				Normal_Mouse();
			}
		}

		/// <summary>
		/// Takes the GPS link down. A non-NMEA device is handled only while it is tracking, and an
		/// NMEA device is handled whatever its tracking state. The label and icon always change.
		/// Only a false return from gps_Disconnect resets gps_start, stops the background thread,
		/// plays the disconnect sound and swaps the connect and disconnect buttons.
		/// </summary>
		public void Sattellite_Connect()  //.. 위성 연결
		{
			if (gpsConnect.DEVICES != "NMEA" && gpsConnect.IsTracking)
			{
				m_bConnection = gpsConnect.gps_Disconnect();
				Sattellite.Image = global::geoSync3.Properties.Resources.sattellite;
				datwnd.label.Text = "GPS 연결 안됨";
				if (!m_bConnection)
				{
					gps_start = false;
					wavplay.PlaySound(@"\Program Files\\geosync3\\system\\Disconnected.wav");
					Sattellite.Image = global::geoSync3.Properties.Resources.sattellite;
					BasicThread_Stop();
					Sattellite_Num.Text = "0";
					Gps_Connect.Enabled = true;
					GPS_DisConnect.Enabled = false;
					DatWnd_ADD_REMOVE();
				}
			}

			if (gpsConnect.DEVICES == "NMEA")
			{
				m_bConnection = gpsConnect.gps_Disconnect();
				Sattellite.Image = global::geoSync3.Properties.Resources.sattellite;
				datwnd.label.Text = "GPS 연결 안됨";
				if (!m_bConnection)
				{
					gps_start = false;
					wavplay.PlaySound(@"\Program Files\\geosync3\\system\\Disconnected.wav");
					Sattellite.Image = global::geoSync3.Properties.Resources.sattellite;
					BasicThread_Stop();
					Sattellite_Num.Text = "0";
					Gps_Connect.Enabled = true;
					GPS_DisConnect.Enabled = false;
					DatWnd_ADD_REMOVE();
				}
			}
			else
			{ }
		}
		/// <summary>
		/// Brings the GPS link up unless a non-NMEA device is already tracking, in which case it
		/// only clears CAMERACHECK and aa2. Otherwise it shows a temporary connecting notice, calls
		/// gps_Connect and re-enables the survey, project, map and view controls whatever the
		/// outcome.
		/// </summary>
		public void Sattellite_disConnect()  //.. 위성 연결 해제
		{
			CAMERACHECK = false;
			aa2 = 0;
			if (gpsConnect.DEVICES != "NMEA" && gpsConnect.IsTracking)
			{
			}
			else
			{
				Panel pa = new Panel();
				Label label1 = new Label();
				label1.Width = 150;
				label1.Height = 27;
				label1.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				label1.Text = "GPS 연결중...";
				pa.Width = 150;
				pa.Height = 27;
				pa.Location = new Point(160, 150);
				pa.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				pa.Visible = true;
				pa.Controls.Add(label1);
				Controls.Add(pa);  //.. 패널을 폼에 추가
				// Child index 0 puts the notice at the top of the z-order, so the map control does
				// not cover it.
				Controls.SetChildIndex(pa, 0);

				datwnd.label.Text = "GPS 연결중...";
				Sattellite.Image = global::geoSync3.Properties.Resources.sattellite_down;
				// Pumps messages so the notice and the new icon are painted before gps_Connect,
				// called synchronously here, holds the thread.
				System.Windows.Forms.Application.DoEvents();
				for (int i = 0; i < 2; ++i)
				{
					System.Threading.Thread.Sleep(30);
				}

				m_bConnection = gpsConnect.gps_Connect();
				Sattellite.Image = global::geoSync3.Properties.Resources.sattellite_down;

				Quick_Start_Survey.Image = global::geoSync3.Properties.Resources.start;
				Quick_Continue_Start.Image = global::geoSync3.Properties.Resources.continue_start;
				Quick_quick_mark.Image = global::geoSync3.Properties.Resources.quickstart;
				Quick_Memo.Image = global::geoSync3.Properties.Resources.memo;
				Quick_Cam.Image = global::geoSync3.Properties.Resources.ObjectInformation;
				View_Move.Image = global::geoSync3.Properties.Resources.move;

				//..Enable 시키기.
				Sattellite.Enabled = true;
				Quick_Start_Survey.Enabled = true;
				Quick_Continue_Start.Enabled = true;
				Quick_quick_mark.Enabled = true;
				Quick_Memo.Enabled = true;
				Quick_Cam.Enabled = true;
				continue_feature.Enabled = true;
				Survey_Start.Enabled = true;
				Gps_Connect.Enabled = true;
				ProjectRemove.Enabled = true;
				Project_Load.Enabled = true;
				Create_Project.Enabled = true;
				Layer_Remove.Enabled = true;
				BackMapOpen.Enabled = true;
				Navigation.Enabled = true;
				Select_Feature_Information_M.Enabled = true;
				Distance.Enabled = true;
				Area_Calculator.Enabled = true;
				menuItem3.Enabled = true;
				menuItem4.Enabled = true;
				menuItem2.Enabled = true;
				View_Move.Enabled = true;
				Zoom_In_Quick.Enabled = true;
				Zoom_In_Quick.Image = global::geoSync3.Properties.Resources.zoomin;
				GridView.Enabled = true;
				MapRotation.Enabled = true;
				MapClear.Enabled = true;
				pa.Visible = false;
				//위성이 연결일 경우
				if (m_bConnection)
				{
					// m_bConnection holds gps_Connect's result. Only true sets gps_start and
					// starts the background thread; false just shows the failure label.
					gps_start = true;
					BasicThread_Start();
					wavplay.PlaySound(@"\Program Files\\geosync3\\system\\Connected.wav");
					Sattellite_Click_Menu_State();
				}
				else
				{
					Sattellite.Image = global::geoSync3.Properties.Resources.sattellite;
					datwnd.label.Text = "GPS 연결 실패";
				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{

		}
		private void Vertex_Survey_Start_Click(object sender, EventArgs e)
		{

		}
		private void InformationWnd_Down(object sender, MouseEventArgs e)
		{
			// Shows the pressed image of the show/hide button. view_status picks the show or hide
			// variant, and InformationWnd_Up restores the matching unpressed image.
			if (view_status)
				P_Show_Hide.Image = global::geoSync3.Properties.Resources.Hide_Show_show__down_;
			else
				P_Show_Hide.Image = global::geoSync3.Properties.Resources.Hide_Show_hide__Down_;
		}

		private void InformationWnd_Up(object sender, MouseEventArgs e)
		{
			if (view_status)
				P_Show_Hide.Image = global::geoSync3.Properties.Resources.Hide_Show_show_;
			else
				P_Show_Hide.Image = global::geoSync3.Properties.Resources.Hide_Show_hide_;
		}
		private void P_Show_Hide_Click(object sender, EventArgs e)
		{
			// Forwards to the information-view toggle with null sender and arguments, so that
			// handler must not depend on them.
			Information_ViewSW_Click(null, null);
		}

		private void ProjectRemove_Click(object sender, EventArgs e)
		{
			string opm = "";
			try
			{
				// Read inside try, so a missing map, or one that throws, leaves the name empty and
				// the dialog opens modally with "".
				opm = mapControl1.Map.MapName;
			}
			catch (Exception)
			{
			}

			Project_Remove pro_remove = new Project_Remove(opm);
			pro_remove.ShowDialog();
		}

		private void project_remove()
		{
		}

		//파일 경로와 파일명을 분리해서, 경로와 파일명을 각각 배열의 첫 시작인지, 뒤에오는지 따라서 구분하여 주는 부분입니다
		private string[] GetFileDirAndName(string value)
		{
			string[] res = new string[2];
			// Splits at the last back or forward slash, and the separator stays with the
			// directory: "C:\maps\a.shp" gives "C:\maps\" and "a.shp". With no separator Index is
			// -1, so the directory is empty and the whole value becomes the name.
			int Index = value.LastIndexOfAny(new char[] { '\\', '/' });
			res[0] = value.Substring(0, Index + 1);
			res[1] = value.Substring(Index + 1, value.Length - Index - 1);
			return res;
		}

		private void GridView_Click(object sender, EventArgs e)
		{
			// Both checks return before any tool is installed, so the current tool stays active
			// when there is no project or no layer.
			if (mapControl1.Map == null)
			{
				MessageBox.Show("프로젝트를 생성 하셔야 합니다.");
				return;
			}
			if (0 == mapControl1.Map.LayerCount)
			{
				MessageBox.Show("한개이상의 레이어를 추가하셔야 합니다.");
				return;
			}

			int i = 0;
			for (; i < mapControl1.Map.LayerCount; i++)
			{
				IFeatureLayer Fl;
				// Only feature layers can be the grid layer; a raster layer is skipped.
				if (mapControl1.Map.GetLayer(i).Type != LayerType.FeatureLayer)
					continue;
				Fl = (IFeatureLayer)mapControl1.Map.GetLayer(i);
				string st;
				st = Fl.Caption;
				int index;
				// Any feature layer whose caption contains "GridPolyline", as a case-sensitive
				// substring, stops the tool from starting.
				index = st.IndexOf("GridPolyline");

				if (index != -1)
				{
					MessageBox.Show("이미 Grid레이어가 생성되었습니다.\n삭제후 시도해 주세요");
					return;
				}
			}
			MessageBox.Show(" 격자를 형성할 좌상단을 선택해주세요");
			checkPoints = false;
			// OnCreate is called with the map control before the tool becomes CurTool. MapClear is
			// switched off here; OkeyClick and MapRotation_Click turn it back on.
			ITool tool = new GridRotation(mapControl1, this);
			tool.OnCreate(mapControl1);
			mapControl1.CurTool = tool;
			check_G = false;
			MapClear.Enabled = false;
		}
		private void CreateControls2()
		{
			// Builds the rotation panel: a 60-pixel-wide column at (419, 37) on top of the form.
			// It holds the +45, -45, +1 and -1 buttons, each 50 pixels tall at y = 1, 51, 101 and
			// 151, and a 70-pixel exit button at y = 201, so the stack ends at 201 + 70 = 271, the
			// panel height. Each call creates new controls and overwrites these fields.
			_pls = new Panel();
			_bt1s = new Button();
			_bt2s = new Button();
			_bt3s = new Button();
			_bt4s = new Button();
			_Okeys = new Button();
			// 
			// _pls

			_pls.Width = 60;
			_pls.Height = 271;
			_pls.BackColor = System.Drawing.Color.FromArgb(217, 187, 240);
			_pls.Visible = true;
			_pls.Location = new Point(419, 37);
			Controls.Add(_pls);  //.. 패널을 폼에 추가
			Controls.SetChildIndex(_pls, 0);

			// 
			// _bt1s

			_bt1s.Text = "+45";
			_bt1s.Location = new Point(0, 1);
			_bt1s.Visible = true;
			_bt1s.Width = 60;
			_bt1s.Height = 50;
			_bt1s.Click += new System.EventHandler(this.Btn1Click);
			_pls.Controls.Add(_bt1s);
			// 
			// _bt2s

			_bt2s.Text = "-45";
			_bt2s.Location = new Point(0, 51);
			_bt2s.Visible = true;
			_bt2s.Width = 60;
			_bt2s.Height = 50;
			_bt2s.Click += new System.EventHandler(this.Btn2Click);
			_pls.Controls.Add(_bt2s);
			// 
			// _bt3s

			_bt3s.Text = " +1";
			_bt3s.Location = new Point(0, 101);
			_bt3s.Visible = true;
			_bt3s.Width = 60;
			_bt3s.Height = 50;
			_bt3s.Click += new System.EventHandler(this.Btn3Click);
			_pls.Controls.Add(_bt3s);
			//
			// _bt4s

			_bt4s.Text = " -1";
			_bt4s.Location = new Point(0, 151);
			_bt4s.Visible = true;
			_bt4s.Width = 60;
			_bt4s.Height = 50;
			_bt4s.Click += new System.EventHandler(this.Btn4Click);
			_pls.Controls.Add(_bt4s);

			//
			// _Okey
			//
			_Okeys.Text = "종료";
			_Okeys.Location = new Point(0, 201);
			_Okeys.Visible = true;
			_Okeys.Width = 60;
			_Okeys.Height = 70;
			_Okeys.Click += new System.EventHandler(this.OkeyClick);
			_pls.Controls.Add(_Okeys);
		}

		public void layercheck()
		{
			int Count;
			Count = mapControl1.Map.LayerCount;
			int i;

			// Sets AngleLock on every layer whose Name does not contain "_GridPolyline" and leaves
			// grid layers as they are. It matches on Name, while GridView_Click matches on
			// Caption.
			for (i = 0; i < Count; i++)
			{
				string st;
				st = mapControl1.Map.GetLayer(i).Name;
				int index;
				index = st.IndexOf("_GridPolyline");


				if (index > -1)
				{
				}
				else
					(mapControl1.Map.GetLayer(i) as IFeatureLayer).AngleLock = true;
			}
		}

		protected virtual void OkeyClick(Object sender, EventArgs e)
		{
			/// 패널 숨기기
			_pls.Visible = false;
			_bt1s.Visible = false;
			_bt2s.Visible = false;
			_bt3s.Visible = false;
			_bt4s.Visible = false;
			_Okeys.Visible = false;
			Controls.Remove(_pls); // 패널을 폼에서 삭제
			_pls.Enabled = false;
			int count = mapControl1.Map.LayerCount;
			mapControl1.Size = new System.Drawing.Size(480, 294);
			check_Grid = false;
			MapClear.Enabled = true;
			for (int i = 0; i < count; i++)
			{

				string st = mapControl1.Map.GetLayer(i).Name;
				int index = st.IndexOf("_GridPolyline");
				if (index > -1)
				{
					(mapControl1.Map.GetLayer(i) as IFeatureLayer).AngleLock = false;

					break;
				}

			}
			mapControl1.MapRefresh();

			// Nulling the stored centre first makes the block below always run, so the centre is
			// rebuilt from the current map envelope. The step buttons then keep using it.
			Form1._pointMapAngleCenter = null;
			if (Form1._pointMapAngleCenter == null)
			{
				Form1._pointMapAngleCenter = this.mapControl1.Map.Envelope.CenterAt;
				this.mapControl1.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
				this.mapControl1.MapRefresh();
			}


		}

		/// <summary>
		/// Turns the map by +45 degrees. Examples: 0 -&gt; 45, 315 -&gt; 360, 350 -&gt; 395 -&gt;
		/// 35, 360 -&gt; 45.
		/// </summary>
		protected virtual void Btn1Click(Object sender, EventArgs e)
		{
			if (rotvalue == 360)
			{
				rotvalue = 45;
			}
			else if (rotvalue < 360)
			{
				rotvalue = rotvalue + 45;
			}
			if (rotvalue > 360)
			{
				rotvalue = rotvalue - 360;
			}
			else
			{ }
			// The centre is a static field shared by all four step buttons. Whichever runs first
			// with it unset fixes it at the envelope centre.
			if (Form1._pointMapAngleCenter == null)
			{
				Form1._pointMapAngleCenter = this.mapControl1.Map.Envelope.CenterAt;
				this.mapControl1.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
			}
			// rotvalue is applied as the absolute angle, so each click sets the map to the new
			// total instead of adding to the map's own angle.
			this.mapControl1.Map.MapAngle = rotvalue;
			this.mapControl1.MapRefresh();
		}
		/// <summary>
		/// Turns the map by -45 degrees. Examples: 90 -&gt; 45, 45 -&gt; 0, 60 -&gt; 15, 0
		/// -&gt; 315, 360 -&gt; 315.
		/// </summary>
		protected virtual void Btn2Click(Object sender, EventArgs e)
		{
			if (rotvalue == 360)
			{
				rotvalue = 315;
			}
			else if (rotvalue >= 45)
			{
				rotvalue = rotvalue - 45;
			}
			else
			{
				// Below 45 the step wraps through 360: 30 gives 30 + 360 - 45 = 345.
				rotvalue = rotvalue + 360 - 45;
			}
			if (rotvalue > 360)
			{
				rotvalue = rotvalue - 360;
			}
			else
			{ }
			if (Form1._pointMapAngleCenter == null)
			{
				Form1._pointMapAngleCenter = this.mapControl1.Map.Envelope.CenterAt;
				this.mapControl1.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
			}
			this.mapControl1.Map.MapAngle = rotvalue;
			this.mapControl1.MapRefresh();
		}
		/// <summary>
		/// Turns the map by +1 degree. Examples: 359 -&gt; 360, and 360 -&gt; 1.
		/// </summary>
		protected virtual void Btn3Click(Object sender, EventArgs e)
		{
			// From any start between 0 and 360 all four step buttons keep rotvalue between 0 and
			// 360, with 360 treated as a full turn that restarts the step.
			if (rotvalue == 360)
			{
				rotvalue = 1;
			}
			else if (rotvalue < 360)
			{
				rotvalue = rotvalue + 1;
			}
			if (rotvalue > 360)
			{
				rotvalue = rotvalue - 360;
			}
			else
			{ }
			if (Form1._pointMapAngleCenter == null)
			{
				Form1._pointMapAngleCenter = this.mapControl1.Map.Envelope.CenterAt;
				this.mapControl1.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
			}
			this.mapControl1.Map.MapAngle = rotvalue;
			this.mapControl1.MapRefresh();
		}
		/// <summary>
		/// Turns the map by -1 degree. Examples: 2 -&gt; 1, 1 -&gt; 0, 0 -&gt; 359, and 360 -&gt; 359.
		/// </summary>
		protected virtual void Btn4Click(Object sender, EventArgs e)
		{
			if (rotvalue == 360)
			{
				rotvalue = 359;
			}
			else if (rotvalue >= 1)
			{
				rotvalue = rotvalue - 1;
			}
			else
			{
				// Only values below 1 reach this branch: 0 gives 0 + 360 - 1 = 359.
				rotvalue = rotvalue + 360 - 1;
			}
			if (rotvalue > 360)
			{
				rotvalue = rotvalue - 360;
			}
			else
			{ }
			if (Form1._pointMapAngleCenter == null)
			{
				Form1._pointMapAngleCenter = this.mapControl1.Map.Envelope.CenterAt;
				this.mapControl1.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
			}
			this.mapControl1.Map.MapAngle = rotvalue;
			this.mapControl1.MapRefresh();
		}



		public void stringfile(string str)
		{
			// Appends one UTF-8 line to test.txt, resolved against the current directory, and
			// creates the file if it is absent. Each call opens, writes and closes the file.
			FileStream fs = new FileStream("test.txt", FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

			sw.WriteLine(str);

			sw.Flush();
			sw.Close();
			fs.Close();
		}

		private void MapRotation_Click(object sender, EventArgs e)
		{
			// The button text holds the mode. Only the exact text "Map 회전 ON" enters rotation
			// mode, and any other text leaves it. Entering closes an open grid panel through
			// OkeyClick, disables the zoom, grid, move, memo, camera, selection, quick-mark and
			// pointer tools, clears AngleLock on every layer and sets MAPR.
			if (MapRotation.Text == "Map 회전 ON")
			{
				if (check_Grid == true)
				{
					OkeyClick(null, null);
				}

				MapRotation.Text = "Map 회전 OFF";
				Zoom_Out_Quick.Image = global::geoSync3.Properties.Resources.zoomout_off;
				Zoom_In_Quick.Image = global::geoSync3.Properties.Resources.zoomin_off;
				Zoom_Out_Quick.Enabled = false;
				Zoom_In_Quick.Enabled = false;
				GridView.Enabled = false;

				View_Move.Image = global::geoSync3.Properties.Resources.move_off;
				View_Move.Enabled = false;

				Quick_Memo.Image = global::geoSync3.Properties.Resources.memo_off;
				Quick_Memo.Enabled = false;

				Quick_Cam.Image = global::geoSync3.Properties.Resources.ObjectInformation_off;
				Quick_Cam.Enabled = false;

				Full_ZoomIn.Enabled = false;
				Full_ZoomOut.Enabled = false;
				View_ZoomIn.Enabled = false;
				View_ZoomOut.Enabled = false;
				Select_Feature_Information_M.Enabled = false;
				Shape_Select.Enabled = false;

				Quick_quick_mark.Image = global::geoSync3.Properties.Resources.quickstart_off;
				Quick_quick_mark.Enabled = false;

				Normal_Pointer.Enabled = false;
				Normal_Pointer.Image = global::geoSync3.Properties.Resources.cursor_off;
				int count = mapControl1.Map.LayerCount;
				for (int i = 0; i < count; i++)
				{
					(mapControl1.Map.GetLayer(i) as IFeatureLayer).AngleLock = false;

				}

				MAPR = true;
				MapClear.Enabled = false;
			}

			else
			{

				// Leaving rotation mode re-enables the same tools and MapClear and clears MAPR,
				// but does not set AngleLock again.
				MapRotation.Text = "Map 회전 ON";
				Zoom_Out_Quick.Image = global::geoSync3.Properties.Resources.zoomout;
				Zoom_In_Quick.Image = global::geoSync3.Properties.Resources.zoomin;
				Zoom_Out_Quick.Enabled = true;
				Zoom_In_Quick.Enabled = true;
				GridView.Enabled = true;
				MapClear.Enabled = true;

				View_Move.Image = global::geoSync3.Properties.Resources.move;
				View_Move.Enabled = true;

				Quick_Memo.Image = global::geoSync3.Properties.Resources.memo;
				Quick_Memo.Enabled = true;

				Quick_Cam.Image = global::geoSync3.Properties.Resources.ObjectInformation;
				Quick_Cam.Enabled = true;

				Full_ZoomIn.Enabled = true;
				Full_ZoomOut.Enabled = true;
				View_ZoomIn.Enabled = true;
				View_ZoomOut.Enabled = true;
				Select_Feature_Information_M.Enabled = true;
				Shape_Select.Enabled = true;

				Quick_quick_mark.Image = global::geoSync3.Properties.Resources.quickstart;
				Quick_quick_mark.Enabled = true;

				Normal_Pointer.Enabled = true;
				Normal_Pointer.Image = global::geoSync3.Properties.Resources.cursor;
				MAPR = false;
			}
		}

		private void MapClear_Click(object sender, EventArgs e)
		{
			// Clears AngleLock on every layer, sets the map angle to 0 and redraws. rotvalue is
			// not changed, so the step buttons continue from their previous value.
			int count = mapControl1.Map.LayerCount;
			for (int i = 0; i < count; i++)
			{
				(mapControl1.Map.GetLayer(i) as IFeatureLayer).AngleLock = false;

			}
			mapControl1.Map.MapAngle = 0;
			mapControl1.MapRefresh();


		}

		public void stringfile2(string str)
		{
			// Works like stringfile, but the path comes from the strong field, which must hold a
			// writable path before this is called.
			FileStream fs = new FileStream(strong, FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

			sw.WriteLine(str);

			sw.Flush();
			sw.Close();
			fs.Close();
		}

		public int timeAdd(string str, string H, string M, string S)
		{
			// Converts a 12-hour reading to seconds. "오전" takes the AM branch, and any other str,
			// null included, takes the PM branch. PM 3:00:00 gives 15 * 3600 = 54000, and AM
			// 9:30:15 gives 9 * 3600 + 30 * 60 + 15 = 34215. Non-numeric parts make
			// Convert.ToInt32 throw.
			int timeValue = 0;


			if (str == "오전")
			{
				// H is compared as text, so only exactly "12" is special. AM 12:05:00 becomes hour
				// 24, giving 24 * 3600 + 300 = 86700, while PM 12 stays hour 12 and every other PM
				// hour gets 12 added.
				if (H == "12")
				{
					int hour = Convert.ToInt32(H) + 12;
					int min = Convert.ToInt32(M);
					int sec = Convert.ToInt32(S);

					int a = hour * 60 * 60;
					int b = min * 60;
					int c = sec;

					timeValue = a + b + c;

				}
				else
				{
					int hour = Convert.ToInt32(H);
					int min = Convert.ToInt32(M);
					int sec = Convert.ToInt32(S);

					int a = hour * 60 * 60;
					int b = min * 60;
					int c = sec;

					timeValue = a + b + c;
				}
			}
			else  // 오후인 경우
			{
				if (H == "12")
				{
					int hour = Convert.ToInt32(H);
					int min = Convert.ToInt32(M);
					int sec = Convert.ToInt32(S);

					int a = hour * 60 * 60;
					int b = min * 60;
					int c = sec;

					timeValue = a + b + c;

				}
				else
				{
					int hour = Convert.ToInt32(H) + 12;
					int min = Convert.ToInt32(M);
					int sec = Convert.ToInt32(S);

					int a = hour * 60 * 60;
					int b = min * 60;
					int c = sec;

					timeValue = a + b + c;
				}
			}
			return timeValue;
		}

		private void Form1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
			}
			if (e.KeyCode == Keys.Down)
			{
			}
			if (e.KeyCode == Keys.Left)
			{
			}
			if (e.KeyCode == Keys.Right)
			{
			}
			if (e.KeyCode == Keys.Enter)
			{
			}
		}
		private void mapControl1_AfterMapRefresh_1(MapEventArgs e)
		{
			// Draws overlays after each refresh. While shpstyle_draw is set, shpstyle 0 draws each
			// stored point, 1 draws the line pts with the location icon at the last point of
			// ptColl, and 2 draws the filled polygon the same way. An area polygon (checkA) always
			// takes precedence over a distance line (checkD). The navigation, click and scale
			// overlays are drawn last, so they sit above the rest.
			if (shpstyle_draw == true)  //.. 작업 중지시 화면에 그리는 기능 추가
			{
				Point pt;
				Brush br = new SolidBrush(Color.YellowGreen);
				if (shpstyle == 0) // Point
				{
					int j = 0;
					while (j < draw_point_point.Count)
					{
						try
						{
							// Each point has its own try, so a point that fails is skipped and the
							// rest are still drawn. The 7-pixel square starts at pt - 3, which
							// centres it on the point.
							pt = mapControl1.MapToScreen(draw_point_point[j].X + offset_X, draw_point_point[j].Y + offset_Y);
							mapControl1.DrawPoint(new Pen(Color.Red), new SolidBrush(Color.Red), new Rectangle(pt.X - 3, pt.Y - 3, 7, 7));
							// The GPS position is drawn inside the loop, so it appears only when
							// at least one stored point exists and is redrawn once per point.
							if (offset_mode == true)
							{
								pt = mapControl1.MapToScreen(gpsConnect.DLocalX + offset_X, gpsConnect.DLocalY + offset_Y);
								mapControl1.DrawPoint(new Pen(Color.Red), new SolidBrush(Color.Aqua), new Rectangle(pt.X - 3, pt.Y - 3, 7, 7));    // 위치 좌표
							}
						}
						catch (Exception)
						{
						}
						j++;
					}

					start_th = true;
					if (checkA)
					{
						mapControl1.DrawPolygon(Pn, Br, arrP);
					}
					else if (checkD)
					{
						mapControl1.DrawLine(Pn, DisP);
					}
				}
				if (shpstyle == 1) // Line
				{
					debug_count2++;

					// Line and polygon modes subtract line_offset, while point mode adds offset_X
					// and offset_Y. A last point at (1000, 2000) with line offsets (5, -3) is
					// drawn at map (995, 2003), and the 30-pixel icon is shifted by 15 to centre
					// it there.
					pt = mapControl1.MapToScreen(ptColl.GetPoint(ptColl.PointCount - 1).X - line_offset_X, ptColl.GetPoint(ptColl.PointCount - 1).Y - line_offset_Y);

					mapControl1.DrawImage(locationimage, pt.X - 15, pt.Y - 15, 30, 30, Color.White);

					mapControl1.DrawLine(new Pen(Color.Red), pts);
					if (checkA)
					{
						mapControl1.DrawPolygon(Pn, Br, arrP);
					}
					else if (checkD)
					{
						mapControl1.DrawLine(Pn, DisP);
					}

				}
				else if (shpstyle == 2) // Polygon
				{
					pt = mapControl1.MapToScreen(ptColl.GetPoint(ptColl.PointCount - 1).X - line_offset_X, ptColl.GetPoint(ptColl.PointCount - 1).Y - line_offset_Y);

					mapControl1.DrawImage(locationimage, pt.X - 15, pt.Y - 15, 30, 30, Color.White);
					mapControl1.DrawPolygon(new Pen(Color.Red), br, pts);
					if (checkA)
					{
						mapControl1.DrawPolygon(Pn, Br, arrP);
					}
					else if (checkD)
					{
						mapControl1.DrawLine(Pn, DisP);
					}
				}
			}
			else
			{
				if (checkA)
				{
					mapControl1.DrawPolygon(Pn, Br, arrP);
				}
				else if (checkD)
				{
					mapControl1.DrawLine(Pn, DisP);
				}
			}
			navigation_draw2();

			click_draw();//..Click 시 화면에 그림을 그리는 기능
			if (view_scale)      //.. 그리드 스케일 기능이 활성화 될 경우
				View_Scale();
		}

		/// <summary>
		/// 맵피닝한 화면좌표을 얻을 수 있는 함수
		/// </summary>
		/// <param name="coordinateX"></param>
		/// <param name="coordinateY"></param>
		/// <returns></returns>
		public NorteZa.Carto.POINTD MappingPoint(double coordinateX, double coordinateY)
		{
			// Wraps the two coordinates in a POINTD and returns whatever Map.MappingPoint gives
			// for it, with no conversion of its own.
			NorteZa.Carto.POINTD tmpPoint = new NorteZa.Carto.POINTD();
			tmpPoint.X = coordinateX;
			tmpPoint.Y = coordinateY;
			NorteZa.Carto.POINTD MappingCoordinate = this.mapControl1.Map.MappingPoint(tmpPoint);
			return MappingCoordinate;
		}

		/// <summary>
		/// IPoint을 배열를 맵피닝을 한 IPoint형식의 배열을 반환
		/// </summary>
		/// <param name="NeedMapping"></param>
		/// <returns></returns>
		public IPoint[] MappingPoints(IPoint[] NeedMapping)
		{
			// Returns a new array of new PointClass objects the same length as the input, which is
			// only read; an empty input gives an empty array. Map.MappingPoint is called twice per
			// point, once for X and once for Y.
			IPoint[] Mapping = new IPoint[NeedMapping.GetLength(0)];
			for (int i = 0; i < NeedMapping.GetLength(0); i++)
			{
				NorteZa.Carto.POINTD tmpPoint = new NorteZa.Carto.POINTD();
				tmpPoint.X = NeedMapping[i].X;
				tmpPoint.Y = NeedMapping[i].Y;
				Mapping[i] = new PointClass();
				Mapping[i].X = (this.mapControl1.Map.MappingPoint(tmpPoint).X);
				Mapping[i].Y = (this.mapControl1.Map.MappingPoint(tmpPoint).Y);
			}
			return Mapping;
		}
	}
}
