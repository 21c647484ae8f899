/*
 * Records GPS point and polygon surveys on a Windows Forms map form and keeps the map centred,
 * rotated and marked while they run. Each step method builds a point from gpsConnect's local
 * coordinates, an optional offset and the antenna height. It appends the point to shared
 * collections (draw_point_point, or ptColl and dpts) and hands drawing to the map control through
 * Invoke, using delegates created on the first step while onlyone_start is false. pointC
 * alternates between two stored positions and course readings, and OnMapClickGPSPointEvent rotates
 * the map only when pointC is 1. Quick_Menu_Stop_State consumes draw_point_point, writing one
 * feature per fix, then saves and compresses the layer and calls BasicThread_Start.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using NorteZa.Geometry;
using NorteZa.Carto;

namespace geoSync3
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the menus to the stopped state and writes every fix in draw_point_point as its
        /// own feature of the layer picked in layerControlForCombox1. Field 0 gets a running number
        /// starting at 1, so three fixes are saved as 1, 2 and 3; the counter is zeroed before and
        /// after the loop. Edits are saved and compressed after the loop, then GPStd is aborted if
        /// present and BasicThread_Start is called.
        /// </summary>
        private void Quick_Menu_Stop_State()
        {
            // Start, continue, quick-mark and memo actions become available again and pause and
            // stop are disabled, since no survey is running after this.
            Quick_Start_Survey.Enabled = true;
            Quick_Continue_Start.Enabled = true;
            Quick_quick_mark.Enabled = true;
            Quick_Memo.Enabled = true;
            Survey_Start.Enabled = true;
            Survey_Pause.Enabled = false;
            Survey_Stop.Enabled = false;

            Layer_Remove.Enabled = true;
            BackMapOpen.Enabled = true;


            // The array is sized from the list once and each slot is filled from the same index in
            // the loop, so both hold the same points.
            arra_ipoint = new PointClass[draw_point_point.Count];
            feat_name_count = 0;

            // GPS time is read once before the loop; every feature in this batch is stamped from
            // this one reading.
            string TIme = gpsConnect.GPSTime;

            for (int i = 0; i < draw_point_point.Count; i++)
            {
                // A new feature is created on each pass from the layer currently selected in the
                // combo control, whose Class is cast to IFeatureClass.
                this.feat = ((IFeatureClass)this.layerControlForCombox1.GetLayer().Class).CreateFeature();
                arra_ipoint[i] = draw_point_point[i];

                feat_name_count++;
                feat_id++;
                this.feat.SetValue(0, feat_name_count);
                this.feat.SetValue(1, feat_name);
                this.feat.SetValue(2, feat_memo);

                // TIme is passed by reference, so whatever Convert_GPS_Time writes back is the
                // value stored in field 5.
                Convert_GPS_Time(ref TIme);

                // Any exception from setting fields 4 and 5 is swallowed, so the feature still
                // gets its shape and is saved.
                try
                {
                    this.feat.SetValue(4, "hiker-icon");
                    this.feat.SetValue(5, TIme);
                }
                catch (System.Exception) { }

                // The point itself becomes the shape; Save commits this one feature before the
                // next is created.
                this.feat.Shape = arra_ipoint[i];
                this.feat.Save();
            }
            feat_name_count = 0;

            ((IFeatureClass)this.layerControlForCombox1.GetLayer().Class).SaveEdit();
            ((IFeatureClass)this.layerControlForCombox1.GetLayer().Class).Compress();
            // Any exception from Abort is ignored, so the routine always goes on to
            // BasicThread_Start.
            if (GPStd != null)
            {
                    try
                    {
                        GPStd.Abort();
                    }
                    catch 
                    {}
            }
        
            // Called last, after the layer has been saved and the survey thread aborted.
            BasicThread_Start();
        }




        /// <summary>
        /// One point-survey step. In quick-mark mode every fix is kept and the survey stops itself
        /// after three fixes; otherwise every fix is stored for the average taken when the survey
        /// stops.
        /// </summary>
        private void GPS_Point_Function()
        {
            /*GPS 포인트 측량 함수*/

            checkSub = true;
            // checkSub marks that a survey step is running: OnMapClickGPSPointEvent rotates the
            // map only while it is true, and OnMapDrawGPSPointEvent only while it is false.
            start_thread_check = true;

            // The delegates are built once per survey; onlyone_start stays true afterwards so
            // later steps reuse them. StateEvent wraps Quick_Stop_Survey_Click with null sender
            // and arguments.
            if (!onlyone_start)
            {
                CenterEvent = new MapCenterAtEvent(OnMapCenterAtEvent);
                DrawEvent = new MapDrawPointEvent(OnMapDrawPointEvent);
                ClickEvent = new MapClickGPSPointEvent(OnMapClickGPSPointEvent);
                StateEvent = delegate { Quick_Stop_Survey_Click(null, null); };
                onlyone_start = true;
            }

            // While paused nothing is recorded or drawn, but start_th is still set at the end.
            if (!gps_pause)
            {
                double dLocalX = 0;
                double dLocalY = 0;
                double local_height = 0;

                IPoint pointObj, goodPoint, d_clickpoint;
                if (this.quickmark_mode)
                {
                    // In quick-mark mode the chosen offset is also kept in line_offset_XP/YP,
                    // while the normal branch below adds the same offsets without storing them.
                    // Example: DLocalX 1000.0 with LASERDX 2.5 gives X 1002.5.
                    if (this.offset_mode)
                    {
                        // The point offset comes from the laser or, without it, from the manual
                        // point offset.
                        if (this.gpsConnect.OFFSETLASER)
                        {
                            this.line_offset_XP = this.gpsConnect.LASERDX;
                            this.line_offset_YP = this.gpsConnect.LASERDY;
                        }
                        else
                        {
                            this.line_offset_XP = this.gpsConnect.MANUALDX;
                            this.line_offset_YP = this.gpsConnect.MANUALDY;
                        }

                        dLocalX = gpsConnect.DLocalX + line_offset_XP;
                        dLocalY = gpsConnect.DLocalY + line_offset_YP;
                        local_height = gpsConnect.DLocalZ;
                    }
                    else
                    {
                        dLocalX = gpsConnect.DLocalX;
                        dLocalY = gpsConnect.DLocalY;
                        local_height = gpsConnect.DLocalZ;
                    }

                    PoX = dLocalX;
                    PoY = dLocalY;

                    pointObj = new PointClass();
                    pointObj.X = dLocalX;
                    pointObj.Y = dLocalY;
                    // Only height gets the antenna value, e.g. DLocalZ 50.0 and antenna 1.8 give Z
                    // 51.8.
                    pointObj.Z = local_height + this.antenna;
                    d_clickpoint = new PointClass();
                    // The last click position (Click_X, Click_Y) is turned into map coordinates
                    // and copied into d_clickpoint.
                    goodPoint = this.mapControl1.PointToMapPoint(Click_X, Click_Y);
                    d_clickpoint.X = goodPoint.X;
                    d_clickpoint.Y = goodPoint.Y;
                    this.draw_point_point.Add(pointObj);

                    IEnvelope iEn;
                    double mapMaxX, mapMaxY, mapMinX, mapMinY;

                    iEn = this.mapControl1.Map.Envelope;
                    mapMaxX = iEn.MaxX;
                    mapMaxY = iEn.MaxY;
                    mapMinX = iEn.MinX;
                    mapMinY = iEn.MinY;

                    // pointC alternates 0, 1, 0, so consecutive fixes land in PPX1/PPY2 and
                    // PPX3/PPY4 in turn. The angle from GetAngleByScreen is computed from the fix
                    // and the envelope's top corners (MinX, MaxY) and (MaxX, MaxY). It is then
                    // passed by reference with speed into GetCourseAndSpeed, and
                    // OnMapClickGPSPointEvent later uses var_count as the map angle when pointC is
                    // 1.
                    if (pointC == 0)
                    {
                        PPX1 = PoX;
                        PPY2 = PoY;
                        var_count = RA.GetAngleByScreen(PPX1, PPY2, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 1;
                    }
                    else if (pointC == 1)
                    {
                        PPX3 = PoX;
                        PPY4 = PoY;
                        var_count = RA.GetAngleByScreen(PPX3, PPY4, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 0;
                    }

                    // In rotating mode (MAPR) the map recentres on every fix; an exception from
                    // this Invoke is ignored.
                    if (MAPR)
                    {
                        try
                        {
                            this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                        }
                        catch { }
                    }
                    // With view_center_gps a non-rotating map recentres only when the fix has left
                    // the visible envelope, and the click marker is redrawn.
                    if (view_center_gps)
                    {
                        if (!MAPR)
                        {
                            if (!this.mapControl1.IsMapPointInEnvelope(dLocalX, dLocalY))
                            {
                                this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                            }
                        }
                        this.mapControl1.Invoke(ClickEvent);
                    }
                    // Drawing goes through Invoke so the map control is updated on its own thread;
                    // the kind string passed is "point".
                    this.mapControl1.Invoke(DrawEvent, new object[] { pointObj, "point" });

                    // ClickEvent runs again after drawing, so the click marker and any rotation
                    // are applied after the new point is on the map.
                    this.mapControl1.Invoke(ClickEvent);
                    quickmark_count++;
                    // After the third quick mark the counter is reset and StateEvent (the normal
                    // stop, Quick_Stop_Survey_Click) is invoked on the UI thread; start_th is
                    // cleared first so the step is not treated as running.
                    if (quickmark_count == 3)
                    {
                        quickmark_count = 0;
                        start_th = false;
                        this.mapControl1.Invoke(StateEvent);
                    }

                }
                else
                {
                    // Normal mode picks the laser offset when OFFSETLASER is set, otherwise the
                    // manual one; with offset_mode off the raw local coordinates are used.
                    if (this.offset_mode)
                    {
                        if (this.gpsConnect.OFFSETLASER)
                        {
                            dLocalX = gpsConnect.DLocalX + this.gpsConnect.LASERDX;
                            dLocalY = gpsConnect.DLocalY + this.gpsConnect.LASERDY;
                            local_height = gpsConnect.DLocalZ;
                        }
                        else
                        {
                            dLocalX = gpsConnect.DLocalX + this.gpsConnect.MANUALDX;
                            dLocalY = gpsConnect.DLocalY + this.gpsConnect.MANUALDY;
                            local_height = gpsConnect.DLocalZ;
                        }
                    }
                    else
                    {
                        dLocalX = gpsConnect.DLocalX;
                        dLocalY = gpsConnect.DLocalY;
                        local_height = gpsConnect.DLocalZ;
                    }

                    PoX = dLocalX;
                    PoY = dLocalY;

                    d_clickpoint = new PointClass();
                    goodPoint = this.mapControl1.PointToMapPoint(Click_X, Click_Y);

                    pointObj = new PointClass();
                    pointObj.X = dLocalX;
                    pointObj.Y = dLocalY;
                    pointObj.Z = local_height + this.antenna;

                    d_clickpoint.X = goodPoint.X;
                    d_clickpoint.Y = goodPoint.Y;
                    // Every fix is kept; Survey_Stop_Func averages the most accurate of them.
                    this.draw_point_point.Add(pointObj);

                    IEnvelope iEn;
                    double mapMaxX, mapMaxY, mapMinX, mapMinY;

                    iEn = this.mapControl1.Map.Envelope;
                    mapMaxX = iEn.MaxX;
                    mapMaxY = iEn.MaxY;
                    mapMinX = iEn.MinX;
                    mapMinY = iEn.MinY;

                    if (pointC == 0)
                    {
                        PPX1 = PoX;
                        PPY2 = PoY;
                        var_count = RA.GetAngleByScreen(PPX1, PPY2, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 1;
                    }
                    else if (pointC == 1)
                    {
                        PPX3 = PoX;
                        PPY4 = PoY;
                        var_count = RA.GetAngleByScreen(PPX3, PPY4, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 0;
                    }

                    if (MAPR)
                    {
                        try
                        {
                            this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                        }
                        catch { }
                    }
                    // Outside the envelope a non-rotating map recentres, since a rotating one
                    // already did above; any exception from the click-marker redraw is ignored.
                    if (!this.mapControl1.IsMapPointInEnvelope(dLocalX, dLocalY))
                    {
                        if (!MAPR)
                        {
                            this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                        }
                        try
                        {
                            this.mapControl1.Invoke(ClickEvent);
                        }
                        catch { }
                    }

                    this.mapControl1.Invoke(DrawEvent, new object[] { pointObj, "point" });
                    this.mapControl1.Invoke(ClickEvent);
                }
            }

            // Set on every call, paused or not, and also after the quick-mark stop above.
            start_th = true;
        }

        /// <summary>
        /// Runs one polygon-survey step: it reads a fix and filters it through
        /// KalmanDriver.KalmanFilter using the time since the previous fix. It then applies an
        /// optional line offset and antenna height, appends the vertex to ptColl and dpts, and
        /// draws it through Invoke. count2, firest, first_coordX/Y, polygoncount and pointC carry
        /// state from one call to the next.
        /// </summary>
        private void GPS_Polygon_Function()
        {
            #region 폴리곤 그리기

            /*GPS 폴리건 측량 함수*/


            checkSub = true;
            // checkNME selects which GPSTime layout is parsed below.
            checkNME = gpsConnect.checkNMEA;
            start_thread_check = true;

            if (!onlyone_start)
            {
                // On the first step either the selected feature's existing shape is continued, so
                // new vertices are appended to it, or an empty polygon is started.
                if (continue_object)
                {
                    continue_geo = AppInfo.SelectedFeature.Shape;
                    ptColl = (IPointCollection)continue_geo;
                }
                else this.ptColl = new PolygonClass();

                CenterEvent = new MapCenterAtEvent(OnMapCenterAtEvent);
                DrawEvent = new MapDrawPointEvent(OnMapDrawPointEvent);
                ClickEvent = new MapClickGPSPointEvent(OnMapClickGPSPointEvent);
                onlyone_start = true;
            }

            // The step body runs under a lock on the form, so it does not overlap other code
            // locking on the form while it updates ptColl, dpts and the timing fields.
            lock (this)
            {
                bool bAverage;
                double dLocalX, dLocalY;
                bAverage = true;

                if (!gps_pause)
                {
                    double rev_x = this.gpsConnect.DLocalX;
                    double rev_y = this.gpsConnect.DLocalY;
                    double rev_z = this.gpsConnect.DLocalZ;

                    #region 간격 측정
                    // prev_x/prev_y keep the unfiltered fix; only kal_test uses them.
                    double prev_x = rev_x;
                    double prev_y = rev_y;
                    int timeD = 0;
                    string gpstime = this.gpsConnect.GPSTime;
                    // With checkNME 0 the time has three space-separated parts: the second goes to
                    // timeAdd as its first argument and the third is h:m:s. timeD is the
                    // difference from the previous step's timeAdd result, and the first step
                    // (count2 0) gives 0. E.g. results 3600 then 3605 give timeD 5. Any parse
                    // error gives timeD 0.
                    if (this.checkNME == 0)
                    {
                        try
                        {
                            string[] date_time = gpstime.Split(' ');
                            string[] hour_min_sec = date_time[2].Split(':');
                            int date_time_sec = this.timeAdd(date_time[1], hour_min_sec[0], hour_min_sec[1], hour_min_sec[2]);

                            if (this.count2 == 0)
                            {
                                this.firest = date_time_sec;
                                timeD = 0;
                                this.count2++;
                            }
                            else if (this.count2 > 0)
                            {
                                timeD = date_time_sec - firest;
                                this.firest = date_time_sec;
                                this.count2++;
                            }
                        }
                        catch
                        {
                            timeD = 0;
                        }
                    }
                    else
                    {
                        // Here the second part is h:m:s. 9 is added to the hour and the result is
                        // put in 12-hour form with a morning (오전) or afternoon (오후) marker: hour
                        // 02 becomes 11 with morning, and hour 05 becomes 14, stored as 2 with
                        // afternoon.
                        try
                        {
                            string[] date_time = gpstime.Split(' ');
                            string[] hour_min_sec = date_time[1].Split(':');
                            string m_a = null;

                            hour_min_sec[0] = Convert.ToString(Convert.ToInt32(hour_min_sec[0]) + 9);

                            if (Convert.ToInt32(hour_min_sec[0]) < 12)
                            {
                                m_a = "오전";
                            }
                            else
                            {
                                m_a = "오후";
                                hour_min_sec[0] = Convert.ToString(Convert.ToInt32(hour_min_sec[0]) - 12);
                            }

                            int date_time_sec = this.timeAdd(m_a, hour_min_sec[0], hour_min_sec[1], hour_min_sec[2]);

                            if (this.count2 == 0)
                            {
                                this.firest = date_time_sec;
                                timeD = 0;
                                this.count2++;
                            }
                            else if (this.count2 > 0)
                            {
                                timeD = date_time_sec - firest;
                                this.firest = date_time_sec;
                                this.count2++;
                            }
                        }
                        catch
                        {
                            timeD = 0;
                        }
                    }
                    #endregion

                    double before_x = 0;
                    double before_y = 0;
                    // EstimatedAccuracy is read as the number before the first 'm', e.g. "3.2m"
                    // gives 3.2; only kal_test uses it.
                    string kalfile = this.gpsConnect.EstimatedAccuracy;
                    string[] ss = kalfile.Split('m');
                    double acu_k = Convert.ToDouble(ss[0]);
                    // With CoordSelect at or below -1 the coordinates are scaled by 10000 for the
                    // filter and scaled back, e.g. X 127.5 enters as 1275000 and the filtered
                    // result is divided by 10000. Otherwise the filter gets them unchanged.
                    if (this.gpsConnect.CoordSelect <= -1)
                    {
                        double x_num1 = 0;
                        double y_num1 = 0;
                        x_num1 = rev_x * 10000;
                        y_num1 = rev_y * 10000;

                        KalmanDriver.KalmanFilter.GetKalmanFilter_CS(x_num1, y_num1, timeD, 0, out before_x, out before_y);
                        rev_x = before_x / 10000.0d;
                        rev_y = before_y / 10000.0d;
                    }
                    else
                    {
                        KalmanDriver.KalmanFilter.GetKalmanFilter_CS(rev_x, rev_y, timeD, 0, out before_x, out before_y);
                        string kal_test;
                        kal_test = prev_x + "," + prev_y + "," + before_x + "," + before_y + "," + timeD + "," + acu_k + "\r\n";

                        rev_x = before_x;
                        rev_y = before_y;
                    }

                    // From here rev_x/rev_y and PoX/PoY hold the same filtered fix.
                    dLocalX = rev_x; //실제 기계 GPS 좌표
                    dLocalY = rev_y;

                    PoX = dLocalX;
                    PoY = dLocalY;

                    IPoint goodPoint = this.mapControl1.PointToMapPoint(Click_X, Click_Y);
                    #region DrawPointObj( 디바이스 GPS 점) 객체 만들기
                    IPoint pointObj = new PointClass();
                    IPoint d_clickpoint = new PointClass();
                    d_clickpoint.X = goodPoint.X;
                    d_clickpoint.Y = goodPoint.Y;

                    IEnvelope iEn;
                    double mapMaxX, mapMaxY, mapMinX, mapMinY;

                    iEn = this.mapControl1.Map.Envelope;
                    mapMaxX = iEn.MaxX;
                    mapMaxY = iEn.MaxY;
                    mapMinX = iEn.MinX;
                    mapMinY = iEn.MinY;

                    // Same 0/1 alternation of stored positions and course reading as in the point
                    // survey.
                    if (pointC == 0)
                    {
                        PPX1 = PoX;
                        PPY2 = PoY;
                        var_count = RA.GetAngleByScreen(PPX1, PPY2, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 1;
                    }
                    else if (pointC == 1)
                    {

                        PPX3 = PoX;
                        PPY4 = PoY;
                        var_count = RA.GetAngleByScreen(PPX3, PPY4, mapMinX, mapMaxY, mapMaxX, mapMaxY);
                        this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                        pointC = 0;
                    }

                    // In offset mode the angle from GetDeg2 between this fix and the previous one
                    // (first_coordX/Y) is passed to GetLineOffSet with the manual horizontal and
                    // vertical values. The laser offset is used when OFFSETLASER is set, otherwise
                    // MAN_LINE_DX/DY.
                    if (offset_mode)
                    {
                        double rdegree = GetDeg2(PoX, PoY, first_coordX, first_coordY);
                        gpsConnect.GetLineOffSet(rdegree, Convert.ToDouble(gpsConnect.MANUALLINEHORIZONTAL), Convert.ToDouble(gpsConnect.MANUALLINEVERTICAL));

                        if (this.gpsConnect.OFFSETLASER)
                        {
                            this.line_offset_X = this.gpsConnect.LASERDX;
                            this.line_offset_Y = this.gpsConnect.LASERDY;
                        }
                        else
                        {
                            this.line_offset_X = this.gpsConnect.MAN_LINE_DX;
                            this.line_offset_Y = this.gpsConnect.MAN_LINE_DY;
                        }

                        if (!bAverage)
                        {
                            pointObj.X = rev_x + line_offset_X;
                            pointObj.Y = rev_y + line_offset_Y;
                            pointObj.Z = rev_z + this.antenna;

                        }
                        else
                        {
                            pointObj.X = PoX + line_offset_X;
                            pointObj.Y = PoY + line_offset_Y;
                            pointObj.Z = rev_z + this.antenna;
                        }

                        // The current fix becomes the reference for the next step's angle.
                        first_coordX = PoX;
                        first_coordY = PoY;
                    }
                    else
                    {
                        // Without offset mode the stored line offsets are zeroed, so no earlier
                        // offset carries over.
                        this.line_offset_X = 0;
                        this.line_offset_Y = 0;

                        pointObj.X = rev_x;
                        pointObj.Y = rev_y;
                        pointObj.Z = rev_z + this.antenna;
                    }

                    NorteZa.Geometry.POINTD point_pointd = new NorteZa.Geometry.POINTD();

                    // dpts gets the filtered fix plus the line offset, except while polygoncount
                    // is true, when the filtered fix alone is stored. polygoncount is cleared at
                    // the end of each recorded step, so only the first step after it is set takes
                    // that path.
                    if (this.offset_mode)
                    {
                        if (!this.polygoncount)
                        {
                            point_pointd.X = rev_x + this.line_offset_X;
                            point_pointd.Y = rev_y + this.line_offset_Y;
                        }
                        else
                        {
                            point_pointd.X = rev_x;
                            point_pointd.Y = rev_y;
                        }
                    }
                    else
                    {
                        point_pointd.X = rev_x;
                        point_pointd.Y = rev_y;
                    }

                    this.dpts.Add(point_pointd);

                    // The first four vertices go only into ptColl; once it already holds 4 or
                    // more, each vertex is also appended to the current feature through IFeature2.
                    if (ptColl.PointCount < 4) ptColl.AddPoint(pointObj);
                    else
                    {
                        ptColl.AddPoint(pointObj);
                        this.feat2 = this.feat as IFeature2;
                        this.feat2.AddPoint(pointObj.X, pointObj.Y);
                    }

                    // Rotating mode recentres every step; in either mode the map also recentres
                    // when the filtered fix leaves the visible envelope, and any exception from
                    // the click-marker redraw is ignored.
                    if (MAPR)
                    {
                        this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                    }
                    if (!this.mapControl1.IsMapPointInEnvelope(rev_x, rev_y))
                    {
                        this.mapControl1.Invoke(CenterEvent, new object[] { pointObj });
                        try
                        {
                            this.mapControl1.Invoke(ClickEvent);
                        }
                        catch
                        {

                        }
                    }
                    // Drawn with the kind string "polygon", then ClickEvent redraws the click
                    // marker over it.
                    this.mapControl1.Invoke(DrawEvent, new object[] { pointObj, "polygon" });
                    this.mapControl1.Invoke(ClickEvent);

                    #endregion
                    // bAverage is set true above, so every recorded step clears polygoncount here.
                    if (bAverage)
                    {
                        this.polygoncount = false;
                    }

                }


            }
            // Set on every call, whether or not the step was paused.
            start_th = true;

            #endregion
        }


        /// <summary>
        /// GPS점 측량에서, 지도의 중심을 현재 GPS점으로 이동
        /// </summary>
        /// <param name="pt"></param>
        private void OnMapCenterAtEvent(IPoint pt)
        {
            // While gps_start is set, draw_memory runs before the map moves.
            if (gps_start)
                draw_memory();

            IPoint centAt = new PointClass();
            // The point is passed through MappingPoint once for X and once for Y; the centre is
            // set before the refresh so the refresh shows the new view.
            centAt.X = this.MappingPoint(pt.X, pt.Y).X;
            centAt.Y = this.MappingPoint(pt.X, pt.Y).Y;

            this.mapControl1.Map.CenterAt = centAt;
            this.mapControl1.MapRefresh();
        }

        /// <summary>
        /// 시간 타이머 이벤트
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void Time_Tick(object obj, System.EventArgs e)
        {
            // Acts on every second tick: the first only sets timer_stop, the next clears stop_sw,
            // resets timer_stop and disables stop_time. Starting with timer_stop false, stop_sw is
            // cleared on the second tick.
            if (!this.timer_stop)
            {
                this.timer_stop = true;
            }
            else
            {
                Form1.stop_sw = false;
                this.timer_stop = false;
                this.stop_time.Enabled = false;
            }
        }

        /// <summary>
        /// 맵컨트롤에 그림(지도 화면 클릭시 실행)
        /// </summary>
        public void OnMapClickGPSPointEvent()
        {
            // If a click point exists, the position image is drawn 30 by 30 pixels centred on it,
            // hence the -15 offsets; in rotating mode the point first goes through MappingPoint.
            if (Clicks != null)
            {
                Point asd = Click;
                if (MAPR == true)
                {
                    NorteZa.Carto.POINTD pnt = this.MappingPoint(Clicks.X, Clicks.Y);
                    asd = this.mapControl1.MapToScreen(pnt.X, pnt.Y);
                }
                else
                {
                    asd = this.mapControl1.MapToScreen(Clicks.X, Clicks.Y);
                }

                this.mapControl1.DrawImage(position, asd.X - 15, asd.Y - 15, 30, 30, Color.White);
            }

            // Rotation happens only during a survey step, only in rotating mode and only after a
            // step that set pointC to 1, i.e. every other fix. A zero course or a speed of 0.5 or
            // less leaves the angle unchanged; Convert.ToInt32 rounds, so 45.6 becomes 46.
            if (this.checkSub == true)
            {
                if (MAPR == true)
                {
                    if (this.pointC == 1)
                    {
                        if (this.var_count != 0 && this.speed > 0.5)
                        {
                            this.mapControl1.Map.MapAngle = Convert.ToInt32(this.var_count);
                            this.mapControl1.MapRefresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GPS위치 표시
        /// </summary>
        private void OnMapDrawGPSPointEvent()
        {
            // An empty map gets a full refresh; MapRefreshNoRePaint then runs in every case before
            // the markers are drawn.
            if (this.mapControl1.Map.LayerCount == 0)
            {
                this.mapControl1.MapRefresh();
            }


            this.mapControl1.MapRefreshNoRePaint();

            if (Clicks != null)
            {
                Point asd = Click;
                NorteZa.Carto.POINTD pnt;
                if (MAPR == true)
                {
                    pnt = this.MappingPoint(Clicks.X, Clicks.Y);
                    asd = this.mapControl1.MapToScreen(pnt.X, pnt.Y);
                }
                else
                {
                    asd = this.mapControl1.MapToScreen(Clicks.X, Clicks.Y);
                }

                this.mapControl1.DrawImage(position, asd.X - 15, asd.Y - 15, 30, 30, Color.White);
            }

            IPoint a1 = new PointClass();
            Point da;
            da = new Point();
            // The current fix is passed through MappingPoint and converted to screen pixels; a1
            // keeps the mapped coordinates for centring.
            NorteZa.Carto.POINTD po = this.MappingPoint(this.gpsConnect.DLocalX, this.gpsConnect.DLocalY);
            da = this.mapControl1.MapToScreen(po.X, po.Y);
            a1.X = po.X;
            a1.Y = po.Y;
            // Outside a survey step (checkSub false) course and speed are read straight from the
            // receiver here, with the same zero-course and 0.5 speed checks.
            if (this.checkSub == false)
            {
                if (MAPR == true)
                {
                    IEnvelope e = this.mapControl1.Map.Envelope;
                    double mapMaxX, mapMaxY, mapMinX, mapMinY;
                    mapMaxX = e.MaxX;
                    mapMaxY = e.MaxY;
                    mapMinX = e.MinX;
                    mapMinY = e.MinY;
                    this.gpsConnect.GPSReceiver.GetCourseAndSpeed(ref var_count, ref speed);
                    if (var_count != 0 && speed > 0.5)
                    {
                        this.mapControl1.Map.MapAngle = Convert.ToInt32(var_count);
                        this.mapControl1.MapRefresh();
                    }
                }
            }
            // The location image is drawn 30 by 30 pixels centred on the fix's screen position.
            this.mapControl1.DrawImage(locationimage, da.X - 15, da.Y - 15, 30, 30, Color.White);
            if (MAPR == true)
            {
                // In rotating mode the map is centred on the fix, mapped as OnMapCenterAtEvent does.
                this.mapControl1.Map.CenterAt = a1;
            }

            // navigation_draw runs last on every call.
            navigation_draw();
        }
    }
}
