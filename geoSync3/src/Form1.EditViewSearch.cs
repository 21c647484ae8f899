using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using geoGPS;
using NaviControl;
using NorteZa.Carto;
using NorteZa.Driver;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools;

namespace geoSync3
{
    /// <summary>
    /// Form1 members that the other partial files use and none of them holds: the receiver
    /// connection, the survey state, the shared statics read by the tools, the basic thread,
    /// the survey start, the status panel pages and the menu handlers wired in the Designer.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Member Variables
        GPSConnection gpsConnect = null;
        GPSConnection.StatusCenter_StatusUpdated updateHandler = null;
        GPSConnection.SatellitesStatus satellitesHandler = null;
        GPSConnection.SatNMEAStatus satNmeaHandler = null;
        bool RowOrStrong = true;
        bool m_bConnection = false;

        List<IPoint> listPoint = null;
        List<Point> point = null;
        List<IPoint> draw_point_point = null;
        List<NorteZa.Geometry.POINTD> dpts = null;
        List<IPoint> avg_point = null;
        List<double> avg_EstimatedAccuracy = null;
        IFeature feat = null;
        IFeature2 feat2 = null;
        IPoint[] arra_ipoint = null;

        double PoX = 0, PoY = 0;
        double PPX1 = 0, PPY2 = 0, PPX3 = 0, PPY4 = 0;
        double speed = 0;
        double firstX = 0, firstY = 0;
        int last_pointX = 0, last_pointY = 0;
        RotationAngle RA = new RotationAngle();
        Thread GPStd = null;
        Thread GPStd2 = null;
        Thread BasicThread = null;
        ArrayList _ALTthreadList = null;
        MapCenterAtEvent CenterEvent = null;
        MapDrawPointEvent DrawEvent = null;
        MapClickGPSPointEvent ClickEvent = null;
        bool feature_start = false;

        /// <summary>The tapped point: map coordinates (Clicks) and screen pixel (Click).</summary>
        public static IPoint Clicks = null;
        new System.Drawing.Point Click = new System.Drawing.Point();

        string text = "";
        LayerController sc = new LayerController();
        IFeatureLayer lyr = null;
        string fild = null;
        string checkLay = null;
        Font pont = null;
        string Capition = null;
        double labelN = 0;
        double strfrm = 0;
        string fpath = null;
        DataRoot dataroot = null;
        string label_deg = "";
        string label_string_deg = "";

        // Rotation panel, distance and area guides: set by GridRotation, DistanceCLS, Area_Polygon.
        public static Panel _pls = null;
        public static Button _bt1s = null;
        public static Button _bt2s = null;
        public static Button _bt3s = null;
        public static Button _bt4s = null;
        public static Button _Okeys = null;
        public static Pen Pn = new Pen(Color.Red, 2);
        public static IPoint[] DisP = null;
        public static IPoint[] arrP = null;
        public static Brush Br = null;

        public static bool linestyle = false;
        public static bool navistyle = true;
        public static int shpstyle = 0;
        public static double nav_X = 0;
        public static double nav_Y = 0;
        public static string projectpath = "";
        public static double gridinterval = 0;
        public static string way_point_name = "";
        #endregion

        #region basic thread
        /// <summary>
        /// Starts the live-position loop (GPSConnection_Point_Function) on its own thread. A
        /// running thread is kept, so calling it again does nothing.
        /// </summary>
        private void BasicThread_Start()
        {
            if (BasicThread != null && BasicThread.IsAlive)
                return;
            BasicThread = new Thread(GPSConnection_Point_Function);
            BasicThread.IsBackground = true;
            BasicThread.Start();
        }

        private void BasicThread_Stop()
        {
            if (BasicThread != null)
            {
                try
                {
                    BasicThread.Abort();
                }
                catch
                {
                }
                BasicThread = null;
            }
        }

        /// <summary>
        /// Each fix event marshals the recording dispatch onto the UI thread from a new thread,
        /// as appStatus_StatusUpdated does for the status refresh.
        /// </summary>
        public void satStatus_StatusUpdated()
        {
            Thread th = new Thread(invoke_update_satStatus);
            th.Start();
        }
        #endregion

        #region status panel
        /// <summary>
        /// Shows the page chosen by datwnd_type: page 1 starts from its captions, other pages start
        /// blank; the navigation panel and compass are shown on page 4 only. The page is then
        /// filled at once.
        /// </summary>
        private void DatWnd_ADD_REMOVE()
        {
            datwnd.DatWnd_GPSInformation();
            if (datwnd_type != 1)
            {
                datwnd.label.Text = "";
                datwnd.label1.Text = "";
                datwnd.label2.Text = "";
                datwnd.label3.Text = "";
                datwnd.label5.Text = "";
                datwnd.label6.Text = "";
            }
            if (datwnd_type == 4)
            {
                this.Controls.Add(navigation1);
                this.Controls.Add(naviCompass1);
                this.Controls.SetChildIndex(navigation1, 0);
                this.Controls.SetChildIndex(naviCompass1, 0);
            }
            else
            {
                this.Controls.Remove(navigation1);
                this.Controls.Remove(naviCompass1);
            }
            update_count = 4;
            update_datwnd();
        }

        private void DatWnd_Next1_Click(object sender, EventArgs e)
        {
            datwnd_type = datwnd_type % 8 + 1;
            DatWnd_ADD_REMOVE();
        }

        private void DatWnd_PreView_Click(object sender, EventArgs e)
        {
            datwnd_type = (datwnd_type + 6) % 8 + 1;
            DatWnd_ADD_REMOVE();
        }

        /// <summary>
        /// Hides the status panel (the one-line readout takes its place in the status bar) or
        /// shows it again.
        /// </summary>
        private void Information_ViewSW_Click(object sender, EventArgs e)
        {
            view_status = !view_status;
            Label[] labels = { datwnd.label, datwnd.label1, datwnd.label2, datwnd.label3, datwnd.label4, datwnd.label5, datwnd.label6, datwnd.label7 };
            foreach (Label l in labels)
                l.Visible = !view_status;
            if (view_status)
            {
                this.Controls.Add(datwnd.datwnd_smallmode);
                this.Controls.SetChildIndex(datwnd.datwnd_smallmode, 0);
                P_Show_Hide.Image = geoSync3.Properties.Resources.Hide_Show_show_;
            }
            else
            {
                this.Controls.Remove(datwnd.datwnd_smallmode);
                P_Show_Hide.Image = geoSync3.Properties.Resources.Hide_Show_hide_;
            }
        }
        #endregion

        #region angles
        /// <summary>
        /// Bearing from the current position (x2, y2) to the target (x1, y1), clockwise from grid
        /// north. label_deg gets the whole degrees and label_string_deg the compass direction.
        /// </summary>
        private double GetDeg(double y1, double x1, double y2, double x2)
        {
            double deg = GetDeg2(x1, y1, x2, y2);
            if (deg < 0)
                deg = 0;
            string[] direction = { "북", "북동", "동", "남동", "남", "남서", "서", "북서" };
            label_deg = ((int)deg).ToString();
            label_string_deg = "방향: " + direction[(int)Math.Round(deg / 45.0) % 8];
            return deg;
        }

        /// <summary>
        /// Splits decimal degrees into degrees, minutes and seconds of its absolute value (the
        /// same helper as Select_Feature_Information.Deg2DMS).
        /// </summary>
        private void Deg2DMS(double DecDeg, out int deg, out int min, out double sec)
        {
            double decDeg = Math.Abs(DecDeg);
            deg = (int)decDeg;
            double minute = (decDeg - deg) * 60;
            min = (int)minute;
            sec = (minute - min) * 60;
        }

        private double Rad2Deg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }
        #endregion

        #region device readings
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public class SYSTEM_POWER_STATUS_EX
        {
            public byte BatteryLifePercent;
        }

        /// <summary>
        /// Stand-in for the device's power reading (coredll GetSystemPowerStatusEx): this host
        /// reports 100 %.
        /// </summary>
        private static bool GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX status, bool update)
        {
            status.BatteryLifePercent = 100;
            return true;
        }

        /// <summary>
        /// The device's storage reading (coredll GetStoreInformation) through DriveInfo for the
        /// drive of the working folder; sizes above 4 GB show as 4 GB (the struct holds uint).
        /// </summary>
        private static bool GetStoreInformation(ref STORE_INFORMATION info)
        {
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(Environment.CurrentDirectory));
            info.dwStoreSize = (uint)Math.Min(drive.TotalSize, uint.MaxValue);
            info.dwFreeSize = (uint)Math.Min(drive.AvailableFreeSpace, uint.MaxValue);
            return true;
        }
        #endregion

        #region survey start
        /// <summary>
        /// Shows FrmShapeStyle (layer, point/line/polygon, feature name and memo). On OK the form
        /// switches to recording: stop and pause on, the other jobs locked, the basic thread
        /// stopped, and the SSF log started if asked. Survey_Start_Check tells
        /// Edit_Begin_Start_Shp whether the dialog was confirmed.
        /// </summary>
        private void Survey_Start_Func()
        {
            FrmShapeStyle style;
            if (offset_mode)
            {
                if (gpsConnect.OFFSETLASER)
                    style = new FrmShapeStyle(mapControl1, project_filename, !quickmark_mode, gpsConnect.LASERAZIMUTH + "º, " + gpsConnect.LASERHDISTANCE + "m", gpsConnect.LASERHDISTANCE + "m");
                else
                    style = new FrmShapeStyle(mapControl1, project_filename, !quickmark_mode, gpsConnect.MANUALAZIMUTH + "º, " + gpsConnect.MANUALHORIZONTAL + "m", gpsConnect.MANUALLINEHORIZONTAL + "m");
            }
            else
                style = new FrmShapeStyle(mapControl1, project_filename, !quickmark_mode);
            Survey_Start_Check = style.ShowDialog() == DialogResult.OK;
            if (!Survey_Start_Check)
                return;
            feat_name = style.featurename;
            feat_memo = style.featurememo;
            if (loging_start)
                Init_SSF();
            Survey_Start_State();
        }

        /// <summary>
        /// The recording state of the controls, the reverse of stopthe().
        /// </summary>
        private void Survey_Start_State()
        {
            feature_start = true;
            start_th = true;
            datastart = true;
            Quick_Start_Survey.Image = geoSync3.Properties.Resources.start_down;
            Quick_Pause_Survey.Image = geoSync3.Properties.Resources.pause;
            Quick_Stop_Survey.Image = geoSync3.Properties.Resources.stop;
            Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start_off;
            Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart_off;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
            Sattellite.Image = geoSync3.Properties.Resources.sattellite_off;
            Survey_State.Image = geoSync3.Properties.Resources.fea_1;
            Quick_Start_Survey.Enabled = false;
            Quick_Continue_Start.Enabled = false;
            Quick_quick_mark.Enabled = false;
            Quick_Memo.Enabled = false;
            Sattellite.Enabled = false;
            Quick_Pause_Survey.Enabled = true;
            Quick_Stop_Survey.Enabled = true;
            Survey_Start.Enabled = false;
            Survey_Pause.Enabled = true;
            Survey_Stop.Enabled = true;
            continue_feature.Enabled = false;
            Gps_Connect.Enabled = false;
            GPS_DisConnect.Enabled = false;
            ProjectRemove.Enabled = false;
            Create_Project.Enabled = false;
            Project_Load.Enabled = false;
            Program_Quit.Enabled = false;
            Layer_Remove.Enabled = false;
            BackMapOpen.Enabled = false;
            Layer_Setting.Enabled = false;
            Setting.Enabled = false;
            Take_Picture.Enabled = false;
            BasicThread_Stop();
        }

        private void Edit_Begin_Start_Shp()
        {
            string[] shape_type = { "_point", "_polyline", "_polygon" };
            Edit_Begin_Start_Layer(shape_type[shpstyle]);
        }

        /// <summary>
        /// Quick mark: always the project's "_point(Quick)" layer.
        /// </summary>
        private void Edit_Begin_Start_Shp1()
        {
            Edit_Begin_Start_Layer("_point");
        }

        /// <summary>
        /// Selects the layer the survey writes into, creating it from the empty template (and
        /// listing it in the .gsp) when the map doesn't hold it yet, opens its edit session and
        /// creates the feature. A continued survey writes into the selected feature instead.
        /// </summary>
        private void Edit_Begin_Start_Layer(string shape_type)
        {
            if (!Survey_Start_Check)
                return;
            int index = -1;
            string layer_name = projectpath + shape_type + (quickmark_mode ? "(Quick)" : "");
            for (int i = 0; i < mapControl1.Map.LayerCount; i++)
            {
                ILayer layer = mapControl1.Map.GetLayer(i);
                if (continue_object ? layer.Class.InPtr == AppInfo.SelectedFeature.Class.InPtr : layer.Caption == layer_name)
                    index = i;
            }
            if (index == -1)
            {
                File_Copy(shape_type);
                Layer_Add(shape_type);
                ProjectFile_Write(shape_type);
                index = mapControl1.Map.LayerCount - 1;
            }
            layerControlForCombox1.Refresh();
            layerControlForCombox1.SetLayer(index);
            IFeatureClass featureclass = (IFeatureClass)layerControlForCombox1.GetLayer().Class;
            featureclass.BeginEdit();
            feat = continue_object ? AppInfo.SelectedFeature : featureclass.CreateFeature();
            feat2 = feat as IFeature2;
            mapControl1.MapRefresh();
        }

        /// <summary>
        /// Continues recording into the selected feature: its layer, name and memo are kept, and
        /// the survey starts paused until the pause button resumes it.
        /// </summary>
        private void Quick_Continue_Start_Click(object sender, EventArgs e)
        {
            if (AppInfo.SelectedFeature == null)
            {
                MessageBox.Show("도형을 선택하세요.");
                return;
            }
            aa2 = 0;
            check_P = false;
            quickmark_mode = false;
            continue_object = true;
            continueCheck = true;
            GeometryType type = AppInfo.SelectedFeature.Shape.Type;
            shpstyle = type == GeometryType.Polyline ? 1 : (type == GeometryType.Polygon ? 2 : 0);
            feat_name = Convert.ToString(AppInfo.SelectedFeature.GetValue(1));
            feat_memo = Convert.ToString(AppInfo.SelectedFeature.GetValue(2));
            Survey_Start_Check = true;
            Survey_Start_State();
            Edit_Begin_Start_Shp();
            gps_pause = false;
            Quick_Pause_Survey_Click(null, null);
        }

        private void continue_feature_Click(object sender, EventArgs e)
        {
            Quick_Continue_Start_Click(null, null);
        }
        #endregion

        #region menu: file
        /// <summary>
        /// Adds a drawing (.shp or .dxf) to the map and lists it in the project's .gsp file.
        /// </summary>
        private void BackMapOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "도면 (*.shp;*.dxf)|*.shp;*.dxf";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            string dir = Path.GetDirectoryName(dlg.FileName);
            string filename = Path.GetFileName(dlg.FileName);
            IDataFactory factory;
            if (filename.ToLower().EndsWith(".dxf"))
                factory = new NorteZa.Driver.Ogr.OgrDataFactory(dir);
            else
                factory = new NorteZa.Driver.Shape.ShapeDataFactory(dir);
            IFeatureLayer alayer = new FeatureLayerClass((IFeatureClass)factory.Open(filename, true));
            mapControl1.Map.AddLayer(alayer);
            dataroot.AddRoot(dlg.FileName);
            using (StreamWriter sw = new StreamWriter("\\My Documents\\\\My Project\\\\" + project_filename + ".gsp", true, System.Text.Encoding.UTF8))
                sw.WriteLine(dlg.FileName);
            map_load = true;
            LayerAdd_State();
            // As opening a project ends: the full extent, the scale shown and the live position loop.
            mapControl1.Map.Envelope = mapControl1.Map.FullEnvelope;
            mapControl1.MapRefresh();
            View_Scale();
            BasicThread_Start();
        }

        private void Layer_Remove_Click(object sender, EventArgs e)
        {
            ILayer layer = layerControlForCombox1.GetLayer();
            if (layer == null)
            {
                MessageBox.Show("레이어를 선택해 주세요");
                return;
            }
            dataroot.RemoveRoot(layer.Caption);
            // The layer's line leaves the project's .gsp too, so it stays removed when the project is opened again.
            string gsp = "\\My Documents\\\\My Project\\\\" + project_filename + ".gsp";
            File.WriteAllLines(gsp, Array.FindAll(File.ReadAllLines(gsp), line => Path.GetFileNameWithoutExtension(line.Replace('\\', '/')) != layer.Caption));
            mapControl1.Map.RemoveAtLayer(layer);
            layerControlForCombox1.Refresh();
            mapControl1.MapRefresh();
        }

        private void Program_Quit_Click(object sender, EventArgs e)
        {
            BasicThread_Stop();
            if (gpsConnect.IsTracking)
                gpsConnect.gps_Disconnect();
            this.Close();
            Application.Exit();
        }
        #endregion

        #region menu: edit
        private void Shape_Select_Click(object sender, EventArgs e)
        {
            ITool tool = new ToolSelected(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), BasicThread, "select");
            tool.OnCreate(mapControl1);
            mapControl1.CurTool = tool;
            select_cancel.Enabled = Shape_Edit.Enabled = Shape_Del.Enabled = Draw_Object.Enabled = true;
        }

        private void select_cancel_Click(object sender, EventArgs e)
        {
            select_cancel.Enabled = Shape_Edit.Enabled = Shape_Del.Enabled = Draw_Object.Enabled = false;
            AppInfo.SelectedFeature = null;
            Normal_Mouse();
            mapControl1.MapRefresh();
        }

        private void Shape_Edit_Click(object sender, EventArgs e)
        {
            if (AppInfo.SelectedFeature == null)
            {
                MessageBox.Show("도형을 선택하세요.");
                return;
            }
            ITool tool = new ToolUpdateGeometry(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), AppInfo.SelectedFeature, layerControlForCombox1);
            tool.OnCreate(mapControl1);
            mapControl1.CurTool = tool;
            ((ToolUpdateGeometry)tool).show();
        }
        #endregion

        #region menu: view
        private void VIEW_CENTER_GPS_Click(object sender, EventArgs e)
        {
            view_center_gps = true;
            IPoint pt = new PointClass();
            pt.X = gpsConnect.DLocalX;
            pt.Y = gpsConnect.DLocalY;
            GPSConnection_Point_CenterAtEvent(pt);
        }

        private void VIEW_CENTER_USER_Click(object sender, EventArgs e)
        {
            view_center_gps = false;
            if (Clicks != null)
                GPSConnection_Point_CenterAtEvent(Clicks);
        }

        private void View_ZoomIn_Click(object sender, EventArgs e)
        {
            Zoom_In_Quick_Click(sender, e);
        }

        private void View_ZoomOut_Click(object sender, EventArgs e)
        {
            mouse_state.Image = geoSync3.Properties.Resources.mouse_zoomin;
            ITool tool = new ToolZoomOutUser(scale);
            tool.OnCreate(mapControl1);
            mapControl1.CurTool = tool;
        }

        private void View_Move_Click(object sender, EventArgs e)
        {
            View_Move_Click_1(sender, e);
        }
        #endregion

        #region menu: destination
        private void Map_Search_Click(object sender, EventArgs e)
        {
            mouse_state.Image = geoSync3.Properties.Resources.mouse_point_locate;
            ITool tool = new Map_Search(mapControl1, nav_point);
            tool.OnCreate(mapControl1);
            mapControl1.CurTool = tool;
        }

        private void Attribute_Search_Click(object sender, EventArgs e)
        {
            FormPOIFinder finder = new FormPOIFinder(mapControl1);
            DialogResult found = finder.ShowDialog();
            mapControl1.MapRefresh();
            // A found feature taken as destination goes on to the destination manager.
            if (found == DialogResult.OK)
                Map_Search2(mapControl1);
        }

        /// <summary>
        /// A destination typed in as X/Y or as degree/minute/second joins the destination list,
        /// which the destination manager then shows for choosing.
        /// </summary>
        private void Coordinate_Search_Click_1(object sender, EventArgs e)
        {
            Coordinate_Add coord_add = new Coordinate_Add();
            coord_add.ShowDialog();
            if (!coord_add.CHECKSTATE)
                return;
            if (coord_add.CHOOSE)
                nav_point.Add(coord_add.WAYPOINTNAME + ",True," + coord_add.COORX + "," + coord_add.COORY);
            else
                nav_point.Add(coord_add.WAYPOINTNAME + ",False," + coord_add.LATDO + "," + coord_add.LATBUN + "," + coord_add.LATCHO + "," + coord_add.LONDO + "," + coord_add.LONBUN + "," + coord_add.LONCHO);
            SearchPoint_Manger_Click(null, null);
        }
        #endregion
    }
}
