using System;
using System.Windows.Forms;

namespace geoGPS
{
    /// <summary>
    /// The receiver's dialogs. Each confirmed dialog writes its settings to geoGPS.ini and the
    /// connection takes them over at once.
    /// </summary>
    public partial class GPSConnection
    {
        /// <summary>Sky plot of the received constellation.</summary>
        public void SkyPlot()
        {
            using (SkyPlotForm f = new SkyPlotForm(this))
                f.ShowDialog();
        }

        /// <summary>Device, port, speed, time sentence, VRS and HDOP mask; reconnects when port or speed changed while connected.</summary>
        public void SetGPS()
        {
            string oldPort = settings.Get("Port", ""), oldBaud = settings.Get("Baud", "");
            if (!Run(new SetGPSForm(settings)))
                return;
            if (IsTracking && stream != null && (oldPort != settings.Get("Port", "") || oldBaud != settings.Get("Baud", "")))
            {
                gps_Disconnect();
                gps_Connect();
            }
        }

        /// <summary>Coordinate system (latitude/longitude or a Korean TM grid).</summary>
        public void SetCoordinate()
        {
            if (Run(new SetCoordinateForm(settings)))
                SetCoor();
        }

        /// <summary>Laser or manual point and line offsets.</summary>
        public void OffSet()
        {
            Run(new OffsetForm(settings));
        }

        /// <summary>Antenna height.</summary>
        public void AttennaSetting()
        {
            if (Run(new AntennaForm(settings)))
                SetCoor();
        }

        /// <summary>NTRIP corrections for an NMEA receiver.</summary>
        public void RTK_Setting()
        {
            if (Run(new NtripForm(settings, "RTK", "RTK 설정")))
                RestartCorrections();
        }

        /// <summary>VRS corrections (receivers other than NMEA, with "VRS 사용" in the GPS settings).</summary>
        public void SetVRS()
        {
            if (Run(new NtripForm(settings, "VRS", "VRS 설정")))
                RestartCorrections();
        }

        private bool Run(Form f)
        {
            using (f)
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
            }
            settings.Save();
            LoadSettings();
            return true;
        }

        private void RestartCorrections()
        {
            if (ntrip != null)
            {
                ntrip.Stop();
                ntrip = null;
            }
            if (stream != null && ((DEVICES == "NMEA" && checkNtrip) || (DEVICES != "NMEA" && VRSCHECK && vrsCheck)))
            {
                ntrip = new NtripClient(this, DEVICES == "NMEA" ? "RTK" : "VRS");
                ntrip.Start();
            }
        }
    }
}
