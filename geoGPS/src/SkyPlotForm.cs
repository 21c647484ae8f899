/*
 * Load feeds the chart once, so it is not empty for the first second, then enables the timer whose
 * ticks repeat the same Feed. FormClosed disables the timer again. Feed passes the satellites
 * inside a begin/end constellation update, then hands PDOP, position and velocity over separately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using geoSkyplot;

namespace geoGPS
{
    /// <summary>
    /// Sky Plot: geoSkyplot's SkyplotControl, refreshed once a second on the UI thread from the
    /// satellites (GSV, used flags from GSA), PDOP, position and motion the connection received.
    /// </summary>
    internal class SkyPlotForm : Form
    {
        private MainMenu mainMenu1;
        private MenuItem CLOSE;
        private SkyplotControl skyplot;
        private Timer timer;
        private readonly GPSConnection gps;

        public SkyPlotForm(GPSConnection gps)
        {
            this.gps = gps;
            this.mainMenu1 = new MainMenu();
            this.CLOSE = new MenuItem();
            this.CLOSE.Text = "닫기";
            this.CLOSE.Click += new EventHandler(this.CLOSE_Click);
            this.mainMenu1.MenuItems.Add(this.CLOSE);
            this.skyplot = new SkyplotControl();
            this.skyplot.Dock = DockStyle.Fill;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.skyplot);
            this.Menu = this.mainMenu1;
            this.Text = "Sky Plot";
            this.timer = new Timer();
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.Load += new EventHandler(this.SkyPlotForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.SkyPlotForm_FormClosed);
        }

        private void SkyPlotForm_Load(object sender, EventArgs e)
        {
            Feed();
            timer.Enabled = true;
        }

        private void SkyPlotForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer.Enabled = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Feed();
        }

        private void Feed()
        {
            // The per-satellite calls are bracketed by BeginConstellationupdate and
            // EndConstellationUpdate.
            skyplot.BeginConstellationupdate();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            foreach (SatInfo s in gps.Satellites())
                if (!names.Contains(s.Name))
                {
                    names.Add(s.Name);
                    // A satellite counts as usable when its SNR is above zero, so one with SNR 0
                    // is marked unusable even if listed.
                    skyplot.SetNewConstellationInformation(s.Name, s.Elevation, s.Azimuth, s.Snr, s.Used, s.Snr > 0);
                }
            skyplot.EndConstellationUpdate();
            skyplot.SetNewPDOP(gps.PDOPs);
            // A position is passed only when the connection's LocalY text is non-empty; otherwise
            // no position is sent this tick.
            if (gps.LocalY != "")
                skyplot.SetNewPosition(gps.latitude, gps.longitude, gps.altitude);
            skyplot.SetVelocity(gps.COURSE, gps.SPEED);
        }

        private void CLOSE_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
