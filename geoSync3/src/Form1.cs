/*
 * Main form of a GPS field-survey program. It wires the receiver's status events, collection state
 * and an on-screen information panel together. The constructor subscribes handlers on a
 * GPSConnection, builds the extra menu entries, loads marker images and hosts the panel's labels
 * on the form. Each status event starts a short-lived thread that marshals update_datwnd onto the
 * UI thread. There, counters throttle the work: battery icons refresh every tenth update and the
 * panel every fifth, and datwnd_type chooses which panel is drawn. A separate satellite path,
 * update_satStatus, consumes the start_th trigger and starts one point, polyline or polygon
 * recording thread, chosen by the geometry of the selected layer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;



using geoGPS;
using geoHelp;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools;
using System.Collections.Generic;

namespace geoSync3
{	
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        private IContainer components = null;
        bool view_scale = false;
        public string coord = null;
        public int checkNME = 0;
        public int checkcoordi = 0;
        private int feat_id = 0;

        public int checkCount = 0;
        public int ach = 0;

        /// <summary>
        /// Five-second timer wired to Time_Tick; it is configured in the constructor but not
        /// started there.
        /// </summary>
        System.Windows.Forms.Timer stop_time = new System.Windows.Forms.Timer();

        /// <summary>
        /// Holds the eight labels that the constructor hosts on this form; update_datwnd overwrites
        /// their text for whichever panel datwnd_type selects.
        /// </summary>
        DatWnd datwnd = new DatWnd();
        /// <summary>
        /// The four marker images are decoded in init_project from files read fully into memory.
        /// </summary>
        Image pointimag = null;
        Image destinationimage = null;
        Image locationimage = null;
        Image position = null;
        IPoint arr_Polyline = new PointClass();
        System.Drawing.Point[] arr_screenPoint = new System.Drawing.Point[2];
        /// <summary>
        /// Created in the constructor from mapControl1, so it can only exist after
        /// InitializeComponent has built the map control.
        /// </summary>
        Dele_DrawObject dele_draw = null;
        IFeature pFeature1 = null;
        IPointCollection line1 = null;
        IFeatureClass pFeatureClass1 = null;
        /// <summary>
        /// Plays both the navigation proximity cues and the satellite/PDOP warning in
        /// update_datwnd.
        /// </summary>
        WavPlay wavplay = new WavPlay();
        bool debug = false;
        int debug_count = 0;
        bool gps_check = false;
        /// <summary>
        /// Counts status updates; at 5 it resets to 0 and the information panel is refreshed, so
        /// the panel redraws on every fifth update.
        /// </summary>
        int update_count = 0;
        /// <summary>
        /// Counts status updates; at 10 it resets and the battery icons, offset indicator and
        /// status sound are refreshed.
        /// </summary>
        int graphic_update = 0;
        /// <summary>
        /// Replaced on every status event; each thread only marshals update_datwnd onto the UI
        /// thread and then ends.
        /// </summary>
        Thread th_datwnd = null;
        /// <summary>
        /// Created only when the receiver reports the NMEA device type; it points at
        /// update_satStatus.
        /// </summary>
        sat_datwnd datwnd_sat = null;
        /// <summary>
        /// Three one-shot latches, one per distance band to the navigation target. A band's sound
        /// plays only while its flag is true, and playing it clears that flag and re-arms the other
        /// two.
        /// </summary>
        bool navi_level1 = true;
        bool navi_level2 = true;
        bool navi_level3 = true;
        double offset_X = 0;
        double offset_Y = 0;
        bool offset_mode = false;
        int navi_count = 0;
        /// <summary>
        /// Local position from the previous heading-up update; GetHeadUpDegree compares it with the
        /// current position, and it starts at 0,0.
        /// </summary>
        double pre_pointX = 0.00;
        double pre_pointY = 0.00;
        double pre_angle = 0;
        /// <summary>
        /// Bearing handed to the navigation control. In calibrated mode its integer part from the
        /// previous update is what the panel shows.
        /// </summary>
        double triangle_degree = 0;
        /// <summary>
        /// Added to the local height before it is shown as Z in coordinate panel 7.
        /// </summary>
        double antenna = 0;
        int debug_count2 = 0;
        bool start_thread_check = false;
        bool start_thread2_check = false;

        public int aa = 0;
        bool g_basicThread_start = false;
        public int mainindex = 0;
        bool view_status = false;
        bool view_center_gps = true;
        public int aa2 = 0;
        int count = 0;
        bool map_load = false;
        int point_count = 0;
        bool gps_pause = false;
        double first_coordX = 0;
        double first_coordY = 0;
        double line_offset_X = 0;
        double line_offset_Y = 0;
        bool polyline_count = true;
        IGeometry continue_geo = null;
        bool onlyone_start = false;
        int debug_count3 = 0;
        Thread gpscon = null;
        int firest = 0;
        int count2 = 0;
        bool quickmark_mode = false;
        int quickmark_count = 0;
        MenuStateEvent StateEvent = null;

        double line_offset_XP = 0;
        double line_offset_YP = 0;

        public double var_count = 0;
        int pointC = 0;
        bool polygoncount = true;
        int icountLIST = 0;
        int icountCPT = 0;
        private bool start_center = false;

        bool bugtest = false;
        bool timer_stop = false;


        public bool checkSub = false;
        double g_dist = 0;

        int minus_count = 1;
        int start_draw_count = 0;

        int save_num = 10;

        int x1 = 0;
        int x2 = 0;
        int iIndex = 1;

        int shp_save_num = 10;


        IPoint[] pts = null;
        bool first_view = true;
        bool run_cameramode = false;


        // Camera 
        public bool CAMERACHECK = false;
        public int aclick = 0;
        bool check_P = false;
        string raw = null;
        string strong = null;

        int projectcount = 0;
        bool project_count = false;
        public int AA = 0;
        public bool datastart = false;

        bool Initssf = false;
        bool startssf = false;
        bool endfeature = false;
        public bool check_G = false;
        string feat_name = "";
        string feat_memo = "";
        int filterC = 0;
        bool Survey_Start_Check = true;
        bool start_th = false;

        bool shpstyle_draw = false;

        /// <summary>
        /// While true, point triggers are counted in aa. The trigger that finds aa already at 3
        /// clears checklog, check_P and aa instead of starting a thread.
        /// </summary>
        public bool checklog = false;

        public int quick_c = 0;
        bool Quick_Start = true;


        public bool continueCheck = false;
        int coordinate_count = 0;

        ITool tool1 = null;

        public Form1()
        {

            RowOrStrong = true;
            m_bConnection = false;
            // The connection is created before anything else, because the NMEA and coordinate
            // settings below are copied from it.
            gpsConnect = new GPSConnection(1.1);

            // Both values are read from the new connection before SetCoor runs.
            checkNME = gpsConnect.checkNMEA;
            checkcoordi = gpsConnect.CoordSelect;
            gpsConnect.SetCoor();


            // The three handlers are kept in fields so the AppState and satState setters can
            // attach the same delegates to a replacement connection.
            updateHandler = new geoGPS.GPSConnection.StatusCenter_StatusUpdated(appStatus_StatusUpdated);
            gpsConnect.StatusUpdated += updateHandler;

            satellitesHandler = new geoGPS.GPSConnection.SatellitesStatus(satStatus_StatusUpdated);
            gpsConnect.SatelliteUpated += satellitesHandler;

            satNmeaHandler = new geoGPS.GPSConnection.SatNMEAStatus(satNmeaState_StatusUpdated);
            gpsConnect.satNmea_Status += satNmeaHandler;


            // The activation dialog is shown only when activation is not already confirmed on
            // creation.
            geoHelp.Activation activ = new geoHelp.Activation();
            if (activ.CONFIRMATION)
            {

            }
            else
            {
                activ.ShowDialog();
                if (activ.CONFIRMATION)
                {
                    Application.Exit();
                    return;
                }
            }
            bool sa = false;
            sa = KalmanDriver.KalmanFilter.ActivateKalmanFilter_CS();

            Register.SetSnFileName("geosys");

            // Creates the project folder on first run so that later writes into it find the
            // directory; an existing folder is left alone.
            if (Directory.Exists(@"\My Documents\\My Project\\"))
            {
            }
            else
            {
                Directory.CreateDirectory(@"\My Documents\\My Project\\");
            }

            // Required for Windows Form Designer support
            InitializeComponent();
            //
            menuItem5.MenuItems.Add(this.GridView);
            this.GridView.Text = "Grid 표시";
            this.GridView.Click += new EventHandler(GridView_Click);

            menuItem5.MenuItems.Add(this.MapRotation);
            this.MapRotation.Text = "Map 회전 ON";
            this.MapRotation.Click += new EventHandler(this.MapRotation_Click);

            menuItem5.MenuItems.Add(this.MapClear);
            this.MapClear.Text = "Map 회전 초기화";
            this.MapClear.Click += new EventHandler(this.MapClear_Click);

            this.naviCompass1.BackColor = System.Drawing.SystemColors.Window;
            this.naviCompass1.Location = new System.Drawing.Point(340, 410);            
            this.naviCompass1.Name = "naviCompass1";
            this.naviCompass1.Size = new System.Drawing.Size(140, 118);
            this.naviCompass1.TabIndex = 19;

            this.navigation1.BackColor = System.Drawing.SystemColors.Window;
            this.navigation1.Location = new System.Drawing.Point(210, 410);            
            this.navigation1.Name = "navigation1";
            this.navigation1.Size = new System.Drawing.Size(140, 118);
            this.navigation1.TabIndex = 18;

            this.GridView.Enabled = false;

            menuItem5.MenuItems.Add(this.Take_Picture);
            this.Take_Picture.Text = "사진촬영 시작";
            this.Take_Picture.Click += new EventHandler(this.Take_Picture_Click);
            this.Take_Picture.Enabled = false;

            // Allocates the collection lists and loads the marker images; a missing image file
            // throws out of the constructor.
            init_project();

            // The labels belong to datwnd but are placed directly on this form, so update_datwnd
            // can change their text without any other window.
            this.Controls.Add(datwnd.label);
            this.Controls.Add(datwnd.label1);
            this.Controls.Add(datwnd.label2);
            this.Controls.Add(datwnd.label3);
            this.Controls.Add(datwnd.label4);
            this.Controls.Add(datwnd.label5);
            this.Controls.Add(datwnd.label6);
            this.Controls.Add(datwnd.label7);

            // Collects every recording thread that update_satStatus starts.
            this._ALTthreadList = new ArrayList();

            // Fills the panel once without waiting for the first receiver event. If the window
            // handle does not exist yet, Invoke throws and invoke_update_datwnd discards the
            // exception.
            appStatus_StatusUpdated();

            dele_draw = new Dele_DrawObject(mapControl1);

            //toast
            stop_time.Interval = 5000;
            stop_time.Tick += new EventHandler(Time_Tick);
            this.Sattellite_Num.Text = "0";
            dataroot = new DataRoot();

            menuItem3.Enabled = false;

            if (gpsConnect.DEVICES == "NMEA")
            {
                datwnd_sat = new sat_datwnd(this.update_satStatus);
            }
        }
        public void init_project()
        {
            // Every collection is replaced with a fresh empty list, so calling this again starts
            // from an empty project state.
            listPoint = new List<IPoint>();
            point = new List<Point>();
            draw_point_point = new List<IPoint>();
            dpts = new List<NorteZa.Geometry.POINTD>();
            avg_point = new List<IPoint>();
            avg_EstimatedAccuracy = new List<double>();
            // File.ReadAllBytes reads and closes each file, and the Bitmap decodes from an
            // in-memory copy, so no image file stays open after this method.
            pointimag = new Bitmap(new MemoryStream(File.ReadAllBytes(@"\\\\\\Program Files\\geoSync3\\point.bmp")));
            destinationimage = new Bitmap(new MemoryStream(File.ReadAllBytes(@"\\\\\\Program Files\\geoSync3\\destination.bmp")));
            locationimage = new Bitmap(new MemoryStream(File.ReadAllBytes(@"\\\\\\Program Files\\geoSync3\\location.png")));
            position = new Bitmap(new MemoryStream(File.ReadAllBytes(@"\\\\\\Program Files\\geoSync3\\position.bmp")));

            datwnd.DatWnd_GPSInformation();
        }

        /// <summary>
        /// Write-only property that swaps in another connection, attaches the stored status handler
        /// to it and refreshes the panel at once.
        /// </summary>
        public GPSConnection AppState
        {
            set
            {
                gpsConnect = value;
                gpsConnect.StatusUpdated += updateHandler;
                this.appStatus_StatusUpdated();

            }
        }

        /// <summary>
        /// Same pattern as AppState for satellite events: it attaches the stored satellite handler
        /// to the new connection and triggers a satellite update.
        /// </summary>
        public GPSConnection satState
        {
            set
            {
                gpsConnect = value;
                gpsConnect.SatelliteUpated += satellitesHandler;
                this.satStatus_StatusUpdated();
            }
        }

        public void satNmeaState_StatusUpdated()
        {
        }



        /// <summary>
        /// Runs on whatever thread raises the receiver event. Start returns at once, and the new
        /// thread blocks on Invoke instead of the event source.
        /// </summary>
        public void appStatus_StatusUpdated()
        {
            th_datwnd = new Thread(invoke_update_datwnd);
            th_datwnd.Start();

        }
        private void invoke_update_datwnd()
        {
            // Control.Invoke rethrows on this thread any exception raised inside update_datwnd, so
            // this catch discards both marshalling failures and errors in the panel code.
            try
            {
                del_datwnd del = new del_datwnd(this.update_datwnd);
                this.Invoke(del);
            }
            catch { }
        }

        private void invoke_update_satStatus()
        {
            // Same marshalling pattern for the satellite delegate; any exception from Invoke or
            // update_satStatus is discarded here.
            try
            {
                this.Invoke(datwnd_sat);
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread. It reads the layer currently chosen in the layer combo box, and a
        /// failed lookup leaves pFLayer1 null.
        /// </summary>
        private void update_satStatus()
        {
            IFeatureLayer pFLayer1 = null;
           
            try
            {
                pFLayer1 = (IFeatureLayer)layerControlForCombox1.GetLayer();
            }
            catch (Exception)
            {
            }
            
            if (projectcount == 2)
            {
                projectcount = 2;
            }

            // start_th is a one-shot trigger: every branch that matches clears it, so a single
            // trigger starts at most one recording thread. Geometry types other than the three
            // below leave it set.
            if (start_th && pFLayer1 != null)
            {
                start_thread2_check = true;

                // pFLayer1 stays null if the layer lookup above threw. In that state the trigger
                // stays pending until a later update finds a layer.
                switch (pFLayer1.GeometryType)
                {
                    // With checklog set, triggers are counted. Example from aa = 0: three triggers
                    // raise aa to 1, 2 and 3, each starting a thread if check_P is false. The
                    // fourth finds aa == 3, resets aa, checklog and check_P and starts nothing.
                    case GeometryType.Point:
                        start_th = false;
                        if (checklog)
                        {
                            if (aa == 3)
                            {
                                aa = 0;
                                checklog = false;
                                check_P = false;
                                break;
                            }
                            aa++;
                        }
                        // check_P suppresses point recording threads for as long as it stays true.
                        if (!check_P)
                        {
                            // GPStd2 holds only the most recent thread; the list keeps a reference
                            // to every one started.
                            GPStd2 = new Thread(GPS_Point_Function);
                            GPStd2.Start();
                            _ALTthreadList.Add(GPStd2);
                        }
                        break;

                    // Polyline and polygon triggers start their recording thread unconditionally,
                    // with no counting or suppression flag.
                    case GeometryType.Polyline:
                        start_th = false;
                        GPStd2 = new Thread(GPS_Polyline_Function);
                        GPStd2.Start();
                        _ALTthreadList.Add(GPStd2);
                        break;

                    case GeometryType.Polygon:
                        start_th = false;
                        GPStd2 = new Thread(GPS_Polygon_Function);
                        GPStd2.Start();
                        _ALTthreadList.Add(GPStd2);
                        break;
                }
            }
        }

        private void update_datwnd()
        {
            // With the camera in use on an NMEA receiver, the camera update replaces all of the
            // panel, battery and navigation work below.
            if (this.CAMERACHECK && gpsConnect.DEVICES == "NMEA")
            {
                update_CAMERAUSE();
            }
            else
            {

                gps_check = true;
                update_count++;
                graphic_update++;

                // Filled by the native call; the PDA battery percentage comes from this structure.
                SYSTEM_POWER_STATUS_EX powerStatus = new SYSTEM_POWER_STATUS_EX();
                GetSystemPowerStatusEx(powerStatus, true);

                double gpsBL = gpsConnect.BatteryInPercentage;
                int PDA_BL = Convert.ToInt32(powerStatus.BatteryLifePercent);

                // Straight-line distance in local coordinates from the receiver to the navigation
                // target (nav_X, nav_Y). Example: offsets of 3 and 4 give 5.
                double over_lap = Math.Pow(Math.Pow(gpsConnect.DLocalX - nav_X, 2) + Math.Pow(gpsConnect.DLocalY - nav_Y, 2), 0.5);
                string overlap_str = "";

                //navi audio
                if (nav_sw)
                {
                    if (Convert.ToDouble(over_lap) < 10 && Convert.ToDouble(over_lap) > 5 && navi_level1)
                    {
                        wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\navi_level1.wav");
                        navi_level1 = false;
                        navi_level2 = true;
                        navi_level3 = true;
                    }
                    else if (Convert.ToDouble(over_lap) < 5 && Convert.ToDouble(over_lap) > 1 && navi_level2)
                    {
                        wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\navi_level2.wav");
                        navi_level1 = true;
                        navi_level2 = false;
                        navi_level3 = true;
                    }
                    else if (Convert.ToDouble(over_lap) < 1 && navi_level3)
                    {
                        wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\navi_level3.wav");
                        navi_level1 = true;
                        navi_level2 = true;
                        navi_level3 = false;
                    }
                    else if (Convert.ToDouble(over_lap) > 10)
                    {
                        navi_level1 = true;
                        navi_level2 = true;
                        navi_level3 = true;
                    }
                }
                // Icons step at 20-point thresholds, so 81–100 shows the full icon and 1–20 the
                // lowest. A reading of 0 or below matches no branch and keeps the previous image.
                if (graphic_update >= 10)
                {
                    graphic_update = 0;
                    if (gpsBL > 80)
                        Battery_Rev.Image = geoSync3.Properties.Resources.bat_4;
                    else if (gpsBL > 60)
                        Battery_Rev.Image = geoSync3.Properties.Resources.bat_3;
                    else if (gpsBL > 40)
                        Battery_Rev.Image = geoSync3.Properties.Resources.bat_2;
                    else if (gpsBL > 20)
                        Battery_Rev.Image = geoSync3.Properties.Resources.bat_1;
                    else if (gpsBL > 0)
                        Battery_Rev.Image = geoSync3.Properties.Resources.bat_0;

                    // Same thresholds for the handheld's own battery, taken from the native power
                    // status.
                    if (PDA_BL > 80)
                        Battery_PDA.Image = geoSync3.Properties.Resources.recon_bat_4;
                    else if (PDA_BL > 60)
                        Battery_PDA.Image = geoSync3.Properties.Resources.recon_bat_3;
                    else if (PDA_BL > 40)
                        Battery_PDA.Image = geoSync3.Properties.Resources.recon_bat_2;
                    else if (PDA_BL > 20)
                        Battery_PDA.Image = geoSync3.Properties.Resources.recon_bat_1;
                    else if (PDA_BL > 0)
                        Battery_PDA.Image = geoSync3.Properties.Resources.recon_bat_0;



                    // The offset indicator is shown while offset mode is on. It is removed only
                    // when offset mode is off and the connection also reports that offsets are
                    // unused.
                    if (offset_mode == true)
                    {
                        this.Controls.Add(Offset);
                        Offset.Image = geoSync3.Properties.Resources.offset;
                    }
                    else if (gpsConnect.USEOFFSET == false)
                        this.Controls.Remove(Offset);

                    // Both statuses play the same warning, repeated on every tenth update for as
                    // long as the status persists.
                    if (gpsConnect.GPSStatus == "pfWaitingForSatellites")
                        wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\LowPDOP.wav");
                    else if (gpsConnect.GPSStatus == "pfHighHDOP")
                        wavplay.PlaySound("\\Program Files\\\\geosync3\\\\system\\\\LowPDOP.wav");
                }
                // The satellite count is written on every fifth update; the panels below are
                // refreshed only while the receiver reports tracking.
                if (update_count >= 5)
                {
                    update_count = 0;
                    this.Sattellite_Num.Text = gpsConnect.SatellitesInUse.ToString();
                    if (gpsConnect != null && gpsConnect.IsTracking)
                    {

                        //datawindow 1///////////////////////////////////////////////////////////////
                        if (datwnd_type == 1)//info
                        {
                            string receiver_state = "";
                            if (gpsConnect.IsTracking)
                                receiver_state = "연결됨";
                            else
                                receiver_state = "연결 안됨";
                            datwnd.label.Text = "GPS " + receiver_state;
                            datwnd.label1.Text = "PDOP: " + gpsConnect.PDOPs;
                            datwnd.label2.Text = "위성수: " + gpsConnect.SatellitesInUse.ToString();
                            datwnd.label3.Text = "수평오차: " + gpsConnect.EstimatedAccuracy;
                            string Distance_correction_state = "";
                            // NMEA devices always show SBAS. Other devices pick the first of SBAS,
                            // beacon or VRS that is active, and otherwise show that no correction
                            // is used.
                            if (gpsConnect.DEVICES == "NMEA")
                            {
                                Distance_correction_state = "SBAS 사용 중";
                            }
                            else if (gpsConnect.DEVICES != "NMEA")
                            {
                                if (gpsConnect.SBAS)
                                    Distance_correction_state = "SBAS 사용 중";
                                else if (gpsConnect.BEACON)
                                    Distance_correction_state = "BEACON 사용 중";
                                else if (gpsConnect.VRSCHECK)
                                {
                                    // A VRS status of "?" is shown as not connected. The statuses
                                    // "None" or "Single Base" are shown as connected, and any
                                    // other status shows only the "VRS " prefix.
                                    if (gpsConnect.VRSStatus != "?")
                                    {
                                       if(gpsConnect.VRSStatus == "None" || gpsConnect.VRSStatus == "Single Base")
                                        {
                                            Distance_correction_state = "VRS 연결됨";
                                        }
                                        else
                                        {
                                            Distance_correction_state = "VRS ";
                                        }
                                    }
                                    else
                                        Distance_correction_state = "VRS 연결안됨";
                                }
                                else
                                    Distance_correction_state = "보정신호 사용 안 함";
                            }
                            else
                            {
                                if (gpsConnect.vrsCheck)
                                {
                                    if (gpsConnect.VRSStatus != "?")
                                        Distance_correction_state = "VRS " + gpsConnect.VRSStatus;
                                    else
                                        Distance_correction_state = "VRS 연결안됨";
                                }
                                else if (gpsConnect.checkNtrip)
                                {
                                    Distance_correction_state = "실시간 보정 : 사용";
                                }
                                else
                                    Distance_correction_state = "보정신호 사용 안 함";
                            }

                            if (gpsConnect.GLONASS)
                                datwnd.label7.Text = "GLONASS 사용 중";
                            else if (!gpsConnect.GLONASS)
                                datwnd.label7.Text = "GLONASS 사용안함";
                            datwnd.label4.Text = Distance_correction_state;

                            // With NTRIP the raw CheckVRS text is shown. Otherwise DGPS health is
                            // judged as normal only on a "DGPS" CheckVRS value for NMEA devices,
                            // or on a DGPSStatus containing "Operating correctly" for other
                            // devices.
                            if (gpsConnect.checkNtrip)
                            {
                                string str_vrs = gpsConnect.CheckVRS;
                                datwnd.label5.Text = str_vrs;
                                datwnd.label6.Text = "Interval: " + gpsConnect.INTERVAL;
                            }
                            else
                            {
                                string str = "";
                                if (gpsConnect.DEVICES == "NMEA")
                                {
                                    if (gpsConnect.CheckVRS == "DGPS")
                                        str = "정상";
                                    else
                                        str = "비정상";
                                }
                                else
                                {
                                    if (gpsConnect.DGPSStatus == "Not operating")
                                        str = "비정상";
                                    else if (gpsConnect.DGPSStatus.IndexOf("Operating correctly") > -1)
                                        str = "정상";
                                    else
                                        str = "비정상";
                                }
                                datwnd.label5.Text = "실시간 보정: " + str;
                                datwnd.label6.Text = "Interval: " + gpsConnect.INTERVAL;
                            }
                        }
                        /////////////////////////////////////////////////////////////////////////////
                        //datawindow 2///////////////////////////////////////////////////////////////
                        else if (datwnd_type == 2)//project
                        {
                            // Project panel: project name, total point count, the current feature
                            // name and whether a feature is being recorded.
                            datwnd.label1.Text = ProjectName;
                            datwnd.label2.Text = "총 포인트 : " + point_count;

                            int counts2 = 0;
                            if (feat_name_count > 0)
                                counts2 = feat_name_count - 1;

                            datwnd.label3.Text = "Feature : " + feat_name;
                            if (feature_start)
                                datwnd.label4.Text = "Feature : 시작";
                            else
                                datwnd.label4.Text = "Feature : 시작 안함";
                        }
                        /////////////////////////////////////////////////////////////////////////////
                        //datawindow 3///////////////////////////////////////////////////////////////
                        else if (datwnd_type == 3)//Offset
                        {
                            // Offset panel, written only in offset mode. The laser branch shows
                            // the laser azimuth and horizontal distance, and the manual branch
                            // shows the typed azimuth and horizontal/vertical values for points
                            // and for lines or polygons.
                            if (offset_mode == true)
                            {
                                if (gpsConnect.OFFSETLASER == true)
                                {
                                    datwnd.label.Text = "■ 점 Offset";
                                    datwnd.label1.Text = "방위각: " + gpsConnect.LASERAZIMUTH + "º";
                                    datwnd.label2.Text = "거  리: " + gpsConnect.LASERHDISTANCE + "m";

                                    datwnd.label4.Text = "■ 선/면 Offset";
                                    string offsetface = "";
                                    if (gpsConnect.OFFSETDIRECT == true)
                                        offsetface = "오른쪽";
                                    else
                                        offsetface = "왼쪽";
                                    datwnd.label5.Text = offsetface;
                                    datwnd.label6.Text = "거   리: " + gpsConnect.LASERHDISTANCE + "m";
                                }
                                else
                                {
                                    datwnd.label.Text = "■ 점 Offset";
                                    datwnd.label1.Text = "방위각: " + gpsConnect.MANUALAZIMUTH + "º";
                                    datwnd.label2.Text = "수평(H): " + gpsConnect.MANUALHORIZONTAL + "m";
                                    datwnd.label3.Text = "수직(V): " + gpsConnect.MANUALVERTICAL + "m";

                                    datwnd.label4.Text = "■ 선/면 Offset";
                                    string offsetface = "";
                                    if (gpsConnect.OFFSETDIRECT == true)
                                        offsetface = "오른쪽";
                                    else
                                        offsetface = "왼쪽";

                                    datwnd.label5.Text = offsetface;

                                    datwnd.label6.Text = "수평(H): " + gpsConnect.MANUALLINEHORIZONTAL + "m";

                                    datwnd.label7.Text = "수직(V): " + gpsConnect.MANUALLINEVERTICAL + "m";
                                }
                            }
                        }
                        /////////////////////////////////////////////////////////////////////////////
                        //datawindow 4///////////////////////////////////////////////////////////////
                        else if (datwnd_type == 4)//Navigation
                        {
                            // Navigation panel. The velocity gauge is fed course and speed on
                            // every refresh while navigation is on.
                            if (NaviCheck == false)
                                datwnd.label.Text = "사용 안함";
                            else
                            {
                                datwnd.label.Text = "사용 중";

                                navigation1.SetVelocity(gpsConnect.COURSE, gpsConnect.SPEED);

                                // Integer part of the bearing as it stood before this refresh.
                                // Example: 123.456 becomes "123"; the calibrated branches display
                                // this value.
                                string[] sr_temp = triangle_degree.ToString().Split('.');

                                if (xysearch_sw)
                                {
                                    if (navistyle)//캘리브레이션이 없는경우
                                    {
                                        // Uncalibrated: the bearing from GetDeg becomes the new
                                        // triangle_degree. label_deg and label_string_deg are read
                                        // after the call.
                                        triangle_degree = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);
                                        datwnd.label1.Text = "방위각: " + label_deg + "º";
                                        datwnd.label2.Text = label_string_deg;
                                    }
                                    else//캘리브레이션이 있는경우
                                    {
                                        // Calibrated: the GetDeg result is discarded, so
                                        // triangle_degree keeps the heading-up value from the
                                        // previous refresh.
                                        GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);
                                        datwnd.label1.Text = "방위각: " + sr_temp[0] + "º";
                                        datwnd.label2.Text = label_string_deg;
                                    }
                                }
                                else
                                {
                                    if (navistyle)//캘리브레이션이 없는경우
                                    {
                                        triangle_degree = GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);
                                        datwnd.label1.Text = "방위각: " + label_deg + "º";
                                        datwnd.label2.Text = label_string_deg;

                                    }
                                    else//캘리브레이션이 있는경우
                                    {
                                        GetDeg(nav_Y, nav_X, gpsConnect.DLocalY, gpsConnect.DLocalX);
                                        datwnd.label1.Text = "방위각: " + sr_temp[0] + "º";
                                        datwnd.label2.Text = label_string_deg;

                                    }
                                }

                                // North-up style uses the GetDeg bearing. Heading-up style derives
                                // the angle from the current position, the previous position and
                                // the target, and then stores the current position for the next
                                // refresh.
                                if (navistyle == true)
                                {
                                    navigation1.ChoosingNaviStyle(triangle_degree, navistyle);
                                    naviCompass1.SetVelocity(gpsConnect.COURSE, gpsConnect.SPEED);
                                }
                                else if (navistyle == false)
                                {
                                    double cur_pointX = Convert.ToDouble(gpsConnect.LocalX);
                                    double cur_pointY = Convert.ToDouble(gpsConnect.LocalY);

                                    try
                                    {
                                        // If this throws, triangle_degree keeps its previous
                                        // value. The first heading-up refresh compares against the
                                        // initial previous position of 0,0.
                                        triangle_degree = GetHeadUpDegree(cur_pointX, cur_pointY,
                                                                                pre_pointX, pre_pointY,
                                                                                nav_X, nav_Y);
                                    }
                                    catch (Exception exception) { }
                                    navigation1.ChoosingNaviStyle(triangle_degree, navistyle);
                                    try
                                    {
                                        pre_pointX = cur_pointX;
                                        pre_pointY = cur_pointY;
                                    }
                                    catch (Exception exception) { }
                                }

                                // Below 1 m the distance is shown in centimetres, from 1 up to
                                // below 1000 in metres, and from 1000 on in kilometres. Examples:
                                // 0.37 becomes 37 cm, and 2345.678 becomes 2.35 km after rounding
                                // to two places.
                                if (over_lap < 1)
                                {
                                    over_lap = over_lap * 100;
                                    overlap_str = "cm";
                                }
                                else if (over_lap < 1000 && over_lap > 0)
                                {
                                    overlap_str = "m";
                                }
                                else if (over_lap > 999)
                                {
                                    over_lap = over_lap / 1000;
                                    overlap_str = "km";
                                }
                                try
                                {
                                    string over_lap_out = Math.Round(over_lap, 2).ToString();
                                    datwnd.label3.Text = "거리 : " + over_lap_out + overlap_str;
                                }
                                catch (Exception exception)
                                { }

                            }
                        }
                        /////////////////////////////////////////////////////////////////////////////
                        //datawindow 5///////////////////////////////////////////////////////////////
                        else if (datwnd_type == 5)//Power Setting
                        {
                            // Power panel. Free storage is converted from bytes to megabytes with
                            // integer division, so 52,428,800 bytes shows 50 M and any fraction is
                            // dropped.
                            powerStatus = new SYSTEM_POWER_STATUS_EX();
                            STORE_INFORMATION device_Info = new STORE_INFORMATION();
                            GetStoreInformation(ref device_Info);
                            GetSystemPowerStatusEx(powerStatus, true);//power statu ms에 위치함.
                            UInt64 free_momery = device_Info.dwFreeSize / 1024 / 1024;


                            datwnd.label1.Text = "내장메모리: " + free_momery.ToString() + "M";
                            datwnd.label.Text = "수신기배터리: " + gpsConnect.BatteryInPercentage.ToString() + "%";
                            datwnd.label4.Text = "PDA배터리: " + powerStatus.BatteryLifePercent.ToString() + "%";

                        }
                        /////////////////////////////////////////////////////////////////////////////
                        //datawindow 6///////////////////////////////////////////////////////////////
                        else if (datwnd_type == 6)//Selected Point Infomation-Receiver
                        {
                            // Receiver position panel: latitude and longitude split into degrees,
                            // minutes and seconds, with seconds formatted to two decimals by
                            // {0:f2}, plus the altitude rounded to two places.
                            datwnd.label.Text = "WGS84 ";
                            int deg;
                            int min;
                            double sec;
                            string sec_temp;

                            Deg2DMS(Convert.ToDouble(gpsConnect.latitude), out deg, out min, out sec);
                            sec_temp = String.Format("{0:f2}", sec);
                            datwnd.label1.Text = "위도: " + deg + "º" + min + "'" + sec_temp + "\"";
                            Deg2DMS(Convert.ToDouble(gpsConnect.longitude), out deg, out min, out sec);
                            sec_temp = String.Format("{0:f2}", sec);
                            datwnd.label2.Text = "경도: " + deg + "º" + min + "'" + sec_temp + "\"";

                            try
                            {
                                datwnd.label3.Text = "고도: " + Math.Round(gpsConnect.altitude, 2).ToString();
                            }
                            catch { }
                            datwnd.label4.Text = "선택된 포인트 위치";

                        }
                        else if (datwnd_type == 7)//Selected Point Infomation-coordinate
                        {
                            // A negative coordinate selection returns early and leaves every label
                            // as it was.
                            if (gpsConnect.CoordSelect < 0)
                                return;

                            datwnd.label.Text = gpsConnect.ZONENAME;
                            string[] temp = gpsConnect.LocalX.Split('.');
                            datwnd.label1.Text = "X(E): " + Math.Round(gpsConnect.DLocalX, 2).ToString();

                            temp = gpsConnect.LocalY.Split('.');
                            datwnd.label2.Text = "Y(N): " + Math.Round(gpsConnect.DLocalY, 2).ToString();

                            temp = gpsConnect.LocalZ.Split('.');
                            try
                            {
                                // Displayed height is the local Z plus the antenna value, rounded
                                // to two decimals.
                                datwnd.label3.Text = "Z(H): " + Math.Round(gpsConnect.DLocalZ + antenna, 2);
                            }
                            catch { }
                        }
                        else if (datwnd_type == 8)//MGRS
                        {
                            datwnd.label.Text = "MGRS";

                            double f0 = default(double);
                            double fe = 500000;
                            double k0 = 0.9996;
                            double de = 0.0;
                            double ae;
                            double e;
                            double l0;
                            double E;
                            double N1;
                            double x5, Y1;
                            string MGRS_out;

                            MGRS_Conversion mc = new MGRS_Conversion();

                            // Semi-major axis and inverse flattening of the WGS84 ellipsoid,
                            // passed by reference into both conversions.
                            ae = 6378137.00000;
                            e = 298.257223563;

                            mc.check(ref e); //0일때까지 반복

                            // With x fixed at 51 the first branch is always taken: l0 = 51*6 − 180
                            // + 3 = 129 and f0 = 0, so l0 is already positive and the next
                            // adjustment does not change it.
                            int x = 51;
                            if (x < 60)
                            {
                                l0 = ((x * 6) - 180 + 3);
                                f0 = 0;
                            }
                            else
                            {
                                l0 = (((x - 60) * 6) - 180 + 3);
                                f0 = 10000000;
                            }
                            if (l0 < 0)
                                l0 = l0 + 360;
                            //비고
                            //l0는 중앙경선이므로 gpsconnect에서 가지고 있음

                            /*MGRS는 TM을 바로 위경도 좌표로 변환할 수 없어서(MGRS의 시작경도는 TM 경도와 6도 차이가 남)
                             *TM을 UTM으로 변환시킨 후 만들어 졌음.
                             의문점 => 동해MGRS => Y:308.532.54, X:3.085.325.45 
                             =>Y좌표가 308xxx.xx 이므로 UTM임을 알 수 있다.
                             그러나 서해는 1.45xxx.xx이므로 TM 좌표임을 알 수 있다.(동서구분없이 같음)*/

                            x5 = Convert.ToDouble(gpsConnect.DLocalX);
                            Y1 = Convert.ToDouble(gpsConnect.DLocalY);

                            fe = 500000;

                            // The local northing-side value Y1 is passed before the easting-side
                            // value x5. The first call yields N1 and E, and the second turns them
                            // into the MGRS text.
                            mc.TM2GP(ref Y1, ref x5, ref ae, ref e, ref f0, ref fe, ref de, ref l0, ref k0, out N1, out E);
                            mc.GP2MGRS(ref N1, ref E, ref ae, ref e, ref f0, ref fe, ref de, ref l0, ref k0, ref Y1, ref x5, out MGRS_out);

                            datwnd.label1.Text = MGRS_out;
                            // Only label1 carries the result; the other labels are blanked so text
                            // from a previously shown panel does not remain.
                            datwnd.label2.Text = "";
                            datwnd.label3.Text = "";
                            datwnd.label4.Text = "";
                            datwnd.label5.Text = "";
                            datwnd.label6.Text = "";
                            datwnd.label7.Text = "";

                        }
                    }//end
                }
            }
        }
    }
}
