/*
 * Records GPS survey positions on the map and stops a survey. For a single point,
 * OnMapDrawPointEvent builds the current position, applies any laser or manual offset and the
 * antenna height, stores it, draws it, and can write it as a new feature into the layer chosen in
 * layerControlForCombox1. For polylines and polygons it reads the vertices collected in ptColl,
 * updates the running distance in g_dist or the area, shows the result in the data window, and
 * writes attributes into the feat or feat2 fields before saving the layer's edits.
 * Quick_Stop_Survey_Click and Survey_Stop_Click end a survey: they check whether any data was
 * acquired, call stopthe to clear the shared lists, counters and flags, and then restore the
 * toolbar and menu state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using System.Threading;

namespace geoSync3
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles one draw event. A shp_style of "point" takes the first branch. Any other value
        /// takes the vertex branch, but only "polyline" and "polygon" write features there. Both
        /// branches finish with navigation_draw, click_draw, the point_count increment and the
        /// sound, unless the vertex branch returns early.
        /// </summary>
        private void OnMapDrawPointEvent(IPoint pt, string shp_style)
        {
            // str keeps the GPS time read on entry. Before it is stored in attribute 5,
            // Convert_GPS_Time rewrites it in place. The point branch reads it again just before
            // converting it, but the vertex branches convert the value read here.
            string str = gpsConnect.GPSTime;
            int num2 = 0;
            Exception exception;
            if (shp_style == "point")
            {
                shpstyle_draw = true;
                int num = 0;
                if (offset_mode)
                {
                    offset_X = gpsConnect.LASERDX;
                    offset_X = gpsConnect.LASERDY;
                }
                // In quick-mark mode minus_count cycles through 1, 2 and 3. For example, with 10
                // stored points the first call gives num 9 and minus_count 2, the next gives 8 and
                // 3, and the third gives 7, after which minus_count reaches 4 and is reset to 1.
                if (quickmark_mode)
                {
                    num = draw_point_point.Count - minus_count++;
                    if (minus_count == 4)
                    {
                        minus_count = 1;
                    }
                }
                IPoint item = new PointClass();
                // Only the horizontal position is offset. OFFSETLASER picks the laser deltas;
                // otherwise the manual deltas are used. For example, DLocalX 100 with LASERDX 2.5
                // gives X 102.5. Z always gets antenna added, whatever the mode.
                if (offset_mode)
                {
                    if (gpsConnect.OFFSETLASER)
                    {
                        item.X = gpsConnect.DLocalX + gpsConnect.LASERDX;
                        item.Y = gpsConnect.DLocalY + gpsConnect.LASERDY;
                        item.Z = gpsConnect.DLocalZ + antenna;
                    }
                    else
                    {
                        item.X = gpsConnect.DLocalX + gpsConnect.MANUALDX;
                        item.Y = gpsConnect.DLocalY + gpsConnect.MANUALDY;
                        item.Z = gpsConnect.DLocalZ + antenna;
                    }
                }
                else
                {
                    item.X = gpsConnect.DLocalX;
                    item.Y = gpsConnect.DLocalY;
                    item.Z = gpsConnect.DLocalZ + antenna;
                }
                double num4 = Convert.ToDouble(gpsConnect.EstimatedAccuracy.Replace("m", ""));
                // The accuracy and the position are added to parallel lists, so each index pairs a
                // point with its accuracy. stopthe clears both lists together.
                avg_EstimatedAccuracy.Add(num4);
                avg_point.Add(item);
                mapControl1.MapRefreshNoRePaint();
                // A map coordinate goes through MappingPoint first and then through MapToScreen to
                // get the pixel where it is drawn.
                Point point10 = mapControl1.MapToScreen(this.MappingPoint(item.X, item.Y).X, this.MappingPoint(item.X, item.Y).Y);
                Point point11 = mapControl1.MapToScreen(this.MappingPoint(item.X - offset_X, item.Y - line_offset_Y).X, this.MappingPoint(item.X - offset_X, item.Y - line_offset_Y).Y);
                // first_view suppresses the marker on the first call after it has been set. It is
                // cleared straight after, so every later call draws the marker. The 7x7 square
                // starts 3 pixels left of and above the point, which centres it on the pixel.
                if (!first_view)
                {
                    if (offset_mode)
                    {
                        mapControl1.DrawPoint(new Pen(Color.Aqua), new SolidBrush(Color.Aqua), new Rectangle(point10.X - 3, point10.Y - 3, 7, 7));
                    }
                    else
                    {
                        mapControl1.DrawPoint(new Pen(Color.Aqua), new SolidBrush(Color.Aqua), new Rectangle(point10.X - 3, point10.Y - 3, 7, 7));
                    }
                }
                first_view = false;
                // The screen pixel of this point is kept in last_pointX and last_pointY for use
                // after this call.
                last_pointX = point10.X;
                last_pointY = point10.Y;
                // In line-style recording each point becomes its own new feature in the layer
                // currently chosen in the combo box. Fields 0 to 2 get the counter, the name and
                // the memo; field 3 is not written here.
                if (linestyle)
                {
                    feat = ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).CreateFeature();
                    feat.SetValue(0, feat_name_count);
                    feat.SetValue(1, feat_name);
                    feat.SetValue(2, feat_memo);
                    str = gpsConnect.GPSTime;
                    this.Convert_GPS_Time(ref str);
                    // Errors from writing fields 4 and 5 are caught and ignored, so the shape is
                    // still set and the feature still saved even if those writes fail.
                    try
                    {
                        feat.SetValue(4, "hiker-icon");
                        feat.SetValue(5, str);
                    }
                    catch (Exception exception1)
                    {
                        exception = exception1;
                    }
                    feat.Shape = item;
                    feat.Save();
                    // Sleep(0) only yields the rest of the current time slice before the layer's
                    // edits are committed.
                    Thread.Sleep(0);
                    ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                }
                // start_th marks that a point has been recorded; stopthe sets it back to false.
                start_th = true;
            }
            else
            {
                // The vertex branch needs at least 3 collected points. With fewer it returns at
                // once, so no navigation redraw, no point_count increment and no sound happen for
                // that event.
                if (ptColl.PointCount < 3)
                {
                    return;
                }
                shpstyle_draw = true;
                if (projectcount == 2)
                {
                    projectcount = 2;
                }
                try
                {
                    // pts holds the points from start_draw_count onward, plus one extra slot. With
                    // start_draw_count 0 and 4 points, pts has 5 slots: points 0 to 3 go into
                    // slots 0 to 3, and point 3 is written again into slot 4. With
                    // start_draw_count 2 and 4 points, pts has 3 slots: points 1, 2 and 3, so a
                    // resumed run starts one point back and joins on to what was already drawn.
                    num2 = ptColl.PointCount - start_draw_count;
                    pts = new PointClass[num2 + 1];
                }
                catch (Exception exception2)
                {
                    exception = exception2;
                }
                // dptArray is filled only in polygon mode. It is the input to AreaOfPolygon below.
                NorteZa.Geometry.POINTD[] dptArray = new NorteZa.Geometry.POINTD[ptColl.PointCount];
                Point point3 = mapControl1.MapToScreen(ptColl.GetPoint(ptColl.PointCount - 1).X - line_offset_X, ptColl.GetPoint(ptColl.PointCount - 1).Y - line_offset_Y);
                IPoint[] pointArray2 = new PointClass[ptColl.PointCount];
                int num9 = 0;
                for (int i = start_draw_count; i < ptColl.PointCount; i++)
                {
                    try
                    {
                        if (start_draw_count == 0)
                        {
                            pts[num9] = new PointClass();
                            pts[num9].X = ptColl.GetPoint(i).X;
                            pts[num9].Y = ptColl.GetPoint(i).Y;
                        }
                        else
                        {
                            pts[num9] = new PointClass();
                            pts[num9].X = ptColl.GetPoint(i - 1).X;
                            pts[num9].Y = ptColl.GetPoint(i - 1).Y;
                        }
                    }
                    catch (Exception exception3)
                    {
                        exception = exception3;
                    }
                    num9++;
                    if (i == (ptColl.PointCount - 1))
                    {
                        pts[num9] = new PointClass();
                        pts[num9].X = ptColl.GetPoint(i).X;
                        pts[num9].Y = ptColl.GetPoint(i).Y;
                    }
                }
                if (shp_style == "polygon")
                {
                    // The area is computed from the vertices of the polygon being recorded.
                    for (int j = 0; j < ptColl.PointCount; j++)
                    {
                        try
                        {
                            dptArray[j].X = ptColl.GetPoint(j).X;
                            dptArray[j].Y = ptColl.GetPoint(j).Y;
                        }
                        catch (Exception exception4)
                        {
                            exception = exception4;
                        }
                    }
                }
                if (shp_style == "polyline")
                {
                    string str2 = "";
                    try
                    {
                        // The last segment length is the plain Euclidean distance between the last
                        // two collected points. For example, (0,0) to (3,4) gives 5. If those
                        // points are missing, the exception is swallowed and g_dist stays as it
                        // was.
                        IPoint last = ptColl.GetPoint(ptColl.PointCount - 1), prev = ptColl.GetPoint(ptColl.PointCount - 2);
                        double num6 = Math.Pow(Math.Pow(last.X - prev.X, 2.0) + Math.Pow(last.Y - prev.Y, 2.0), 0.5);
                        g_dist += num6;
                    }
                    catch (Exception exception5)
                    {
                        exception = exception5;
                    }
                    // The unit follows the total distance. Below 1 the value is shown in cm (0.25
                    // becomes 25 cm, and 0 becomes 0 cm). From 1 up to just under 1000 it is shown
                    // in m, and 999.5 is caught by this test before the km test. From 1000 upward
                    // it is divided by 1000, so 1000 becomes 1 km.
                    double num7 = g_dist;
                    if (num7 < 1.0)
                    {
                        num7 *= 100.0;
                        str2 = "cm";
                    }
                    else if ((num7 < 1000.0) && (num7 > 0.0))
                    {
                        str2 = "m";
                    }
                    else if (num7 > 999.0)
                    {
                        num7 /= 1000.0;
                        str2 = "km";
                    }
                    string text4 = "0";
                    try
                    {
                        // The value is rounded to three decimals. For example, 1234.5678 m becomes
                        // 1.2345678 km and is shown as 1.235.
                        text4 = Math.Round(num7, 3).ToString();
                    }
                    catch
                    {
                    }
                    // The result is shown in label5, with a distance prefix, when datwnd_type is
                    // 2, and also in the compact label when view_status is set. The two displays
                    // are independent, so both can be updated by one call.
                    if (datwnd_type == 2)
                    {
                        datwnd.label5.Text = "거리: " + text4 + str2;
                    }
                    if (view_status)
                    {
                        datwnd.datwnd_smallmode.Text = text4 + str2;
                    }
                    mapControl1.MapRefreshNoRePaint();
                    // In this branch the method writes into the feat and feat2 fields as they
                    // already are; it does not create either of them. At exactly 3 points it
                    // writes into feat and sets ptColl as the shape. A continued object writes
                    // feat's own fields 0 to 2 back unchanged, while a new one sets them to the
                    // polyline counter, the name and the memo. Beyond 3 points it writes the
                    // attributes into feat2 and saves it without setting a shape.
                    if (ptColl.PointCount > 1)
                    {
                        if (ptColl.PointCount == 3)
                        {
                            if (continue_object)
                            {
                                feat.SetValue(0, feat.GetValue(0));
                                feat.SetValue(1, feat.GetValue(1));
                                feat.SetValue(2, feat.GetValue(2));
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception6)
                                {
                                    exception = exception6;
                                }
                                feat.Shape = ptColl;
                                feat.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                            else
                            {
                                feat.SetValue(0, feat_polyline_count);
                                feat.SetValue(1, feat_name);
                                feat.SetValue(2, feat_memo);
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception7)
                                {
                                    exception = exception7;
                                }
                                feat.Shape = ptColl;
                                feat.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                        }
                        else if (ptColl.PointCount > 3)
                        {
                            if (continue_object)
                            {
                                feat2.SetValue(0, feat.GetValue(0));
                                feat2.SetValue(1, feat.GetValue(1));
                                feat2.SetValue(2, feat.GetValue(2));
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat2.SetValue(4, "hiker-icon");
                                    feat2.SetValue(5, str);
                                }
                                catch (Exception exception8)
                                {
                                    exception = exception8;
                                }
                                feat2.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                            else
                            {
                                feat2.SetValue(0, feat_polyline_count);
                                feat2.SetValue(1, feat_name);
                                feat2.SetValue(2, feat_memo);
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat2.SetValue(4, "hiker-icon");
                                    feat2.SetValue(5, str);
                                }
                                catch (Exception exception9)
                                {
                                    exception = exception9;
                                }
                                feat2.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                        }
                    }
                }
                else if (shp_style == "polygon")
                {
                    // Math.Abs is applied to the area so the value shown is never negative,
                    // whatever sign AreaOfPolygon returns. Unlike distance, area is shown in
                    // square metres only, with no change of unit.
                    GeometryMath math = new GeometryMath();
                    double num5 = math.AreaOfPolygon(dptArray);
                    string text4 = "0";
                    try
                    {
                        text4 = Math.Round(Math.Abs(num5), 3).ToString();
                    }
                    catch
                    {
                    }
                    if (datwnd_type == 2)
                    {
                        datwnd.label5.Text = "면적: " + text4 + "㎡";
                    }
                    if (view_status)
                    {
                        datwnd.datwnd_smallmode.Text = text4 + "㎡";
                    }
                    mapControl1.MapRefreshNoRePaint();
                    // Polygons follow the same pattern as polylines but one point later. At
                    // exactly 4 points the attributes and ptColl as the shape go into feat and are
                    // saved. At more than 4 points feat2 receives fields 0 to 2 and is saved.
                    if (ptColl.PointCount > 2)
                    {
                        if (ptColl.PointCount == 4)
                        {
                            if (continue_object)
                            {
                                feat.SetValue(0, feat.GetValue(0));
                                feat.SetValue(1, feat.GetValue(1));
                                feat.SetValue(2, feat.GetValue(2));
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception11)
                                {
                                    exception = exception11;
                                }
                                feat.Shape = ptColl;
                                feat.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                            else
                            {
                                feat.SetValue(0, feat_polygon_count);
                                feat.SetValue(1, feat_name);
                                feat.SetValue(2, feat_memo);
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception12)
                                {
                                    exception = exception12;
                                }
                                feat.Shape = ptColl;
                                feat.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                        }
                        else if (ptColl.PointCount > 4)
                        {
                            if (continue_object)
                            {
                                feat2.SetValue(0, feat.GetValue(0));
                                feat2.SetValue(1, feat.GetValue(1));
                                feat2.SetValue(2, feat.GetValue(2));
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception13)
                                {
                                    exception = exception13;
                                }
                                feat2.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                            else
                            {
                                feat2.SetValue(0, feat_polygon_count);
                                feat2.SetValue(1, feat_name);
                                feat2.SetValue(2, feat_memo);
                                this.Convert_GPS_Time(ref str);
                                try
                                {
                                    feat.SetValue(4, "hiker-icon");
                                    feat.SetValue(5, str);
                                }
                                catch (Exception exception14)
                                {
                                    exception = exception14;
                                }
                                feat2.Save();
                                ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                            }
                        }
                    }
                }
            }
            // This runs after either branch: the navigation line and the clicked-point marker are
            // drawn over the refreshed map, the stored-point count rises and the confirmation
            // sound plays.
            navigation_draw();
            this.click_draw();
            point_count++;
            wavplay.PlaySound(@"\Program Files\\geosync3\\system\\FeatureStored.wav");
        }

        /// <summary>
        /// Does nothing unless navigation has been started. It draws the destination image as a
        /// 30x30 square centred on the target pixel, 15 pixels each way, then draws a purple line
        /// from the target to the current GPS position. Both ends are converted by MappingPoints
        /// before drawing.
        /// </summary>
        private void navigation_draw()
        {
            if (start_navi)
            {
                IPoint[] ptArray = new PointClass[2];
                IPoint item = new PointClass();
                IPoint point2 = new PointClass();
                NorteZa.Carto.POINTD pointd = this.MappingPoint(nav_X, nav_Y);
                Point point3 = mapControl1.MapToScreen(pointd.X, pointd.Y);
                mapControl1.DrawImage(this.destinationimage, point3.X - 15, point3.Y - 15, 30, 30, Color.White);

                item.X = nav_X;
                item.Y = nav_Y;
                ptArray[0] = item;
                point2.X = gpsConnect.DLocalX;
                point2.Y = gpsConnect.DLocalY;
                ptArray[1] = point2;
                mapControl1.DrawLine(new Pen(Color.Purple), this.MappingPoints(ptArray));
            }
        }

        /// <summary>
        /// Does the same drawing as navigation_draw, reading the same nav_X, nav_Y and current GPS
        /// fields, and also does nothing unless start_navi is set.
        /// </summary>
        private void navigation_draw2()
        {
            if (start_navi)
            {
                IPoint[] ptArray = new PointClass[2];
                IPoint item = new PointClass();
                IPoint point2 = new PointClass();
                NorteZa.Carto.POINTD pointd = this.MappingPoint(nav_X, nav_Y);
                Point point3 = mapControl1.MapToScreen(pointd.X, pointd.Y);
                mapControl1.DrawImage(this.destinationimage, point3.X - 15, point3.Y - 15, 30, 30, Color.White);

                item.X = nav_X;
                item.Y = nav_Y;
                ptArray[0] = item;
                point2.X = gpsConnect.DLocalX;
                point2.Y = gpsConnect.DLocalY;
                ptArray[1] = point2;
                mapControl1.DrawLine(new Pen(Color.Purple), this.MappingPoints(ptArray));
            }
        }

        /// <summary>
        /// Draws the marker for the last clicked map location. A null Clicks or a location at
        /// exactly (0,0) counts as no click. When MAPR is set the coordinate goes through
        /// MappingPoint before MapToScreen; otherwise it goes straight to MapToScreen. The starting
        /// value taken from Click is replaced in both cases.
        /// </summary>
        private void click_draw()
        {
            if (Clicks != null)
            {
                if ((Clicks.X != 0.0) || (Clicks.Y != 0.0))
                {
                    Point point = Click;
                    if (MAPR)
                    {
                        NorteZa.Carto.POINTD pointd = this.MappingPoint(Clicks.X, Clicks.Y);
                        point = mapControl1.MapToScreen(pointd.X, pointd.Y);
                    }
                    else
                    {
                        point = mapControl1.MapToScreen(Clicks.X, Clicks.Y);
                    }
                    mapControl1.DrawImage(position, point.X - 15, point.Y - 15, 30, 30, Color.White);
                }
            }
        }



        /// <summary>
        /// Stops the current survey. checkSub is set first and the Kalman filter is reset; stopthe
        /// later sets checkSub back to false. There are three ways to decide that no data was
        /// acquired: GPS was never started; shpstyle 0 with no stored draw points; or any other
        /// shpstyle while DLocalX is exactly 0.0. Each of these shows the no-data message, runs
        /// stopthe and restores the buttons.
        /// </summary>
        private void Quick_Stop_Survey_Click(object sender, EventArgs e)
        {
            checkSub = true;
            KalmanDriver.KalmanFilter.ResetKalmanFilter_CS();
            Quick_Stop_Survey.Enabled = false;
            if (!gps_start)
            {
                MessageBox.Show("취득 된 데이터가 없습니다. 위성 수신 상태를 확인해 주세요");
                stopthe();
                if (datastart)
                {
                    datastart = false;
                    Sattellite.Enabled = true;
                    Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                    Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
                    // Within this branch gps_start is false, so the else arm runs: the plain
                    // satellite image is shown and Gps_Connect is enabled.
                    if (gps_start)
                    {
                        Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
                        GPS_DisConnect.Enabled = true;
                    }
                    else
                    {
                        Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                        Gps_Connect.Enabled = true;
                    }
                    ProjectRemove.Enabled = true;
                }
                GridView.Enabled = true;
                MapRotation.Enabled = true;
            }
            else
            {
                // When shpstyle is 0, emptiness is judged by the draw_point_point count. For any
                // other style it is judged by the current X coordinate. Both no-data paths here
                // call End_SSF and return before Survey_Stop_Func can run.
                if (shpstyle == 0)
                {
                    if (draw_point_point.Count == 0)
                    {
                        MessageBox.Show("취득 된 데이터가 없습니다. 위성 수신 상태를 확인해 주세요");
                        stopthe();
                        if (datastart)
                        {
                            datastart = false;
                            Sattellite.Enabled = true;
                            Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
                            if (gps_start)
                            {
                                Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
                                GPS_DisConnect.Enabled = true;
                            }
                            else
                            {
                                Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                                Gps_Connect.Enabled = true;
                            }
                            ProjectRemove.Enabled = true;
                        }
                        GridView.Enabled = true;
                        MapRotation.Enabled = true;
                        End_SSF();
                        return;
                    }
                }
                else if (gpsConnect.DLocalX == 0.0)
                {
                    MessageBox.Show("취득 된 데이터가 없습니다. 위성 수신 상태를 확인해 주세요");
                    stopthe();
                    if (datastart)
                    {
                        datastart = false;
                        Sattellite.Enabled = true;
                        Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                        Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
                        if (gps_start)
                        {
                            Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
                            GPS_DisConnect.Enabled = true;
                        }
                        else
                        {
                            Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                            Gps_Connect.Enabled = true;
                        }
                        ProjectRemove.Enabled = true;
                    }
                    GridView.Enabled = true;
                    MapRotation.Enabled = true;
                    End_SSF();
                    return;
                }

                // This is the normal stop path once data exists. Survey_Stop_Func runs first, then
                // the click marker is redrawn, and only then are the data-start controls restored.
                this.Survey_Stop_Func();
                this.click_draw();
                if (datastart)
                {
                    datastart = false;
                    Sattellite.Enabled = true;
                    Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                    Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
                    if (gps_start)
                    {
                        Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
                        GPS_DisConnect.Enabled = true;
                    }
                    else
                    {
                        Sattellite.Image = geoSync3.Properties.Resources.sattellite;
                        Gps_Connect.Enabled = true;
                    }
                    ProjectRemove.Enabled = true;
                }
                // With MAPR set, zoom, move, memo, camera, selection and quick-mark controls are
                // turned off. The lines after this block then re-enable Quick_Memo and GridView in
                // every case, so those two end up enabled even when MAPR is set.
                if (MAPR)
                {
                    Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout_off;
                    Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin_off;
                    Zoom_Out_Quick.Enabled = false;
                    Zoom_In_Quick.Enabled = false;
                    GridView.Enabled = false;
                    View_Move.Image = geoSync3.Properties.Resources.move_off;
                    View_Move.Enabled = false;
                    Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
                    Quick_Memo.Enabled = false;
                    Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation_off;
                    Quick_Cam.Enabled = false;
                    Full_ZoomIn.Enabled = false;
                    Full_ZoomOut.Enabled = false;
                    View_ZoomIn.Enabled = false;
                    View_ZoomOut.Enabled = false;
                    Select_Feature_Information_M.Enabled = false;
                    Shape_Select.Enabled = false;
                    Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart_off;
                    Quick_quick_mark.Enabled = false;
                }
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                Quick_Memo.Enabled = true;
                GridView.Enabled = true;
                MapRotation.Enabled = true;
                MapClear.Enabled = true;
            }
        }

        /// <summary>
        /// Returns the form to its idle, not-surveying state. It resets the drawing counters and
        /// continuation flags, clears the stored point, average and accuracy lists and the running
        /// distance, stops the recording flags, and sets the toolbar and menus to their idle images
        /// and enabled states. It does not clear ptColl, feat or feat2.
        /// </summary>
        public void stopthe()
        {
            check_P = true;
            feature_start = false;
            onlyone_start = false;
            start_draw_count = 0;
            continue_object = false;
            quickmark_mode = false;
            Layer_Setting.Enabled = true;
            AppInfo.SelectedFeature = null;
            Setting.Enabled = true;
            shpstyle_draw = false;
            // Clearing draw_point_point matters because Quick_Stop_Survey_Click reads its Count to
            // decide whether a shpstyle 0 survey has any data.
            draw_point_point.Clear();
            avg_point.Clear();
            avg_EstimatedAccuracy.Clear();
            // Resetting g_dist means the next polyline survey's distance starts from zero instead
            // of adding to the previous total.
            g_dist = 0;
            start_thread_check = false;
            start_th = false;
            start_thread2_check = false;
            create_new_layer = false;
            onlyone_start = false;
            loging_start = false;
            Survey_Stop.Enabled = false;
            Select_Feature_Information_M.Enabled = true;
            Take_Picture.Enabled = true;
            continue_feature.Enabled = true;
            Navigation.Enabled = true;
            checkSub = false;
            // g_basicThread_start is set to true here, while the survey recording flags above are
            // all set to false.
            g_basicThread_start = true;
            Quick_Start_Survey.Image = geoSync3.Properties.Resources.start;
            Quick_Stop_Survey.Image = geoSync3.Properties.Resources.stop_off;
            Quick_Pause_Survey.Image = geoSync3.Properties.Resources.pause_off;
            Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start;
            Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo;
            Survey_State.Image = geoSync3.Properties.Resources.fea_4;
            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
            Quick_Start_Survey.Enabled = true;
            Quick_Continue_Start.Enabled = true;
            Quick_quick_mark.Enabled = true;
            Quick_Memo.Enabled = true;
            Survey_Start.Enabled = true;
            Survey_Pause.Enabled = false;
            Survey_Stop.Enabled = false;
            Layer_Remove.Enabled = true;
            BackMapOpen.Enabled = true;
            Offset_Set.Enabled = true;
            menuItem3.Enabled = true;
            Create_Project.Enabled = true;
            Project_Load.Enabled = true;
            Program_Quit.Enabled = true;
            coordinate.Enabled = true;
            Antenna_Hight.Enabled = true;
            Quick_Cam.Enabled = true;
            Quick_Stop_Survey.Enabled = false;
            Quick_Pause_Survey.Enabled = false;
        }

        /// <summary>
        /// Resets the Kalman filter and then passes to Quick_Stop_Survey_Click, which resets it
        /// again and performs the whole stop sequence. The menu stop and the quick-toolbar stop
        /// therefore behave the same way.
        /// </summary>
        private void Survey_Stop_Click(object sender, EventArgs e)
        {
            KalmanDriver.KalmanFilter.ResetKalmanFilter_CS();
            this.Quick_Stop_Survey_Click(null, null);
        }
    }
}
