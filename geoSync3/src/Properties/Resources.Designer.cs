namespace geoSync3.Properties
{
    /// <summary>
    /// Strongly-typed access to Properties/Resources.resx. Every image is the blank
    /// placeholder Properties/blank.png (the program's own art is not available).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("geoSync3.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap DatWnd_Next
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DatWnd_Next", resourceCulture); }
        }

        internal static System.Drawing.Bitmap DatWnd_Next_Down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DatWnd_Next_Down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap DatWnd_PreView
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DatWnd_PreView", resourceCulture); }
        }

        internal static System.Drawing.Bitmap DatWnd_PreView_Down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DatWnd_PreView_Down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Hide_Show_hide_
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Hide_Show_hide_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Hide_Show_hide__Down_
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Hide_Show_hide__Down_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Hide_Show_show_
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Hide_Show_show_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Hide_Show_show__down_
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Hide_Show_show__down_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ObjectInformation
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObjectInformation", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ObjectInformation_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObjectInformation_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ObjectInformation_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObjectInformation_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bat_0
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bat_0", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bat_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bat_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bat_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bat_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bat_3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bat_3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bat_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bat_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap recon_bat_0
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recon_bat_0", resourceCulture); }
        }

        internal static System.Drawing.Bitmap recon_bat_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recon_bat_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap recon_bat_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recon_bat_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap recon_bat_3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recon_bat_3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap recon_bat_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recon_bat_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap continue_start
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("continue_start", resourceCulture); }
        }

        internal static System.Drawing.Bitmap continue_start_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("continue_start_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap cursor
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cursor", resourceCulture); }
        }

        internal static System.Drawing.Bitmap cursor_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cursor_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap cursor_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cursor_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap fea_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("fea_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap fea_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("fea_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap fea_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("fea_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap memo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("memo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap memo_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("memo_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap memo_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("memo_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_cursor
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_cursor", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_measure_area
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_measure_area", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_measure_length
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_measure_length", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_memo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_memo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_move
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_move", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_point_locate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_point_locate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mouse_zoomin
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mouse_zoomin", resourceCulture); }
        }

        internal static System.Drawing.Bitmap move
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("move", resourceCulture); }
        }

        internal static System.Drawing.Bitmap move_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("move_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap offset
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("offset", resourceCulture); }
        }

        internal static System.Drawing.Bitmap pause
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause", resourceCulture); }
        }

        internal static System.Drawing.Bitmap pause_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap pause_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pause_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap quickstart
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("quickstart", resourceCulture); }
        }

        internal static System.Drawing.Bitmap quickstart_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("quickstart_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap sattellite
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sattellite", resourceCulture); }
        }

        internal static System.Drawing.Bitmap sattellite_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sattellite_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap sattellite_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sattellite_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap start
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("start", resourceCulture); }
        }

        internal static System.Drawing.Bitmap start_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("start_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap start_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("start_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop", resourceCulture); }
        }

        internal static System.Drawing.Bitmap stop_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap stop_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomin
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomin", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomin_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomin_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomin_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomin_off", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomout
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomout", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomout_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomout_down", resourceCulture); }
        }

        internal static System.Drawing.Bitmap zoomout_off
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoomout_off", resourceCulture); }
        }
    }
}
