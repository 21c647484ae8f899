using System;

namespace geoGPS
{
    /// <summary>
    /// Coordinate system, offsets, antenna height and the SSF log of the connection.
    /// </summary>
    public partial class GPSConnection
    {
        #region coordinate system
        /// <summary>-1: WGS84 latitude/longitude (degrees); 0..7: the Korean TM grid TMProjection.Grids[CoordSelect].</summary>
        public int CoordSelect { get; private set; }
        /// <summary>"Latitude/Longitude", "GRS80" (Korea 2000) or "Bessel" (Korean 1985).</summary>
        public string SYSTEMNAME { get; private set; }
        /// <summary>"WGS84" or the belt: "서부원점", "중부원점", "동부원점", "동해원점".</summary>
        public string ZONENAME { get; private set; }

        /// <summary>Current position in the selected system: easting/longitude, northing/latitude, height (m).</summary>
        public double DLocalX { get; private set; }
        public double DLocalY { get; private set; }
        public double DLocalZ { get; private set; }
        /// <summary>The same as text; "" until the first fix.</summary>
        public string LocalX { get; private set; }
        public string LocalY { get; private set; }
        public string LocalZ { get; private set; }

        /// <summary>Result of ConvertToWGS, degrees.</summary>
        public double CONVERTLAT { get; private set; }
        public double CONVERTLON { get; private set; }

        /// <summary>Loads the coordinate system chosen in SetCoordinate from the settings file and applies it.</summary>
        public void SetCoor()
        {
            int sel = settings.Get("CoordSelect", 0);
            if (sel < -1 || sel >= TMProjection.Grids.Length)
                sel = -1;
            lock (sync)
            {
                CoordSelect = sel;
                if (sel < 0)
                {
                    grid = null;
                    SYSTEMNAME = "Latitude/Longitude";
                    ZONENAME = "WGS84";
                }
                else
                {
                    grid = TMProjection.Grids[sel];
                    SYSTEMNAME = grid.SystemName;
                    ZONENAME = grid.ZoneName;
                }
                if (LocalX == null)
                {
                    LocalX = "";
                    LocalY = "";
                    LocalZ = "";
                }
                else if (LocalY != "")
                    ConvertXYZ(latitude, longitude, altitude - AntennaHeight);
            }
        }

        /// <summary>Degrees, minutes, seconds to decimal degrees.</summary>
        public double DMS2WGS(double d, double m, double s)
        {
            double r = Math.Abs(d) + m / 60.0 + s / 3600.0;
            return d < 0 ? -r : r;
        }

        /// <summary>
        /// Puts a WGS84 point (degrees, height m) into DLocalX/Y/Z and LocalX/Y/Z in the selected
        /// system (for latitude/longitude: X = longitude, Y = latitude).
        /// </summary>
        public void ConvertXYZ(double lat, double lon, double h)
        {
            double x = lon, y = lat;
            lock (sync)
            {
                if (grid != null)
                    grid.Forward(lat, lon, out x, out y);
                DLocalX = x;
                DLocalY = y;
                DLocalZ = h;
                LocalX = x.ToString();
                LocalY = y.ToString();
                LocalZ = h.ToString();
            }
        }

        /// <summary>Puts a point of the selected system (x = easting/longitude, y = northing/latitude) into CONVERTLAT/CONVERTLON (WGS84).</summary>
        public void ConvertToWGS(double x, double y, double h)
        {
            double lat = y, lon = x;
            TMProjection g = grid;
            if (g != null)
                g.Inverse(x, y, out lat, out lon);
            CONVERTLAT = lat;
            CONVERTLON = lon;
        }
        #endregion

        #region offsets and antenna
        /// <summary>Antenna height above the surveyed point (m); subtracted from the GGA height.</summary>
        internal double AntennaHeight;

        public bool USEOFFSET { get; private set; }
        /// <summary>Offsets come from the laser rangefinder (PLTIT sentences) instead of the manual values.</summary>
        public bool OFFSETLASER { get; private set; }
        /// <summary>Line/area offset to the right of the walking direction (false: left).</summary>
        public bool OFFSETDIRECT { get; private set; }

        public double LASERAZIMUTH { get; private set; }
        public double LASERHDISTANCE { get; private set; }
        public double LASERDX { get; private set; }
        public double LASERDY { get; private set; }

        public double MANUALAZIMUTH { get; private set; }
        public double MANUALHORIZONTAL { get; private set; }
        public double MANUALVERTICAL { get; private set; }
        public double MANUALDX { get; private set; }
        public double MANUALDY { get; private set; }
        public double MANUALLINEHORIZONTAL { get; private set; }
        public double MANUALLINEVERTICAL { get; private set; }
        public double MAN_LINE_DX { get; private set; }
        public double MAN_LINE_DY { get; private set; }

        /// <summary>
        /// Line offset for walking on bearing (degrees from north, -9999 when standing): horiz
        /// metres to the right (OFFSETDIRECT) or left, into MAN_LINE_DX/DY. While standing the
        /// previous offset stays.
        /// </summary>
        public void GetLineOffSet(double bearing, double horiz, double vert)
        {
            if (bearing < 0)
                return;
            double b = (bearing + (OFFSETDIRECT ? 90 : -90)) * Math.PI / 180;
            MAN_LINE_DX = horiz * Math.Sin(b);
            MAN_LINE_DY = horiz * Math.Cos(b);
        }

        // $PLTIT,HV,<horizontal distance>,<F|M>,<azimuth>,D,<inclination>,D,<slope distance>,<F|M>
        private void Laser(string[] f)
        {
            if (f[1] != "HV" || f[2] == "" || f[4] == "")
                return;
            double hd = Num(f[2]) * (f[3] == "F" ? 0.3048 : 1.0);
            LASERHDISTANCE = Math.Round(hd, 2);
            LASERAZIMUTH = Num(f[4]);
            LASERDX = hd * Math.Sin(LASERAZIMUTH * Math.PI / 180);
            LASERDY = hd * Math.Cos(LASERAZIMUTH * Math.PI / 180);
        }
        #endregion

        #region SSF log
        /// <summary>Starts the survey log folder + file (appending to an existing one).</summary>
        public void InitializeSSFFile(string folder, string file)
        {
            lock (sync)
                ssf.Initialize(folder + file);
        }

        /// <summary>Suspends or resumes logging fixes into the open feature.</summary>
        public void PauseFeature()
        {
            lock (sync)
                ssf.Pause();
        }

        /// <summary>Closes the open feature; the next fix opens a new one.</summary>
        public void EndFeature()
        {
            lock (sync)
                ssf.EndFeature();
        }

        public void EndSSF()
        {
            lock (sync)
                ssf.End();
        }
        #endregion
    }
}
