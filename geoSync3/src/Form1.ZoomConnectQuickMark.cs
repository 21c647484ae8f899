/*
 * Handles the map toolbar: zoom and pan, distance and area measuring, layer settings, drawing
 * tools, GPS connect and disconnect, and quick-mark start and stop. It also computes the on-screen
 * scale label and holds two GPS loops. GPSConnection_Point_Function polls the receiver and redraws
 * the marker. GPS_Polyline_Function handles one fix per call: it works out the time gap since the
 * last fix, smooths the position with a Kalman filter, applies an optional line offset and appends
 * the point to the shared ptColl track. Both loops reach the map only through mapControl1.Invoke.
 * Flags such as gps_start, start_center, MAPR and view_center_gps are shared between the button
 * handlers and these loops.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NorteZa.MapControls.Tools;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;
using NorteZa;

using KalmanDriver;

namespace geoSync3
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        ////zoomin, zoomout 버튼
        private void Zoom_In_Quick_Click(object sender, EventArgs e)
        {
            View_Move.Image = geoSync3.Properties.Resources.move;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
            // mouse_state is assigned again two lines below, so only the zoom-in image stays on
            // screen.
            mouse_state.Image = geoSync3.Properties.Resources.mouse_move;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin_down;
            mouse_state.Image = geoSync3.Properties.Resources.mouse_zoomin;
            // The memo button shows its "off" image while datastart is set and its normal image
            // otherwise; the zoom-out handler repeats the same choice.
            if (datastart)
            {
                Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
            }

            else

            {
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
            }
            

            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
            // The zoom-in tool only becomes the active tool here and acts on later map clicks. So
            // the View_Scale2 call below shows the extent as it is before any zoom.
            ITool Tool = new ToolZoomInUser(2, gpsConnect);
            Tool.OnCreate(mapControl1);
            mapControl1.CurTool = Tool;

            View_Scale2();

            // draw_memory runs only while GPS is running, so start_draw_count is kept up to date
            // only for a live track.
            if (gps_start)
                draw_memory();

            click_draw();
        }



        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-invokes itself through a
        /// delegate, so the else branch always runs on the control's thread, where it recomputes
        /// the scale label and repaints.
        /// </summary>
        private void Zoom_In_Quick_dele()
        {
            if (mapControl1.InvokeRequired)
            {
                dele_Zoom_In_Quick dd = new dele_Zoom_In_Quick(Zoom_In_Quick_dele);
                Invoke(dd);

            }
            else
            {
                View_Scale2();
                mapControl1.MapRefresh();
            }
        }
        /// <summary>
        /// Tick counter for ScaleChangeTimer. It is never reset, so it only grows.
        /// </summary>
        int scaleTicks = 0;
 
        // 주기적으로 실행되는 함수.
        public void ScaleChangeTimer(Object state)
        {
            // scaleTicks counts ticks and only grows, so its parity alone decides which ticks refresh.
            if(scaleTicks%2 == 0)
                Zoom_In_Quick_dele();

            // The scale is halved on every tick, but the label is refreshed only on even ticks.
            // Starting at 1000: tick 0 refreshes and then sets 500, tick 1 sets 250 with no
            // refresh, tick 2 refreshes at 250 and then sets 125.
            mapControl1.Map.MapScale = mapControl1.MapScale / 2;
            scaleTicks++;

         }

        /// <summary>
        /// Refreshes before halving, so the label and repaint show the scale as it was before this
        /// zoom step.
        /// </summary>
        private void Zoom_In_Quick_Nor()
        {
            Zoom_In_Quick_dele();
            mapControl1.Map.MapScale = mapControl1.MapScale / 2;
        }

        /// <summary>
        /// Unlike the zoom-in button, zoom-out runs CommandZoomOut at once with factor 2 instead of
        /// installing a click tool, so View_Scale2 already sees the new extent.
        /// </summary>
        private void Zoom_Out_Quick_Click(object sender, EventArgs e)
        {
            // aa2 is cleared by the zoom, pan and GPS-toggle handlers in this file.
            aa2 = 0;
          
          
            if (datastart)
            {
                Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
            }

            else

            {
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
            }
            ICommand TOOL = new CommandZoomOut(2);
            TOOL.OnCreate(mapControl1);
            TOOL.OnClick();
            View_Scale2();

            if (gps_start)
                draw_memory();
            click_draw();

        }

        //Zoom 전체 확대 축소
        private void Full_ZoomIn_Click(object sender, EventArgs e)
        {
            // The full zoom buttons run the command right away and update the label with
            // View_Scale, and they skip click_draw.
            aa2 = 0;
            ICommand TOOL = new CommandZoomIn(2);
            TOOL.OnCreate(mapControl1);
            TOOL.OnClick();

            View_Scale();

            if (gps_start)
                draw_memory();


        }

        private void Full_ZoomOut_Click(object sender, EventArgs e)
        {
            aa2 = 0;
            ICommand TOOL = new CommandZoomOut(2);
            TOOL.OnCreate(mapControl1);
            TOOL.OnClick();

            View_Scale();

            if (gps_start)
                draw_memory();
        }

        private void View_Move_Click_1(object sender, EventArgs e)
        {
            aa2 = 0;
            // The pan tool replaces whatever tool was active, for example a drawing or measuring
            // tool.
            ITool Tool = new ToolPan();
            Tool.OnCreate(mapControl1);
            mapControl1.CurTool = Tool;

            if (gps_start)
                draw_memory();
        }

        /// <summary>
        /// Used only while shpstyle is 1 or 2. The first call just sets start_center. Later calls
        /// store in start_draw_count the index of the second-to-last point of ptColl. With 5 points
        /// that is 3. With 1 point the result is -1 and the old value is kept. If ptColl is null,
        /// the catch gives 0.
        /// </summary>
        private void draw_memory()
        {
            // 라인과 폴리곤을 제외한 다른 도형이 그려지는 경우.
            if (shpstyle == 1 || shpstyle == 2)
            {
                if (start_center)
                {
                    int end_count;
                    try
                    {
                        end_count = ptColl.PointCount - 2;
                    }
                    catch
                    {
                        end_count = 0;
                    }
                    if (end_count >= 0)
                    {
                        start_draw_count = end_count;
                    }
                }
             
                start_center = true;
            }
        }

        //view_scale
        public double view_value(string scales)
        {
            double width = 0;

            // Any string other than "300" or "600", including null, gets the 1.875 width. The
            // three values keep the ratio of 0.625 per 300.
            if (scales == "300")
            {
                width = 0.625; //300m
            }

            else if (scales == "600")
            {
                width = 1.25; //600m
            }

            else
            {
                width = 1.875; //900m
            }

            return width;
        }

        /// <summary>
        /// Ground length spanned by 480 pixels: the extent width along its bottom edge, divided by
        /// the control width in pixels, times 480. For example, a 2000-unit extent on a 480-pixel
        /// control gives 2000, shown as "↔2km".
        /// </summary>
        private void View_Scale()
        {
            IPoint ip = new PointClass();

            IPoint ip2 = new PointClass();

            ip.X = mapControl1.Map.Envelope.MinX;
            ip.Y = mapControl1.Map.Envelope.MinY;
            ip2.X = mapControl1.Map.Envelope.MaxX;
            ip2.Y = mapControl1.Map.Envelope.MinY;

            // When CoordSelect is -1 or below, the lower-left to lower-right length comes from
            // CoordinateSystemClass.Distance. Otherwise a plain Euclidean formula is used.
            if (gpsConnect.CoordSelect <= -1)
            {
                double distance;
                double results;


                distance = CoordinateSystemClass.Distance(ip.X, ip.Y, ip2.X, ip2.Y);

                results = distance / Convert.ToDouble(mapControl1.Width) * 480;

                results = System.Math.Round(results, 2);

                // Values above 99 and up to 999 show as whole metres. Values of 1000 or more show
                // as kilometres with one decimal, while text still holds whole metres. All others,
                // including values between 999 and 1000 such as 999.5, show with one decimal in
                // metres.
                if (results <= 999 && results > 99)
                {
                    scale.Text = "↔" + System.Math.Round(results, 0).ToString() + "m";
                    text = System.Math.Round(results, 0).ToString();
                }

                else if (results >= 1000)
                {
                    scale.Text = "↔" + System.Math.Round(results / 1000, 1).ToString() + "km";
                    text = System.Math.Round(results, 0).ToString();
                }

                else
                {
                    scale.Text = "↔" + System.Math.Round(results, 1).ToString() + "m";
                    text = System.Math.Round(results, 1).ToString();
                }
            }

            else
            {
                double distance;
                double results;

                // Both Y terms use MinY, so the second square is zero and distance equals MaxX -
                // MinX.
                distance = Math.Pow((Math.Pow((mapControl1.Map.Envelope.MaxX - mapControl1.Map.Envelope.MinX), 2) + Math.Pow((mapControl1.Map.Envelope.MinY - mapControl1.Map.Envelope.MinY), 2)), 0.5);

                // If mapControl1.Width is 0, the division yields infinity and the kilometre branch
                // is taken.
                results = distance / Convert.ToDouble(mapControl1.Width) * 480;

                results = System.Math.Round(results, 2);

                if (results <= 999 && results > 99)
                {
                    scale.Text = "↔" + System.Math.Round(results, 0).ToString() + "m";
                    text = System.Math.Round(results, 0).ToString();
                }

                else if (results >= 1000)
                {
                    scale.Text = "↔" + System.Math.Round(results / 1000, 1).ToString() + "km";
                    text = System.Math.Round(results, 0).ToString();
                }

                else
                {
                    scale.Text = "↔" + System.Math.Round(results, 1).ToString() + "m";
                    text = System.Math.Round(results, 1).ToString();
                }
                
            }
        }

        /// <summary>
        /// Same computation as View_Scale and writes the same scale and text fields, so either
        /// method overwrites what the other set.
        /// </summary>
        private void View_Scale2()
        {
            IPoint ip = new PointClass();

            IPoint ip2 = new PointClass();

            ip.X = mapControl1.Map.Envelope.MinX;
            ip.Y = mapControl1.Map.Envelope.MinY;
            ip2.X = mapControl1.Map.Envelope.MaxX;
            ip2.Y = mapControl1.Map.Envelope.MinY;

            if (gpsConnect.CoordSelect <= -1)
            {
                double distance;
                double results;


                distance = CoordinateSystemClass.Distance(ip.X, ip.Y, ip2.X, ip2.Y);

                results = distance / Convert.ToDouble(mapControl1.Width) * 480;

                results = System.Math.Round(results, 2);

                if (results <= 999 && results > 99)
                {
                    scale.Text = "↔" + System.Math.Round(results, 0).ToString() + "m";
                    text = System.Math.Round(results, 0).ToString();
                }

                else if (results >= 1000)
                {
                    scale.Text = "↔" + System.Math.Round(results / 1000, 1).ToString() + "km";
                    text = System.Math.Round(results, 0).ToString();
                }

                else
                {
                    scale.Text = "↔" + System.Math.Round(results, 1).ToString() + "m";
                    text = System.Math.Round(results, 1).ToString();
                }

            }

            else
            {
                double distance;
                double results;

                distance = Math.Pow((Math.Pow((mapControl1.Map.Envelope.MaxX - mapControl1.Map.Envelope.MinX), 2) + Math.Pow((mapControl1.Map.Envelope.MinY - mapControl1.Map.Envelope.MinY), 2)), 0.5);

                results = distance / Convert.ToDouble(mapControl1.Width) * 480;

                results = System.Math.Round(results, 2);

                if (results <= 999 && results > 99)
                {
                    scale.Text = "↔" + System.Math.Round(results, 0).ToString() + "m";
                    text = System.Math.Round(results, 0).ToString();
                }

                else if (results >= 1000)
                {
                    scale.Text = "↔" + System.Math.Round(results / 1000, 1).ToString() + "km";
                    text = System.Math.Round(results, 0).ToString();
                }

                else
                {
                    scale.Text = "↔" + System.Math.Round(results, 1).ToString() + "m";
                    text = System.Math.Round(results, 1).ToString();
                }
            }
        }

        private void pictureBox20_Click(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// astr is ignored. The index comes from checkLay, which Layer_Setting_Click fills. "-1"
		/// clears the label field. A non-numeric checkLay or a null lyr throws, the exception is
		/// swallowed, and the previous index stays.
		/// </summary>
		public void setting(String astr)
		{
            //첫 번째 순서는 value 값이 숫자 이기 때문에 try~catch로 예외처리(문자형을 숫자형으로 바꾸어 클래스에 넣어줌)
            try
            {
                if (checkLay == "-1")
                {
                    lyr.LableFieldIndex = -1;
                }

                else
                {
                    lyr.LableFieldIndex = Convert.ToInt32(checkLay);
                }
            }

            catch
            {
            }
		}

        /// <summary>
        /// astr is ignored. The label field is always cleared, and any exception, such as a null
        /// lyr, is swallowed.
        /// </summary>
        public void setting2(String astr)
        {
            try
            {
                lyr.LableFieldIndex = -1;
            }

            catch
            {
            }
        }

        private void Layer_Setting_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so the layer, field, font, caption and scale values copied
            // below are read only after the dialog closes.
            FrmLayers layer = new FrmLayers(mapControl1, sc, mainindex);
            layer.ShowDialog();
            lyr = layer.lyr;
            fild = layer.field;

            mainindex = Convert.ToInt32(fild);
            // mainindex is stored back as text in checkLay so that setting() can later apply it as
            // the label field index.
            checkLay = Convert.ToString(this.mainindex);

            pont = layer.fons;
            Capition = layer.txtn;
            labelN = layer.scale;
            strfrm = labelN;

            View_Scale();

            // Clearing the selected feature and turning on label dodging before MapRefresh makes
            // the repaint use the new label settings.
            AppInfo.SelectedFeature = null;
            mapControl1.Map.LabelDodge = true;
            mapControl1.MapRefresh();
        }

        private void Draw_Object_Click(object sender, EventArgs e)
        {
            //레이어 선택이 되어 있지 않은 경우는 그림을 그릴 수 없도록 에러처리를 한다.
            IFeatureLayer pfeaturelayer = (IFeatureLayer)layerControlForCombox1.GetLayer();
            IFeatureClass featureclass;

            if (pfeaturelayer == null)
            {
                MessageBox.Show("레이어를 선택해 주세요");
                return;
            }

            //레이어가 진짜 레이어이고 shapefile로 만들어진 레이어인지 확인하는 절차
            else
            {
                // Layers whose names contain none of "_point", "_polyline" or "_polygon" get a
                // Yes/No warning. Only Yes lets drawing continue.
                if (pfeaturelayer.Name.IndexOf("_point") == -1 && pfeaturelayer.Name.IndexOf("_polyline") == -1 && pfeaturelayer.Name.IndexOf("_polygon") == -1)
                {
                    DialogResult result = MessageBox.Show("레이어가 배경 도면 일수도 있습니다. 그리기를 하겠습니까?", "경고", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (result == DialogResult.Yes)
                    {
                    }

                    else
                    {
                        return;
                    }
                }

                //레이어 확인 후 EditBegin 시작
                featureclass = (IFeatureClass)pfeaturelayer.Class;

                // Editing starts before the tool is chosen. Only point, polygon and polyline
                // layers get a tool.
                featureclass.BeginEdit();
            }

            ITool Tool = null;

            // 1 : Point, 4: Polygon, 3: Polyline 3개만 만들 수 있다.
            switch (pfeaturelayer.GeometryType)
            {
                case GeometryType.Point:
                    Tool = new ToolCreatePoint(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), layerControlForCombox1);
                    break;

                case GeometryType.Polygon:
                    Tool = new ToolCreatePolygon(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), layerControlForCombox1);
                    break;

                case GeometryType.Polyline:
                    Tool = new ToolCreatePolyline(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), layerControlForCombox1);
                    break;
            }

            if (Tool != null)
            {
                Tool.OnCreate(mapControl1);
                mapControl1.CurTool = Tool;
            }

            else
            {
                MessageBox.Show("도형의 형태를 선택해 주세요");
                return;
            }

            // SaveEdit runs as soon as the tool is installed, before any shape has been drawn with
            // it.
            featureclass.SaveEdit();
        }

        private void MapRefresh(object sender, EventArgs e)
        {
            mapControl1.MapRefresh();
        }

        public void Distance_MouseDown(object sender, MouseEventArgs e)
        {
            //마우스의 스크린 좌표값을 맵좌표로 바꾸어 준다.
            IPoint ipoint = mapControl1.PointToMapPoint(e.X, e.Y);

            // A two-click state machine on count. The first click stores the map point, and the
            // second shows the distance between the two points and resets count to 0.
            if (count == 0)
            {
                firstX = ipoint.X;
                firstY = ipoint.Y;
                count++;
            }

            else if (count == 1)
            {
                MessageBox.Show(CoordinateSystemClass.Distance(firstX, firstY, ipoint.X, ipoint.Y).ToString());
                count = 0;
            }
        }

        private void Distance_Click(object sender, EventArgs e)
        {
            mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_length;
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
            ITool Tool;
            // The measuring tool replaces the active tool, and the zoom button images are reset to
            // their normal state.
            Tool = new DistanceCLS(mapControl1, gpsConnect);
            Tool.OnCreate(mapControl1);
            mapControl1.CurTool = Tool;
        }

        private void Area_Calculator_Click(object sender, EventArgs e)
        {
            mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_area;
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
            ITool Tool;
            Tool = new Area_Polygon(mapControl1, gpsConnect);
            Tool.OnCreate(mapControl1);
            mapControl1.CurTool = Tool;
        }

        private void Sattellite_Click(object sender, EventArgs e)
        {
            aa2 = 0;

            // Acts as a toggle chosen by IsTracking. If tracking, it disconnects. If not, it tries
            // to connect.
            if (gpsConnect.IsTracking == true)  // 접속 되어 있는 경우
            {
                m_bConnection = gpsConnect.gps_Disconnect();
                Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                datwnd.label.Text = "GPS 연결 안됨";
                gps_start = false;

                // The thread stop, counter reset and button swap run only when gps_Disconnect
                // returns false. Tracking is marked off either way.
                if (!m_bConnection)
                {
                    gps_start = false;
                    wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\Disconnected.wav");
                    Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                  
                    BasicThread_Stop();
                    Sattellite_Num.Text = "0";
                    Gps_Connect.Enabled = true;
                    GPS_DisConnect.Enabled = false;

                    DatWnd_ADD_REMOVE();
                    
                }

                Sky_Plot.Enabled = false;
                gpsConnect.IsTracking = false;
                mapControl1.MapRefresh();
            }

            else    // 접속 되지 않은 경우
            {
                // A temporary "connecting" panel is placed at the top of the z-order. DoEvents
                // lets it paint before the blocking gps_Connect call below. The panel is hidden
                // afterward but stays in Controls.
                Panel pan = new Panel();
                Label label = new Label();
                label.Width = 150;
                label.Height = 27;
                label.BackColor = Color.FromArgb(255, 192, 192);
                label.Text = "GPS 연결중...";
                pan.Width = 150;
                pan.Height = 27;
                pan.Location = new Point(160, 150);
                pan.BackColor = Color.FromArgb(255, 192, 192);
                pan.Visible = true;
                pan.Controls.Add(label);         
                Controls.Add(pan);
                Controls.SetChildIndex(pan, 0);
                datwnd.label.Text = "GPS 연결중...";
                Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;

                Application.DoEvents();
    
                for (int i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(30);
                }

                m_bConnection = gpsConnect.gps_Connect();
                pan.Visible = false;
                
                if(m_bConnection)
                {
                    gps_start = true;

                    // On success the GPS worker starts only if a map has been loaded. gps_start is
                    // set either way.
                    if(map_load)
                        BasicThread_Start();
                    
                    wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\Connected.wav");

                    Sattellite_Click_Menu_State();

                }

                else
                {
                    Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                    datwnd.label.Text = "GPS 연결 실패";
                }
            }
            // Runs after both connect and disconnect, so checkNME always holds the receiver's
            // current NMEA mode.
            checkNME = gpsConnect.checkNMEA; //NMEA 체크 읽어오기
        }

        private void Gps_Connect_Click(object sender, EventArgs e)
        {
            // Both buttons call the same toggle, so each one flips the current connection state
            // rather than forcing connect or disconnect.
            Sattellite_Click(null, null);
        }

		private void GPS_DisConnect_Click(object sender, EventArgs e)
		{
            Sattellite_Click(null, null);
		}

        //기존의 GPS 스래드 처리 하는 곳
        #region gps_connection_point
        private void GPSConnection_Point_Function()
        {
            // Loops forever with a 100 ms sleep between passes. Every map change goes through
            // mapControl1.Invoke, so it can run off the UI thread. A pass does nothing while
            // LocalY holds no text.
            MapCenterAtEvent CenterEVENT = new MapCenterAtEvent(GPSConnection_Point_CenterAtEvent);
            MapDrawGPSPointEvent DrawEVENT = new MapDrawGPSPointEvent(OnMapDrawGPSPointEvent);
            MapClickGPSPointEvent ClickEVENT = new MapClickGPSPointEvent(OnMapClickGPSPointEvent);

            while (true)
            {
                //GPS 데이터가 잡히면 수행하도록 한다. 0622
                if (gpsConnect.LocalY != "")
                {
                    IPoint ptsrc = new PointClass();
                    IPoint ptdes = new PointClass();
                    // The stored screen position Click_X and Click_Y is turned into a map point on
                    // each pass.
                    IPoint ptmap = mapControl1.PointToMapPoint(Click_X, Click_Y);

                    ptsrc.X = gpsConnect.DLocalX;
                    ptsrc.Y = gpsConnect.DLocalY;
                    ptsrc.Z = gpsConnect.DLocalZ;
                    ptdes.X = ptmap.X;
                    ptdes.Y = ptmap.Y;

                    // With view_center_gps set, the map recenters on the GPS position when it
                    // leaves the extent. In that case ClickEVENT can run twice in one pass.
                    if (view_center_gps)
                    {
                        if (!mapControl1.IsMapPointInEnvelope(gpsConnect.DLocalX, gpsConnect.DLocalY))
                        {
                            mapControl1.Invoke(CenterEVENT, ptsrc);
                        }

                        if (!mapControl1.IsMapPointInEnvelope(ptmap.X, ptmap.Y))
                        {
                            mapControl1.Invoke(ClickEVENT);
                        }
                    }
                    mapControl1.Invoke(DrawEVENT);
                    mapControl1.Invoke(ClickEVENT);
                    
                }
                System.Threading.Thread.Sleep(Convert.ToInt32(100));
            }
        }

        /// <summary>
        /// Called through Invoke, so it sets the map center and repaints on the control's thread.
        /// </summary>
        private void GPSConnection_Point_CenterAtEvent(IPoint pt)
        {
            mapControl1.Map.CenterAt = pt;
            mapControl1.MapRefresh();
        }
        #endregion

        #region polyline_start2
        //이동 경로 그리기를 시작하는 코드
        NorteZa.Carto.IFeature featx;

        #region GPS POLYLINE 생성
        /// <summary>
        /// The track being recorded. GPS_Polyline_Function appends to it, and draw_memory reads its
        /// point count.
        /// </summary>
        NorteZa.Geometry.IPointCollection ptColl;
        public delegate void MapClearGeometryMemory();
        public delegate void MapClearSpot();
        public delegate void MapZoomInAtEvent(double x, double y);
        #endregion

        /// <summary>
        /// One call handles one GPS fix. The setup block runs only once, guarded by onlyone_start.
        /// It continues the selected feature's shape when continue_object is set and otherwise
        /// starts a new polyline.
        /// </summary>
        private void GPS_Polyline_Function()
        {
            checkSub = true; //측량 시작 true 변환(현 사용하지 않음)
            checkNME = gpsConnect.checkNMEA; //NMEA 체크 읽어오기
            start_thread_check = true; //스래드 시작 true로 변경

            if (!onlyone_start)
            {
                if (continue_object)
                {
                    continue_geo = AppInfo.SelectedFeature.Shape;
                    ptColl = (IPointCollection)continue_geo;
                }

                else
                    ptColl = new PolylineClass();

                CenterEvent = new MapCenterAtEvent(OnMapCenterAtEvent);
                DrawEvent = new MapDrawPointEvent(OnMapDrawPointEvent);
                ClickEvent = new MapClickGPSPointEvent(OnMapClickGPSPointEvent);
                onlyone_start = true;
            }

            // Locks on the form, so this body never overlaps other code holding the same lock. The
            // fix is skipped while gps_pause is set.
            lock (this)
            {
                if (!gps_pause)
                {
                    double PDx, PDy, PDz, angleX, angleY;
                    PDx = gpsConnect.DLocalX;
                    PDy = gpsConnect.DLocalY;
                    PDz = gpsConnect.DLocalZ;
                    angleX = PDx;
                    angleY = PDy;
                    int diff = 0;

                    string time = gpsConnect.GPSTime;

                    // 지우지 말것
                    if (checkNME == 0)
                    {

                        try
                        {
                            #region If NMEA : GGA Mode - time diff (diff = 1 sec)
                            // NMEA : GGA mode
                            string[] time1 = time.Split(' ');
                            // GGA text is read as space-separated tokens: token 1 is passed to
                            // timeAdd as its first argument and token 2 holds h:m:s.
                            string[] times = time1[2].Split(':');
                            int m;
                            if (count2 == 0)
                            {
                                m = timeAdd(time1[1], times[0], times[1], times[2]);
                                firest = m;
                                diff = 0;
                                count2++;
                            }

                            else if (count2 > 0)
                            {
                                m = timeAdd(time1[1], times[0], times[1], times[2]);

                                // diff is the timeAdd value of this fix minus the previous one,
                                // and it is 0 on the first fix. count2 and firest persist between
                                // calls, and any parse failure gives 0.
                                diff = m - firest;
                                firest = m;
                                count2++;
                            }
                            #endregion
                        }

                        catch
                        {
                            diff = 0;
                        }
                    }

                    else
                    {
                        #region If NMEA : RMC Mode - time diff (diff = 1 sec)
                        // NMEA : RMC mode
                        try
                        {
                            string[] time1 = time.Split(' ');
                            string[] times = time1[1].Split(':');
                            int m;
                            string TM;
                            TM = null;

                            // RMC hours get 9 added. Results under 12 are tagged "오전", and the
                            // rest have 12 subtracted and are tagged "오후". For example, hour 05
                            // becomes 14, which gives "오후" and 2.
                            times[0] = System.Convert.ToString(System.Convert.ToInt32(times[0]) + 9);

                            if (System.Convert.ToInt32(times[0]) < 12)
                            {
                                TM = "오전";
                            }

                            else
                            {
                                TM = "오후";
                                times[0] = System.Convert.ToString(System.Convert.ToInt32(times[0]) - 12);
                            }

                            m = timeAdd(TM, times[0], times[1], times[2]);
                            if (count2 == 0)
                            {
                                firest = m;
                                diff = 0;
                                count2++;
                            }

                            else if (count2 > 0)
                            {

                                diff = m - firest;
                                firest = m;
                                count2++;
                            }
                            #endregion
                        }

                        catch
                        {
                            diff = 0;
                        }

                    }

                    //정밀도(칼만필터 실행)
                    double tempx, tempy;
                    tempx = 0;
                    tempy = 0;

                    //EsimateAccuracy : GPS의 정확도
                    string EstimatedAccuracy = gpsConnect.EstimatedAccuracy;
                    // Accuracy text is cut at the first 'm' and parsed. This sits outside any try,
                    // so a non-numeric value throws out of the whole call.
                    string[] est = EstimatedAccuracy.Split('m');
                    double GetAccuracy = System.Convert.ToDouble(est[0]);   //정확도 값이다.
                    if (gpsConnect.CoordSelect <= -1)
                    {
                        double dtmpx, dtmpy;

                        dtmpx = 0;
                        dtmpy = 0;

                        // In this coordinate mode the values are multiplied by 10000 before
                        // filtering and divided back afterward. For example, 127.1234 is filtered
                        // as 1271234 and returned to the same scale.
                        dtmpx = PDx * 10000;
                        dtmpy = PDy * 10000;

                        KalmanFilter.GetKalmanFilter_CS(dtmpx, dtmpy, diff, 0, out tempx, out tempy);
                        PDx = tempx / 10000;
                        PDy = tempy / 10000;
                    }

                    else
                    {
                        KalmanFilter.GetKalmanFilter_CS(PDx, PDy, diff, 0, out tempx, out tempy);

                        string input_file_data;
                        input_file_data = angleX + "," + angleY + "," + tempx + "," + tempy + "," + diff + "," + GetAccuracy + "\r\n";
                        PDx = tempx;
                        PDy = tempy;
                    }

                    PoX = PDx;
                    PoY = PDy;

                    IEnvelope view_size = mapControl1.Map.Envelope;
                    double getMaxX = view_size.MaxX;
                    double getMaxY = view_size.MaxY;
                    double getMinX = view_size.MinX;
                    double getMinY = view_size.MinY;

                    // pointC alternates between 0 and 1, so consecutive fixes fill PPX1/PPY2 and
                    // PPX3/PPY4 in turn. var_count and speed are passed by reference, so
                    // GetCourseAndSpeed can overwrite the angle just computed.
                    if (pointC == 0)
                    {
                        PPX1 = PoX;
                        PPY2 = PoY;
                        var_count = RA.GetAngleByScreen(PPX1, PPY2, getMinX, getMaxY, getMaxX, getMaxY);

                        gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);


                        pointC = 1;
                    }

                    else if (pointC == 1)
                    {
                        PPX3 = PoX;
                        PPY4 = PoY;
                        var_count = RA.GetAngleByScreen(PPX3, PPY4, getMinX, getMaxY, getMaxX, getMaxY);

                        gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);

                        pointC = 0;
                    }

                    IPoint new_ipoint = new PointClass();
                    IPoint view_ipoint = new PointClass();

                    if (offset_mode)
                    {
                        // The angle from the previous fix (first_coordX/Y) to this one selects the
                        // offset. The laser or manual DX/DY that GetLineOffSet leaves behind is
                        // then added to the point.
                        double gps_data = GetDeg2(PDx, PDy, first_coordX, first_coordY);

                        gpsConnect.GetLineOffSet(gps_data, Convert.ToDouble(gpsConnect.MANUALLINEHORIZONTAL), Convert.ToDouble(gpsConnect.MANUALLINEVERTICAL));

                        if (gpsConnect.OFFSETLASER)
                        {
                            line_offset_X = gpsConnect.LASERDX;
                            line_offset_Y = gpsConnect.LASERDY;
                        }

                        else
                        {
                            line_offset_X = gpsConnect.MAN_LINE_DX;
                            line_offset_Y = gpsConnect.MAN_LINE_DY;
                        }

                        // Both branches compute the same offset point, so polyline_count does not
                        // change the coordinates here.
                        if (!polyline_count)
                        {
                            new_ipoint.X = PDx + line_offset_X;
                            new_ipoint.Y = PDy + line_offset_Y;
                            new_ipoint.Z = PDz + (antenna);
                        }

                        else
                        {
                            new_ipoint.X = PDx + line_offset_X;
                            new_ipoint.Y = PDy + line_offset_Y;
                            new_ipoint.Z = PDz + (antenna);
                        }
                        first_coordX = PDx;
                        first_coordY = PDy;

                        new_ipoint.Z = PDz + (antenna);
                    }

                    else
                    {
                        line_offset_X = 0;
                        line_offset_Y = 0;

                        new_ipoint.X = PDx;
                        new_ipoint.Y = PDy;
                        new_ipoint.Z = PDz + (antenna);
                    }
                    

                    // A point is dropped when X or Y truncates to 0, for example X = 0.7.
                    if ((int)new_ipoint.X != 0 && (int)new_ipoint.Y != 0)
                    {
                        // The first three points go only into ptColl. From the fourth on, each
                        // point is also appended to feat through IFeature2.
                        if (ptColl.PointCount < 3)
                        {
                            ptColl.AddPoint(new_ipoint);
                        }

                        else
                        {
                            ptColl.AddPoint(new_ipoint);
                            feat2 = feat as IFeature2;
                            feat2.AddPoint(new_ipoint.X, new_ipoint.Y, new_ipoint.Z);
                        }
                    }
                    // While MAPR is set the map recenters on every fix, and exceptions from that
                    // Invoke are swallowed.
                    if(MAPR)
                    {
                        try
                        {
                            mapControl1.Invoke(CenterEvent, new_ipoint);
                        }

                        catch
                        {
                        }

                    }
                    
                    if (view_center_gps)
                    {
                        if (!mapControl1.IsMapPointInEnvelope(PDx, PDy))
                        {
                            mapControl1.Invoke(CenterEvent, new_ipoint);
                        }

                        mapControl1.Invoke(ClickEvent);
                    }       
                    
                    // polyline_count is cleared after the first fix it is seen on.
                    if (polyline_count)
                    {
                        polyline_count = false;
                    }
                    
                    mapControl1.Invoke(DrawEvent, new_ipoint, "polyline");
                    mapControl1.Invoke(ClickEvent);
                }

                // Set on every call, even when the fix was skipped because of gps_pause.
                start_th = true;
            }
        }
        #endregion

        private void Quick_quick_mark_Click(object sender, EventArgs e)
        {
            quickmark_mode = true;
            check_P = false;
            // Quick marks are refused while the map is rotating. Otherwise GPS is paused, the
            // rotation, clear and grid buttons are disabled, a survey and an edit session are
            // started, and survey pause is triggered.
            if(MAPR)
            {
                MessageBox.Show(" Map 회전 중에는 퀵 마크를 취득 할 수 없습니다");
            }

            else
            {
                loging_start = true;
                gps_pause = true;

                MapRotation.Enabled = false;
                MapClear.Enabled = false;
                GridView.Enabled = false;

                Survey_Start_Func();
                Edit_Begin_Start_Shp1();

                gpsConnect.PauseFeature();

                Quick_Pause_Survey_Click(null, null);
            }
        }

        private void Quick_quickmark_stop()
        {
            // Any exception from aborting the GPS thread is swallowed, so the stop sequence always
            // continues.
            if (GPStd != null)
            {
                try
                {
                    GPStd.Abort();
                }

                catch
                {

                }
            }

            Quick_Start_Survey.Enabled = true;
            Quick_Continue_Start.Enabled = true;
            Quick_quick_mark.Enabled = true;
            Quick_Memo.Enabled = true;

            Survey_Start.Enabled = true;
            Survey_Pause.Enabled = false;
            Survey_Stop.Enabled = false;
            Layer_Remove.Enabled = true;
            BackMapOpen.Enabled = true;
           
            // 정지를 하면 모든 데이터가 그린다.
            arra_ipoint = new PointClass[draw_point_point.Count];
            
            // feat_name_count is never incremented in the loop, so field 0 of every created
            // feature gets 0. Only feat_id advances.
            feat_name_count = 0;

            string GTT = gpsConnect.GPSTime;

            for (int n = 0; n < draw_point_point.Count; n++)
            {
                // Each buffered point in draw_point_point becomes a new feature in the layer
                // selected in layerControlForCombox1. Its coordinates are copied into a fresh
                // PointClass before being set as the shape.
                feat = ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).CreateFeature();
                arra_ipoint[n] = draw_point_point[n];
                IPoint tmpipoint = new PointClass();
                tmpipoint.X = arra_ipoint[n].X;
                tmpipoint.Y = arra_ipoint[n].Y;
                tmpipoint.Z = arra_ipoint[n].Z;
                feat_id++;
                feat.SetValue(0, feat_name_count);
                feat.SetValue(1, feat_name);

                feat.SetValue(2, feat_memo);
                // GTT is passed by reference on every pass, so each feature gets the value left by
                // the previous conversion.
                Convert_GPS_Time(ref GTT);
        
                try
                {
                    // Fields 4 and 5 are written inside a try, so layers without them still save
                    // the feature.
                    feat.SetValue(4, "hiker-icon");
                    feat.SetValue(5, GTT);
                }

                catch (Exception)
                {
                }

                feat.Shape = tmpipoint;
                feat.Save();
            }

            // The worker restarts, and the edits are saved and then compacted only after all
            // features are written.
            feat_name_count = 0;
            BasicThread_Start();
            ((IFeatureClass)layerControlForCombox1.GetLayer().Class).SaveEdit();
            ((IFeatureClass)layerControlForCombox1.GetLayer().Class).Compress();
        }
	}
}
