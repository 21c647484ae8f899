/*
 * Ends a GPS survey, creates new projects and sets up per-shape-type shapefile layers for a mobile
 * mapping form, with all state held in shared Form1 fields. Survey_Stop_Func stops the logging
 * threads and, for a point survey, averages the most accurate GPS fixes into one point. It saves
 * that point to the feature and then to the combo-selected layer's feature class, and afterwards
 * resets survey flags and toolbar controls and restarts the basic thread. Create_Project_Click
 * appends the current settings to the open project's .gsp file, clears navigation, counters and
 * map layers, creates an empty .gsp for the new name and loads a Map for it. File_Copy, Layer_Add
 * and ProjectFile_Write share one naming scheme, project folder + projectpath + shape type, with
 * "(Quick)" added while quickmark_mode is set. Layer_Add opens the shapefile that File_Copy must
 * already have placed there, and ProjectFile_Write records its path in the .gsp file.
 */
#region using System;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools;
#endregion

namespace geoSync3
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Finishes the current survey on the UI thread, so every Thread.Sleep and DoEvents below
        /// blocks or pumps the form itself. Its local save_failed decides whether the final
        /// confirmation is shown.
        /// </summary>
        private void Survey_Stop_Func()
        {
            check_P = true;
            feature_start = false;
            onlyone_start = false;
            int i = 0;
            bool save_failed = false;
            // Keeps start_th false across ten 30 ms sleeps, about 300 ms in all, before threads
            // are aborted.
            for (i = 0; i < 10; i++)
            {
                start_th = false;
                Thread.Sleep(30);
            }
            // Runs only when both thread flags are set. The loop runs once per entry in
            // _ALTthreadList, calling Abort on the GPStd2 reference each time and ignoring any
            // exception Abort throws.
            if (start_thread_check == true && start_thread2_check == true)
            {
                for (i = 0; i < _ALTthreadList.Count; i++)
                {
                    start_thread_check = false;
                    if (GPStd2 != null)
                    {
                        try
                        {
                            GPStd2.Abort();
                        }
                        catch
                        {
                        }
                    }
                }
                _ALTthreadList.Clear();
            }
            // Pumps pending window messages, then waits two more 30 ms steps before closing the
            // shape file session.
            System.Windows.Forms.Application.DoEvents();
            for (i = 0; i < 2; i++)
            {
                Thread.Sleep(30);
            }
            End_SSF();
            // When the survey is not a continuation of an existing object, one of the per-type
            // counters goes up: 0 counts a point, 1 a polyline and 2 a polygon.
            if (!continue_object)
            {
                if (shpstyle == 1)
                    feat_polyline_count++;
                else if (shpstyle == 0)
                    feat_point_count++;
                else if (shpstyle == 2)
                    feat_polygon_count++;
            }
            // avg_point is a new list built from draw_point_point, so reordering it below leaves
            // draw_point_point's order alone.
            arra_ipoint = new NorteZa.Geometry.PointClass[draw_point_point.Count];
            avg_point = new System.Collections.Generic.List<IPoint>(draw_point_point);
            // Averaging and saving happen only for a GPS-driven survey whose shpstyle is neither
            // polyline (1) nor polygon (2).
            if (gps_start && shpstyle != 1 && shpstyle != 2)
            {
                double x = 0;
                double y = 0;
                double z = 0;
                // Bubble sort, ascending by avg_EstimatedAccuracy. Each point is swapped together
                // with its accuracy value so the two lists stay paired by index. This needs at
                // least as many accuracy entries as points.
                for (i = 0; i < avg_point.Count - 1; i++)
                {
                    for (int j = 1; j < avg_point.Count - i; j++)
                    {
                        if (avg_EstimatedAccuracy[j - 1] > avg_EstimatedAccuracy[j])
                        {
                            IPoint temp = avg_point[j - 1];
                            avg_point[j - 1] = avg_point[j];
                            avg_point[j] = temp;
                            double temp_accuracy = avg_EstimatedAccuracy[j - 1];
                            avg_EstimatedAccuracy[j - 1] = avg_EstimatedAccuracy[j];
                            avg_EstimatedAccuracy[j] = temp_accuracy;
                        }
                    }
                }
                long total_count = 0;
                // With more than three fixes only the first 68.7 %, rounded, are averaged. For
                // example, 10 fixes give 6.87, which rounds to 7, and 4 fixes give 2.748, which
                // rounds to 3. With three or fewer, all of them are used.
                if (avg_point.Count > 3)
                    total_count = (long)(Math.Round((avg_point.Count * 68.7 / 100)));
                else
                    total_count = avg_point.Count;
                // Sums the leading total_count points, which after the sort are those with the
                // smallest accuracy values.
                for (i = 0; i < total_count; i++)
                {
                    x += avg_point[i].X;
                    y += avg_point[i].Y;
                    z += avg_point[i].Z;
                }
                // If draw_point_point was empty, total_count is 0 and the division gives NaN for
                // each coordinate, which then becomes the stored point.
                x = x / total_count;
                y = y / total_count;
                z = z / total_count;
                IPoint point_pt = new NorteZa.Geometry.PointClass();
                point_pt.X = x;
                point_pt.Y = y;
                point_pt.Z = z;

                // The feature is written only when linestyle is false; otherwise the averaged
                // point is discarded.
                if (!linestyle)
                {
                    // Attribute fields are set by position: 0 is the running count, 1 the name and
                    // 2 the memo.
                    feat.SetValue(0, feat_name_count);
                    feat.SetValue(1, feat_name);
                    feat.SetValue(2, feat_memo);
                    // The receiver's time string is rewritten by Convert_GPS_Time into a date "T"
                    // 24-hour time form before it goes into field 5.
                    string gps_time = gpsConnect.GPSTime;
                    Convert_GPS_Time(ref gps_time);
                    // If fields 4 or 5 fail to accept a value, the exception is swallowed so the
                    // shape can still be saved.
                    try
                    {
                        feat.SetValue(4, "hiker-icon");
                        feat.SetValue(5, gps_time);
                    }
                    catch
                    {
                    }
                    // A failure here shows the error and sets save_failed, which suppresses the
                    // "저장완료" message at the end.
                    try
                    {
                        feat.Shape = point_pt;
                        feat.Save();
                    }
                    catch (Exception ex)
                    {
                        save_failed = true;
                        MessageBox.Show(ex.Message);
                    }
                    // Waits one second between saving the feature and committing edits on the
                    // layer currently selected in layerControlForCombox1.
                    Thread.Sleep(1000);
                    try
                    {
                        ((IFeatureClass)((IFeatureLayer)layerControlForCombox1.GetLayer()).Class).SaveEdit();
                    }
                    catch (Exception ex)
                    {
                        save_failed = true;
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            System.Windows.Forms.Application.DoEvents();
            for (i = 0; i < 5; i++)
            {
                Thread.Sleep(30);
            }
            // Redraws the map so the new feature appears, then returns survey state and controls
            // to idle.
            mapControl1.MapRefresh();
            Survey_State.Image = geoSync3.Properties.Resources.fea_4;
            start_draw_count = 0;
            continue_object = false;
            quickmark_mode = false;
            Layer_Setting.Enabled = true;
            AppInfo.SelectedFeature = null;
            Setting.Enabled = true;
            shpstyle_draw = false;
            // draw_point_point and avg_point are separate lists, so both are cleared, along with
            // the accuracy list, before the next survey collects fresh fixes.
            draw_point_point.Clear();
            avg_point.Clear();
            avg_EstimatedAccuracy.Clear();
            g_dist = 0;

            // Clears every thread and logging flag. The second abort block below therefore runs
            // only if something sets both flags back to true after this point.
            start_thread_check = false;
            start_th = false;
            start_thread2_check = false;
            create_new_layer = false;
            onlyone_start = false;
            loging_start = false;
            Survey_Stop.Enabled = false; //측량종료 비활성화
            Select_Feature_Information_M.Enabled = true;
            Take_Picture.Enabled = true;
            continue_feature.Enabled = true;
            Navigation.Enabled = true;

            // Toolbar images switch to their idle versions: start and continue buttons are active,
            // stop and pause show as off.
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
            Survey_Stop.Enabled = false; //측량종료 비활성화
            Layer_Remove.Enabled = true;//레이어 삭제 활성
            BackMapOpen.Enabled = true;
            Offset_Set.Enabled = true;//거리 및 옵셋 
            menuItem3.Enabled = true;
            Create_Project.Enabled = true;
            Project_Load.Enabled = true;
            Program_Quit.Enabled = true;
            coordinate.Enabled = true;
            Antenna_Hight.Enabled = true;
            Quick_Cam.Enabled = true;
            Quick_Stop_Survey.Enabled = false; //측량종료 비활성화
            Quick_Pause_Survey.Enabled = false;
            // Restarts the basic background thread, then repeats the same 300 ms start_th wait and
            // thread-abort sequence used at the top.
            BasicThread_Start();
            for (i = 0; i < 10; i++)
            {
                start_th = false;
                Thread.Sleep(30);
            }
            System.Windows.Forms.Application.DoEvents();
            for (i = 0; i < 2; i++)
            {
                Thread.Sleep(30);
            }
            if (start_thread_check == true && start_thread2_check == true)
            {
                for (i = 0; i < _ALTthreadList.Count; i++)
                {
                    start_thread_check = false;
                    if (GPStd2 != null)
                    {
                        try
                        {
                            GPStd2.Abort();
                        }
                        catch
                        {
                        }
                    }
                }
                _ALTthreadList.Clear();
            }
            System.Windows.Forms.Application.DoEvents();
            for (i = 0; i < 2; i++)
            {
                Thread.Sleep(30);
            }
            // quickmark_mode was set false above, so the control re-enabling always runs here;
            // the confirmation shows only when saving succeeded.
            if (quickmark_mode == false)
            {
                if (!save_failed)
                    MessageBox.Show("저장완료");
                checkSub = false;
                // Marks the basic thread as started for other code that reads g_basicThread_start.
                g_basicThread_start = true;
                MapRotation.Enabled = true;
                MapClear.Enabled = true;
                GridView.Enabled = true;
            }
        }
        /// <summary>
        /// Rewrites a Korean AM/PM date-time string in place into "date T time" form with a 24-hour
        /// hour. Exceptions are swallowed, so input that does not match is left unchanged or only
        /// partly rewritten.
        /// </summary>
        private void Convert_GPS_Time(ref string str_gpstime)
        {
            try
            {
                string[] temp_1;
                string temp_2;
                string[] hour_time_result;
                int hour_time;
                string[] temp;
                // PM case. For a date part D, "D 오후 3:04:05" is split on '후' into "D 오" and "
                // 3:04:05". Spaces are removed and hour 3 becomes 15, giving "15:04:05". " 오" is
                // then stripped from the first part, so the result is "DT15:04:05". Hour 12 stays
                // 12.
                if (-1 != str_gpstime.IndexOf("오후"))
                {
                    temp_1 = str_gpstime.Split(new char[] { '후' });
                    temp_2 = temp_1[1];
                    temp_2 = temp_2.Replace(" ", "");
                    hour_time_result = temp_2.Split(new char[] { ':' });
                    hour_time = Convert.ToInt32(hour_time_result[0]);
                    if (hour_time < 12)
                        hour_time += 12;
                    temp_2 = temp_2.Remove(0, hour_time_result[0].Length);
                    temp_2 = temp_2.Insert(0, hour_time.ToString());
                    temp_1[0] = temp_1[0].Replace(" 오", "");
                    str_gpstime = temp_1[0] + "T" + temp_2;
                }
                else if (-1 != str_gpstime.IndexOf("오전"))
                {
                    // AM case: " 오전 " becomes the "T" separator, and the time part's hour is
                    // examined on its own.
                    str_gpstime = str_gpstime.Replace(" 오전 ", "T");
                    temp_1 = str_gpstime.Split(new char[] { 'T' });
                    temp = temp_1[1].Split(new char[] { ':' });
                    // 오전 12 is the hour after midnight: "12:05:10" becomes "00:05:10".
                    if ("12" == temp[0])
                        str_gpstime = temp_1[0] + "T00" + temp_1[1].Substring(2);
                    // A one-digit hour is zero-padded: "D 오전 9:07:00" becomes "DT09:07:00". The
                    // hour "12" has length 2, so it never reaches this branch.
                    if (1 == temp[0].Length)
                    {
                        temp[0] = '0' + temp[0];
                        temp_1[1] = temp_1[1].Remove(0, 1);
                        temp_1[1] = temp_1[1].Insert(0, temp[0]);
                        str_gpstime = temp_1[0] + "T" + temp_1[1];
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sets the layer combo popup height to 200 and refreshes the status display when the form
        /// loads.
        /// </summary>
        private void Form_Load(object sender, System.EventArgs e)
        {
            layerControlForCombox1.PopupLayerListHeight = 200;
            appStatus_StatusUpdated();
        }

        /// <summary>
        /// The bitmap is built from bytes read into a MemoryStream. The steps up to the dialog,
        /// including the settings append and the new LayerController and Kalman reset, run even if
        /// the user then cancels.
        /// </summary>
        private void Create_Project_Click(object sender, System.EventArgs e)
        {
            pointimag = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\point.bmp")));
            RA = new RotationAngle();
            if (check_Grid)
            {
                OkeyClick(null, null);
            }
            // When a project is already open, its .gsp file gets two more lines before switching.
            // One is the coordinate setting; the other holds rotation and style values, "로테이션$"
            // followed by rotvalue, lineS, RGB and PontS separated by '#'.
            if (project_count == true)
            {
                System.IO.FileStream fs = new System.IO.FileStream("\\My Documents\\\\My Project\\\\" + project_filename + ".gsp", System.IO.FileMode.Append, System.IO.FileAccess.Write);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.WriteLine(coord);
                sw.Flush();
                sw.WriteLine("로테이션$" + rotvalue + "#" + lineS + "#" + RGB + "#" + PontS);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            sc = new LayerController();
            KalmanDriver.KalmanFilter.ResetKalmanFilter_CS();
            FrmNewProject fr = new FrmNewProject();
            System.Windows.Forms.DialogResult dr = fr.ShowDialog();
            if (dr == DialogResult.Cancel) return;
            MAPR = false;
            checkSub = false;
            MapRotation.Text = "Map 회전 ON";
            MapRotation.Enabled = true;


            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;

            Zoom_Out_Quick.Enabled = true;
            Zoom_In_Quick.Enabled = true;

            GridView.Enabled = true;
            menuItem3.Enabled = true;
            start_navi = false;
            NaviCheck = false;
            naviCount = 0;
            nav_point = new List<string>();
            // Creates a waypoint manager over the new empty nav_point list and clears it; any
            // exception is ignored.
            try
            {
                NaviControl.WayPointManager wpManager = new NaviControl.WayPointManager(nav_point);

                NaviCheck = false;
                wpManager.CHECKNAVI = NaviCheck;
                wpManager.itemClear();
            }
            catch
            {
            }
            feat_point_count = 0;
            feat_polyline_count = 0;
            feat_polygon_count = 0;
            point_count = 0;
            Clicks = null;
            Click = new System.Drawing.Point();
            mapControl1.MapRefresh();
            // Walks indexes from LayerCount down to 0, removing from the top so lower indexes do
            // not shift. Each failed removal is ignored.
            if (mapControl1.Map != null)
            {
                int layerCnt = mapControl1.Map.LayerCount;
                for (int i = layerCnt; i >= 0; i--)
                {
                    try
                    {
                        mapControl1.Map.RemoveAtLayer(i);
                    }
                    catch
                    {
                    }
                }
            }

            init_project();
            project_count = true;
            projectpath = fr.projectname;
            // An empty project name returns here, after the old state has been reset but before
            // any files or map are created.
            if (fr.projectname == "")
                return;
            Layer_Setting.Enabled = true;
            BasicThread_Stop();
            projectcount++;
            Initssf = false;
            Init_SSF();
            NewProject_Click_State();

            // CreateText creates or empties the new .gsp and closes it at once; later lines are
            // appended by ProjectFile_Write and by the block near the top of this method.
            System.IO.StreamWriter project_sw = System.IO.File.CreateText("\\My Documents\\\\My Project\\\\" + fr.projectname + ".gsp");
            
            strong = "\\My Documents\\\\My Project\\\\" + fr.projectname + "_fitter_Strong.txt";
            project_sw.Close();
            project_filename = fr.projectname;
            ProjectName = fr.projectname;
            try
            {
                // A failed Map load only shows a message; the zoom and scale steps below still
                // run.
                Map mm = new Map(fr.projectname);
                mapControl1.Map = mm;
                mapControl1.MapRefresh();
                layerControlForCombox1.Map = mapControl1;
            }
            catch (Exception ss)
            {
                MessageBox.Show("Can not load map files,\r\nor file error.\r\nPlease check the file.\r\n" + ss.Message);

            }
            // Zooms in by a factor of 2 through the command interface, then resets the rotation
            // and style values that the next project switch will append.
            ICommand iZOOM1 = new geoSync3.CommandZoomIn(2);
            iZOOM1.OnCreate(mapControl1);
            iZOOM1.OnClick();
            View_Scale();
            GridView.Enabled = false;
            view_scale = true;
            rotvalue = 0;
            RGB = null;
            lineS = null;
            PontS = null;
        }

        /// <summary>
        /// Deletes the selected feature inside a BeginEdit/SaveEdit pair. The selection is cleared
        /// before SaveEdit, so nothing keeps a reference to the deleted feature.
        /// </summary>
        private void Shape_Del_Click(object sender, System.EventArgs e)
        {
            if (AppInfo.SelectedFeature == null)
            {
                MessageBox.Show("도형을 선택하세요.");
            }
            else
            {
                IFeatureClass pFeatureClass = AppInfo.SelectedFeature.Class;
                pFeatureClass.BeginEdit();
                pFeatureClass.DeleteFeature(AppInfo.SelectedFeature);
                AppInfo.SelectedFeature = null;
                pFeatureClass.SaveEdit();
                mapControl1.MapRefresh();
            }
        }

        /// <summary>
        /// Copies the empty template's .shp, .shx and .dbf into the project folder under
        /// projectpath + shape_type, with "(Quick)" added in quick-mark mode. FileInfo.CopyTo
        /// without overwrite throws if a target file already exists.
        /// </summary>
        private void File_Copy(string shape_type)
        {
            if (quickmark_mode == true)
            {
                System.IO.FileInfo f1 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".shp");
                f1.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + "(Quick).shp");

                System.IO.FileInfo f2 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".shx");
                f2.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + "(Quick).shx");

                System.IO.FileInfo f3 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".dbf");
                f3.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + "(Quick).dbf");
            }
            else
            {
                System.IO.FileInfo f1 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".shp");
                f1.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + ".shp");

                System.IO.FileInfo f2 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".shx");
                f2.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + ".shx");

                System.IO.FileInfo f3 = new System.IO.FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty" + shape_type + ".dbf");
                f3.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath + shape_type + ".dbf");
            }
        }

        /// <summary>
        /// The template layer opened first is replaced by the project copy of the same shape type.
        /// That copy must already exist, as made by File_Copy with the same quickmark_mode value.
        /// </summary>
        private void Layer_Add(string shape_type)
        {
            //파일 경로 설정하기.
            NorteZa.Driver.IDataFactory dataFactory = new NorteZa.Driver.Shape.ShapeDataFactory("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\maps\\\\");
            IFeatureClass featClass = (IFeatureClass)dataFactory.Open("empty" + shape_type + ".shp", true);
            IFeatureLayer fl = new FeatureLayerClass(featClass);

            string str_filepath = "\\My Documents\\\\My Project\\\\";
            string layer_name = null;
            dataFactory = new NorteZa.Driver.Shape.ShapeDataFactory(str_filepath);
            string project_shape_file_name = "";
            if (quickmark_mode == true)
            {
                project_shape_file_name = projectpath + shape_type + "(Quick).shp";
                layer_name = projectpath + shape_type + "(Quick)";
            }
            else
            {
                project_shape_file_name = projectpath + shape_type + ".shp";
                layer_name = projectpath + shape_type;
            }
            featClass = (IFeatureClass)dataFactory.Open(project_shape_file_name, true);
            fl = new FeatureLayerClass(featClass);
            // The layer is registered with dataroot as the folder path plus layer name, without
            // the .shp extension, before it is added to the map.
            dataroot.AddRoot(str_filepath + layer_name);
            managermode = false;
            mapControl1.Map.AddLayer(fl);
        }

        /// <summary>
        /// Appends one line naming the layer's .shp path to project_filename.gsp. The line uses
        /// single backslash separators, and the name mirrors File_Copy's naming.
        /// </summary>
        private void ProjectFile_Write(string shape_type)
        {
            System.IO.FileStream fs = new System.IO.FileStream("\\My Documents\\\\My Project\\\\" + project_filename + ".gsp", System.IO.FileMode.Append, System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8);
            if (quickmark_mode == true)
            {
                sw.WriteLine("\\My Documents\\My Project\\" + projectpath + shape_type + "(Quick).shp");
            }
            else
            {
                sw.WriteLine("\\My Documents\\My Project\\" + projectpath + shape_type + ".shp");
            }
            sw.Flush();
            sw.Close();
            fs.Close();
        }
    }
}
