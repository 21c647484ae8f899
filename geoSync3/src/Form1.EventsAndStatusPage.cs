/*
 * Holds the form-wide static state (flags, counters, click coordinates, navigation points) that
 * the rest of Form1 reads and writes, along with the code that draws map overlays and fills the
 * status window. Each AfterMapRefresh handler repeats one drawing sequence. Depending on
 * shpstyle_draw and shpstyle, it draws the shape being collected (0 point, 1 line, 2 polygon) and
 * a location image at the last collected vertex. It then draws the arrow polygon or the distance
 * line, and finally calls navigation_draw2, click_draw and optionally View_Scale. update_CAMERAUSE
 * fills the datwnd labels for whichever page the static datwnd_type selects. A layer-visibility
 * change forces a full map refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace geoSync3
{
	/// <summary>
	/// Form1에 대한 요약 설명입니다.
	/// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region delegates
        /// <summary>
        /// Delegate signatures for map actions: one passes the clicked map point and one, the GPS
        /// variant, takes no arguments.
        /// </summary>
        private delegate void MapClickPointEvent(NorteZa.Geometry.IPoint ipoint);
        private delegate void MapClickGPSPointEvent();

        /// <summary>
        /// Signature for centring the map on a given point.
        /// </summary>
        private delegate void MapCenterAtEvent(NorteZa.Geometry.IPoint pt);

        /// <summary>
        /// Signature for drawing a point with a style string; the GPS variant below takes no
        /// arguments.
        /// </summary>
        private delegate void MapDrawPointEvent(NorteZa.Geometry.IPoint pt, string shp_style);
        private delegate void MapDrawGPSPointEvent();

        private delegate void MenuStateEvent();
        #endregion

        #region structures
        /// <summary>
        /// Sequential layout keeps the two uint fields in declared order, store size first and free
        /// size second, so the struct matches a native structure laid out the same way when
        /// marshalled.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct STORE_INFORMATION
        {
            /// <summary>
            /// 32-bit unsigned, so each size ranges from 0 to 4,294,967,295.
            /// </summary>
            public uint dwStoreSize;
            public uint dwFreeSize;
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Every field in this region is static, so it is shared by all Form1 instances and by any
        /// code that names Form1.Field; update_CAMERAUSE, for example, reads Form1.datwnd_type and
        /// Form1.feat_name_count.
        /// </summary>
        public static string ProjectName = null;
        public static string RGB = null;
        public static int rotvalue = 0;
        public static string PontS = null;
        public static string lineS = null;
        public static bool checkDlg = false;
        public static bool check_Grid = false;

        /// <summary>
        /// Integer and double click coordinate pairs, all starting at zero.
        /// </summary>
        public static int Click_X = 0;
        public static int Click_Y = 0;
        public static double Clicks_X = 0.0;
        public static double Clicks_Y = 0.0;
        public static bool checkpoint = false;

        #region shp파일관련
        /// <summary>
        /// When false, update_CAMERAUSE page 4 shows "사용 안함" and skips every navigation update;
        /// when true, it runs them.
        /// </summary>
        public static bool nav_sw = false; 
        /// <summary>
        /// Selects between the two branches of page 4 in update_CAMERAUSE; it starts as true.
        /// </summary>
        public static bool xysearch_sw = true; 
        public static bool nav_style_XY = true; 
        public static bool start_navi = false;
        public static bool map_search = false;
        
        /// <summary>
        /// update_CAMERAUSE page 2 derives feature_count as this value minus one when it is
        /// positive: 5 gives 4, and 0 stays 0.
        /// </summary>
        public static int feat_name_count = 0;
        public static int feat_polyline_count = 0;
        public static int feat_polygon_count = 0;
        public static int feat_point_count = 0;
        
        /// <summary>
        /// Chooses the page that update_CAMERAUSE fills, from 1 to 8, starting at 1 (the GPS page);
        /// any other value leaves every label as it was.
        /// </summary>
        public static int datwnd_type = 1;
        public static int shp_speed = 10;
        #endregion

        #region arrow

        /// <summary>
        /// Read by every AfterMapRefresh handler: checkA draws the arrow polygon arrP, otherwise
        /// checkD draws the line DisP, so checkA wins when both are true.
        /// </summary>
        public static bool checkA = false;
        public static bool checkD = false;

        #endregion


        public static bool gps_start = false;
        public static bool stop_sw = false;

        public static string project_filename = "";

        public static bool sscheck = false;
        public static bool managermode = true;


        public static bool check = true;
        public static int counc = 0;
        #endregion

        public static bool Popen = false;

        public static bool create_new_layer = false;
        public static bool loging_start = false;
        public static bool continue_object = false;
        public static int continue_layer = 0;

        /// <summary>
        /// Created at startup so callers can add points without a null check; being static, the one
        /// list is shared across instances.
        /// </summary>
        public static List<string> nav_point = new List<string>();
        public static int naviCount=0;

        public static bool NaviCheck = false;
        public static bool checkLayer = false;

        public static bool check_pi = false;
        public static bool camcomplete = false;

        public static bool checkPoints = false;

        /// <summary>
        /// Starts as a new point object rather than null, so it can be read before anything assigns
        /// it.
        /// </summary>
        public static NorteZa.Geometry.IPoint PO = new NorteZa.Geometry.PointClass();

        public static bool OKE = false;

        /// <summary>
        /// Stays null until other code assigns a centre point.
        /// </summary>
        public static NorteZa.Geometry.IPoint _pointMapAngleCenter = null;
        public static bool MAPR = false;
        public static int countA = 0;

        #region shp파일 수신 맵 그리기
        /// <summary>
        /// Runs after a map refresh and paints overlays on top of the map. With shpstyle_draw set,
        /// style 0 marks the first entry of draw_point_point. Styles 1 and 2 place the location
        /// image at the last vertex of ptColl, shifted by line_offset_X/Y, and draw pts as a red
        /// line (1) or a red outline filled yellow-green (2). In every case the arrow or distance
        /// overlay follows, then the navigation, click and scale drawing.
        /// </summary>
        private void mapControl1_AfterMapRefresh_2(NorteZa.MapControls.MapEventArgs e)
        {
            if (shpstyle_draw)
            {
                System.Drawing.Point Pos;
                // This yellow-green brush fills the polygon only in style 2.
                System.Drawing.Brush Brshs = new System.Drawing.SolidBrush(System.Drawing.Color.YellowGreen);
                int i;

                if (shpstyle == 0)
                {
                    mapControl1.Refresh();

                    i = 0;
                   
                    // Any exception in the lookup and mapping, such as an empty draw_point_point,
                    // is swallowed, so the marker is skipped and the arrow, navigation and click
                    // drawing still run.
                    try
                    {
                        // MappingPoint is called twice with the same arguments, once to take X and
                        // once to take Y.
                        Pos = mapControl1.MapToScreen(MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).X, MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).Y);

                        // A 7×7 square offset by 3 is centred on the point: Pos (100, 50) gives a
                        // rectangle from x 97 to 103 and y 47 to 53.
                        mapControl1.DrawPoint(new System.Drawing.Pen(Color.Red), new System.Drawing.SolidBrush(Color.Red), new Rectangle(Pos.X - 3, Pos.Y - 3, 7, 7));
                    }
                    catch { }
                    
                    // Set on every style-0 redraw, whether or not the marker was drawn.
                    start_th = true;

                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        // In style 0, DisP passes through MappingPoints before drawing, while the
                        // style 1 and 2 branches pass DisP directly.
                        mapControl1.DrawLine(Pn, MappingPoints(DisP));
                    }


                }

                // This is a plain if, not an else-if, so after the style-0 branch this chain is
                // still tested and matches nothing.
                if (shpstyle == 1)
                {
                    if (debug_count2 == 15)
                    {
                        int dubug_gg_int = 1;
                        dubug_gg_int++;
                    }
                    // Counts style-1 redraws.
                    debug_count2++;

                    // Uses index PointCount - 1, so ptColl must hold at least one point; unlike
                    // style 0, no try block guards this branch. The line offsets are subtracted
                    // before mapping.
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    // The 30×30 image is drawn from Pos minus 15 so it is centred on the vertex:
                    // Pos (200, 120) gives a top-left corner of (185, 105).
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    // The whole collected line pts is drawn in red, after the location image.
                    mapControl1.DrawLine(new System.Drawing.Pen(Color.Red), MappingPoints(pts));


                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, DisP);
                    }
                }
                else if (shpstyle == 2)
                {
                    // Same vertex lookup as style 1, with the same need for at least one point in
                    // ptColl.
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    // The polygon closes pts and fills it with the yellow-green brush under a red
                    // outline.
                    mapControl1.DrawPolygon(new System.Drawing.Pen(Color.Red), Brshs, MappingPoints(pts));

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
                // With no shape being drawn, only the arrow polygon or distance line is painted.
                if (checkA)
                {
                    mapControl1.DrawPolygon(Pn, Br, arrP);
                }
                else if (checkD)
                {
                    mapControl1.DrawLine(Pn, DisP);
                }
            }
            
            // These three steps run after every branch, in this order: navigation drawing, then
            // the click marker, then the scale when view_scale is set.
            navigation_draw2();

            click_draw();

            if (view_scale)
                View_Scale();
        }




        #endregion

        /// <summary>
        /// Forwards to the quick-pause handler with a null sender and null event args, so that
        /// handler must not rely on either.
        /// </summary>
        private void Survey_Pause_Click(object sender, EventArgs e)
        {
            Quick_Pause_Survey_Click(null, null);
        }

        private void mapControl1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// An NMEA device goes straight to RTK settings. Any other device needs the VRS option
        /// enabled: it opens VRS setup if so, otherwise it shows a message asking the user to tick
        /// VRS usage in the GPS settings.
        /// </summary>
        private void menuItem12_Click_1(object sender, EventArgs e)
        {
            if (gpsConnect.DEVICES == "NMEA")
            {
                gpsConnect.RTK_Setting();
            }
            else
            {
                if (gpsConnect.VRSCHECK)
                {
                    gpsConnect.SetVRS();
                }
                else
                {
                    MessageBox.Show("GPS 설정에서 VRS 사용 체크를 해주세요");
                }
            }
        }
        #region 메뉴 상태 이벤트
        /// <summary>
        /// 디스플레이 메뉴 표시 상황 표시
        /// </summary>
        private delegate void del_datwnd();

        private delegate void gpsconnectt();

        private delegate void sat_datwnd();

        private delegate void dele_Zoom_In_Quick();

        /// <summary>
        /// Writes captions and values into the datwnd labels for the page chosen by
        /// Form1.datwnd_type. A page sets only some labels, and the others keep whatever text an
        /// earlier call left, so switching pages can leave old text in untouched labels.
        /// </summary>
        public void update_CAMERAUSE()
        {
            if (Form1.datwnd_type == 1)
            {
                datwnd.label.Text = "GPS ";

                datwnd.label1.Text = "PDOP: ";

                datwnd.label2.Text = "위성수: ";

                datwnd.label3.Text = "" + "수평오차: ";

                // The correction text is taken from the first flag that is true, in the order
                // SBAS, BEACON, vrsCheck and then checkNtrip; within the vrsCheck case, VRSStatus
                // equal to "?" selects the second value.
                string CecorrectionUsed = "";

                if (this.gpsConnect.SBAS)
                {
                    CecorrectionUsed = "";
                }
                else if (this.gpsConnect.BEACON)
                {
                    CecorrectionUsed = "";
                }
                else if (this.gpsConnect.vrsCheck)
                {
                    if (this.gpsConnect.VRSStatus != "?")
                    {
                        CecorrectionUsed = " ";
                    }
                    else
                    {
                        CecorrectionUsed = "";
                    }
                }

                else if (this.gpsConnect.checkNtrip)
                {
                    CecorrectionUsed = "";
                }

                else
                    CecorrectionUsed = "";
                // label7 is set on both paths, whichever way GLONASS is set.
                if (this.gpsConnect.GLONASS)
                    datwnd.label7.Text = "";
                else if (!this.gpsConnect.GLONASS)
                    datwnd.label7.Text = "";

                datwnd.label4.Text = "" + CecorrectionUsed;

                // With NTRIP on, label5 loses its real-time correction caption; label6 gets the
                // Interval caption either way.
                if (this.gpsConnect.checkNtrip)
                {
                    datwnd.label5.Text = "";

                    datwnd.label6.Text = "" + "Interval: ";

                }
                else
                {
                    datwnd.label5.Text = "" + "실시간 보정: ";

                    datwnd.label6.Text = "" + "Interval: ";

                }
                    }
                else if (Form1.datwnd_type == 2)
                {
                    // Page 2 shows the project name, the total-point and feature captions, and
                    // computes feature_count from feat_name_count.
                    datwnd.label1.Text = ProjectName;
                    datwnd.label2.Text = "" + "총 포인트 : ";

                    int feature_count = 0;
                    if (Form1.feat_name_count > 0)
                        feature_count = Form1.feat_name_count - 1;

                    datwnd.label3.Text = "" + "Feature : ";

                    if (feature_start)
                        datwnd.label4.Text = "" + "Feature : ";
                    else
                        datwnd.label4.Text = "" + "Feature : ";

                }
                else if (Form1.datwnd_type == 3)
                {
                    // Page 3 writes labels only in offset mode; otherwise the page keeps its
                    // previous text.
                    if (this.offset_mode)
                    {
                        // Laser offsets show the laser azimuth and horizontal distance, and this
                        // path does not set label3 or label7, so those keep earlier text. Manual
                        // offsets show the manual azimuth plus separate horizontal and vertical
                        // values for point and for line/area offsets.
                        if (this.gpsConnect.OFFSETLASER)
                        {
                            datwnd.label.Text = "■ 점 Offset";
                            datwnd.label1.Text = "" + "방위각: " + this.gpsConnect.LASERAZIMUTH + "º";
                            datwnd.label2.Text = "" + "거  리: " + this.gpsConnect.LASERHDISTANCE + "m";
                            datwnd.label4.Text = "■ 선/면 Offset";
                            string direction = "";
                            // OFFSETDIRECT true shows the right side (오른쪽), false the left side
                            // (왼쪽).
                            if (this.gpsConnect.OFFSETDIRECT)
                                direction = "오른쪽";
                            else
                                direction = "왼쪽";

                            datwnd.label5.Text = direction;
                            datwnd.label6.Text = "" + "거   리: " + this.gpsConnect.LASERHDISTANCE + "m";
                        }
                        else
                        {
                            datwnd.label.Text = "■ 점 Offset";
                            datwnd.label1.Text = "" + "방위각: " + this.gpsConnect.MANUALAZIMUTH + "º";
                            datwnd.label2.Text = "" + "수평(H): " + this.gpsConnect.MANUALHORIZONTAL + "m";
                            datwnd.label3.Text = "" + "수직(V): " + this.gpsConnect.MANUALVERTICAL + "m";
                            datwnd.label4.Text = "■ 선/면 Offset";
                            string direction = "";
                            if (this.gpsConnect.OFFSETDIRECT)
                                direction = "오른쪽";
                            else
                                direction = "왼쪽";

                            datwnd.label5.Text = direction;
                            datwnd.label6.Text = "" + "수평(H): " + this.gpsConnect.MANUALLINEHORIZONTAL + "m";
                            datwnd.label7.Text = "" + "수직(V): " + this.gpsConnect.MANUALLINEVERTICAL + "m";
                        }
                    }

                }
                else if (Form1.datwnd_type == 4)
                {
                    if (!Form1.nav_sw)
                        datwnd.label.Text = "사용 안함";
                    else
                    {
                        datwnd.label.Text = "사용 중";
                      
                        // Passes the GPS course and speed to the navigation control before the
                        // heading is recomputed below.
                        navigation1.SetVelocity(Convert.ToDouble(gpsConnect.COURSE), Convert.ToDouble(gpsConnect.SPEED));

                        // str_arr holds the text of triangle_degree from before this call
                        // recomputes it, split at '.', so str_arr[0] is its whole-number part:
                        // 123.45 gives "123". The split follows the current culture's number text,
                        // so with a comma separator the whole string stays in str_arr[0].
                        string dummy_deg = triangle_degree.ToString();

                        string[] str_arr = dummy_deg.Split('.');
                        if (xysearch_sw)
                        {
                            // With navistyle on, triangle_degree is recomputed from the target
                            // (nav_X, nav_Y) and the current local position, and label1 shows
                            // label_deg. Otherwise the angle is only computed into a local and
                            // label1 shows the earlier whole degrees.
                            if (navistyle)
                            {
                                triangle_degree = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);
                                datwnd.label1.Text = "방위각: " + label_deg + "º";
                                datwnd.label2.Text = label_string_deg;
                            }
                            else
                            {
                                double deg = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);

                                datwnd.label1.Text = "방위각: " + str_arr[0] + "º";
                                datwnd.label2.Text = label_string_deg;
                            }

                        }
                        else
                        {
                            if (navistyle)
                            {
                                triangle_degree = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);

                                datwnd.label1.Text = "방위각: " + label_deg + "º";
                                datwnd.label2.Text = label_string_deg;
                            }
                            else
                            {
                                double deg = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);

                                datwnd.label1.Text = "방위각: " + str_arr[0] + "º";
                                datwnd.label2.Text = label_string_deg;
                            }
                        }



                        // The compass gets course and speed only in this style; the other style
                        // derives a head-up angle from the previous and current positions instead.
                        if (navistyle == true)
                        {
                            navigation1.ChoosingNaviStyle(triangle_degree, navistyle);
                            naviCompass1.SetVelocity(Convert.ToDouble(gpsConnect.COURSE), Convert.ToDouble(gpsConnect.SPEED));
                        }
                        else if (navistyle == false)
                        {     
                         
                            double LocalX = Convert.ToDouble(gpsConnect.LocalX);
                            double LocalY = Convert.ToDouble(gpsConnect.LocalY);

                            try
                            {

                                // Any exception leaves triangle_degree at its previous value,
                                // which is still passed on below.
                                triangle_degree = GetHeadUpDegree(LocalX, LocalY, pre_pointX, pre_pointY, nav_X, nav_Y);                               
                            }
                            catch (Exception)
                            {
                            }

                            navigation1.ChoosingNaviStyle(triangle_degree, navistyle);

                            try
                            {
                                // The current fix becomes the previous point only after the
                                // head-up angle is computed, so the next call measures from this
                                // position; swapping the order would pass the same point twice.
                                pre_pointX = LocalX;
                                pre_pointY = LocalY;
                            }
                            catch (Exception)
                            {
                            }
                            
                        }
                        try
                        {


                            datwnd.label3.Text = "거리 : ";
                        }
                        catch (Exception)
                        {
                        }
                    }

                }

                else if (Form1.datwnd_type == 5)
                {
                    // Page 5 sets captions for internal memory, receiver battery and PDA battery.
                    datwnd.label1.Text = "내장메모리: ";

                    datwnd.label.Text = "수신기배터리: ";

                    datwnd.label4.Text = "PDA배터리: ";       
                }

                else if (Form1.datwnd_type == 6)
                {

                    // Page 6 shows WGS84 latitude, longitude and altitude captions and a caption
                    // for the selected point's position.
                    datwnd.label.Text = "WGS84 ";
                    datwnd.label1.Text = "위도: ";
                    datwnd.label2.Text = "경도: ";
                    try
                    {
                        datwnd.label3.Text = "고도: ";
                    }
                    catch { }
                    datwnd.label4.Text = "선택된 포인트 위치";
                }
                else if (Form1.datwnd_type == 7)
                {
                    // Page 7 writes its X/Y/Z captions only when CoordSelect is zero or above; -1
                    // leaves the page unchanged.
                    if (gpsConnect.CoordSelect > -1)
                    {
                        datwnd.label1.Text = "X(E): ";

                        datwnd.label2.Text = "Y(N): ";
                        try
                        {
                            datwnd.label3.Text = "Z(H): ";
                        }
                        catch { }
                    }
                }
                else if (Form1.datwnd_type == 8)
                {
                    // Page 8 titles the window MGRS and blanks labels 2 to 7; label1 is not
                    // touched.
                    datwnd.label.Text = "MGRS";
                    datwnd.label2.Text = "";
                    datwnd.label3.Text = "";
                    datwnd.label4.Text = "";
                    datwnd.label5.Text = "";
                    datwnd.label6.Text = "";
                    datwnd.label7.Text = "";

                }
            }
        #endregion

        #region offset 표시 부분
        /// <summary>
        /// Runs the same drawing sequence as mapControl1_AfterMapRefresh_2, step for step. A change
        /// to the overlay order or to a style branch here applies only to this handler, so _2, _4
        /// and _5 need the same change to stay alike.
        /// </summary>
        private void mapControl1_AfterMapRefresh_3(NorteZa.MapControls.MapEventArgs e)
        {
            if (shpstyle_draw)
            {
                System.Drawing.Point Pos;
                System.Drawing.Brush Brshs = new System.Drawing.SolidBrush(System.Drawing.Color.YellowGreen);
                int i;

                if (shpstyle == 0)
                {
                    mapControl1.Refresh();

                    i = 0;

                    try
                    {
                        // As in the other handlers, only the first entry of draw_point_point is
                        // marked, and any failure is swallowed.
                        Pos = mapControl1.MapToScreen(MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).X, MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).Y);

                        mapControl1.DrawPoint(new System.Drawing.Pen(Color.Red), new System.Drawing.SolidBrush(Color.Red), new Rectangle(Pos.X - 3, Pos.Y - 3, 7, 7));
                    }
                    catch { }

                    start_th = true;

                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, MappingPoints(DisP));
                    }


                }

                if (shpstyle == 1)
                {
                    if (debug_count2 == 15)
                    {
                        int dubug_gg_int = 1;
                        dubug_gg_int++;
                    }
                    debug_count2++;

                    // Requires ptColl to hold at least one point, since no try block guards the
                    // PointCount - 1 index.
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawLine(new System.Drawing.Pen(Color.Red), MappingPoints(pts));


                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, DisP);
                    }
                }
                else if (shpstyle == 2)
                {
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawPolygon(new System.Drawing.Pen(Color.Red), Brshs, MappingPoints(pts));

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
            
            // Navigation, click marker and optional scale are drawn last, whatever the shape
            // style.
            navigation_draw2();

            click_draw();

            if (view_scale)
                View_Scale();
      
        }
 
        #endregion
        private void layerControlForCombox1_LayerControlEvent(object sender, NorteZa.MapControls.LayerControlEventArgs e)
        {
            
        }

        #region shp파일 수신 맵 그리기
        /// <summary>
        /// Same drawing sequence as the other AfterMapRefresh handlers: the shape for shpstyle,
        /// then the arrow or distance overlay, then navigation, click and scale.
        /// </summary>
        private void mapControl1_AfterMapRefresh_4(NorteZa.MapControls.MapEventArgs e)
        {
            if (shpstyle_draw)
            {
                System.Drawing.Point Pos;
                System.Drawing.Brush Brshs = new System.Drawing.SolidBrush(System.Drawing.Color.YellowGreen);
                int i;

                if (shpstyle == 0)
                {
                    mapControl1.Refresh();

                    i = 0;

                    try
                    {
                        Pos = mapControl1.MapToScreen(MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).X, MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).Y);

                        mapControl1.DrawPoint(new System.Drawing.Pen(Color.Red), new System.Drawing.SolidBrush(Color.Red), new Rectangle(Pos.X - 3, Pos.Y - 3, 7, 7));
                    }
                    catch { }

                    start_th = true;

                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, MappingPoints(DisP));
                    }


                }

                if (shpstyle == 1)
                {
                    if (debug_count2 == 15)
                    {
                        int dubug_gg_int = 1;
                        dubug_gg_int++;
                    }
                    debug_count2++;

                    // The location image is centred on the last vertex of ptColl, less
                    // line_offset_X and line_offset_Y.
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawLine(new System.Drawing.Pen(Color.Red), MappingPoints(pts));


                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, DisP);
                    }
                }
                else if (shpstyle == 2)
                {
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawPolygon(new System.Drawing.Pen(Color.Red), Brshs, MappingPoints(pts));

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
                // With shpstyle_draw off, only the arrow polygon or distance line is drawn before
                // the shared final steps.
                if(checkA)
                {
                    mapControl1.DrawPolygon(Pn,Br,arrP);
                }
                else if(checkD)
                {
                    mapControl1.DrawLine(Pn,DisP);
                }
            }

            navigation_draw2();

            click_draw();

            if (view_scale)
                View_Scale();
        }
        #endregion

        /// <summary>
        /// Any other layer action is ignored here.
        /// </summary>
        private void layerControlForCombox1_LayerControlEvent_1(object sender, NorteZa.MapControls.LayerControlEventArgs e)
        {
            // A layer shown or hidden needs a full map refresh, so the overlays are
            // drawn again on the new view.
            if (e.Action == NorteZa.MapControls.LayerControlAction.LayerVisibleChanged)
                mapControl1.MapRefresh();

        }

        #region shp파일 수신 맵 그리기
        /// <summary>
        /// Same drawing sequence as the other AfterMapRefresh handlers, including the style-0
        /// Refresh call and the swallowed error when draw_point_point has no first entry.
        /// </summary>
        private void mapControl1_AfterMapRefresh_5(NorteZa.MapControls.MapEventArgs e)
        {
            
            if (shpstyle_draw)
            {
                System.Drawing.Point Pos;
                System.Drawing.Brush Brshs = new System.Drawing.SolidBrush(System.Drawing.Color.YellowGreen);
                int i;

                if (shpstyle == 0)
                {
                    mapControl1.Refresh();

                    i = 0;

                    try
                    {
                        Pos = mapControl1.MapToScreen(MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).X, MappingPoint((draw_point_point[i]).X, (draw_point_point[i]).Y).Y);

                        mapControl1.DrawPoint(new System.Drawing.Pen(Color.Red), new System.Drawing.SolidBrush(Color.Red), new Rectangle(Pos.X - 3, Pos.Y - 3, 7, 7));
                    }
                    catch { }

                    start_th = true;

                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, MappingPoints(DisP));
                    }


                }

                if (shpstyle == 1)
                {
                    if (debug_count2 == 15)
                    {
                        int dubug_gg_int = 1;
                        dubug_gg_int++;
                    }
                    debug_count2++;

                    // Styles 1 and 2 both take their marker position from the last vertex of
                    // ptColl, so ptColl must not be empty while shpstyle_draw is set.
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawLine(new System.Drawing.Pen(Color.Red), MappingPoints(pts));


                    if (checkA)
                    {
                        mapControl1.DrawPolygon(Pn, Br, arrP);
                    }
                    else if (checkD)
                    {
                        mapControl1.DrawLine(Pn, DisP);
                    }
                }
                else if (shpstyle == 2)
                {
                    NorteZa.Carto.POINTD Poss = this.MappingPoint((ptColl.GetPoint((ptColl.PointCount - 1)).X) - line_offset_X, (ptColl.GetPoint((ptColl.PointCount - 1)).Y) - line_offset_Y);

                    Pos = mapControl1.MapToScreen(Poss.X, Poss.Y);
                    mapControl1.DrawImage(locationimage, Pos.X - 15, Pos.Y - 15, 30, 30, System.Drawing.Color.White);

                    mapControl1.DrawPolygon(new System.Drawing.Pen(Color.Red), Brshs, MappingPoints(pts));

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

            // These final calls run on every refresh, with or without a shape being drawn.
            navigation_draw2();

            click_draw();

            if (view_scale)
                View_Scale();
        }
        #endregion
    }
	       
}
