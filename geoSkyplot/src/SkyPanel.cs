using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace geoSkyplot
{
    /// <summary>
    /// Sky chart panel: CreateBuffer draws the horizon, the elevation rings and the satellites
    /// into an off-screen bitmap and stores each satellite's chart position in Xpos/Ypos, which the
    /// click hit-test reads; OnPaint only copies the buffer.
    /// </summary>
    public class SkyPanel : Panel
    {
        //Constants
        private const int MARGIN = 12;
        private const int SAT_RADIUS = 6;

        //Attributes
        private Bitmap bufferBmp;

        public SkyPanel()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// velocityBearing is in radians (screen-up is the direction of travel); the magnetic
        /// declination is taken in degrees and turns the chart further. Satellites below the mask
        /// are drawn grey, used ones green, usable ones orange, the others red.
        /// </summary>
        internal void CreateBuffer(Dictionary<string, Satellite> satList, double minimumElevationMask, double velocityBearing, double magneticDeclination)
        {
            if (this.Width < 1 || this.Height < 1)
            {
                return;
            }
            Point centre = new Point(this.Width / 2, this.Height / 2);
            int radius = Math.Max(Math.Min(this.Width, this.Height) / 2 - MARGIN, 1);
            double rotation = velocityBearing + magneticDeclination * Math.PI / 180d;

            Bitmap bmp = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Gray))
            using (Font font = new Font("Tahoma", 7, FontStyle.Regular))
            using (Brush textBrush = new SolidBrush(Color.Black))
            {
                g.Clear(Color.White);

                //Horizon and the 30/60 degree elevation rings
                for (int elev = 0; elev < 90; elev += 30)
                {
                    int r = (int)(radius * (90 - elev) / 90d);
                    g.DrawEllipse(pen, centre.X - r, centre.Y - r, r * 2, r * 2);
                }

                //Elevation mask ring
                using (Pen maskPen = new Pen(Color.LightGray))
                {
                    maskPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    int r = (int)(radius * (90 - minimumElevationMask) / 90d);
                    g.DrawEllipse(maskPen, centre.X - r, centre.Y - r, r * 2, r * 2);
                }

                //North line and label, turned against the bearing
                double sin = Math.Sin(-rotation);
                double cos = Math.Cos(-rotation);
                g.DrawLine(pen, centre.X, centre.Y,
                    (int)(centre.X + radius * sin), (int)(centre.Y - radius * cos));
                g.DrawString("N", font, textBrush,
                    (float)(centre.X + (radius + MARGIN / 2) * sin) - 4,
                    (float)(centre.Y - (radius + MARGIN / 2) * cos) - 6);

                //Satellites
                foreach (Satellite satellite in satList.Values)
                {
                    double r = radius * (90d - satellite.ElevationAngle) / 90d;
                    double angle = satellite.Azimuth * Math.PI / 180d - rotation;
                    satellite.Xpos = (int)Math.Round(centre.X + r * Math.Sin(angle));
                    satellite.Ypos = (int)Math.Round(centre.Y - r * Math.Cos(angle));

                    Color color;
                    if (satellite.ElevationAngle < minimumElevationMask)
                        color = Color.Gray;
                    else if (satellite.IsUsed)
                        color = Color.Green;
                    else if (satellite.IsUsable)
                        color = Color.Orange;
                    else
                        color = Color.Red;
                    using (Brush brush = new SolidBrush(color))
                    {
                        g.FillEllipse(brush, satellite.Xpos - SAT_RADIUS, satellite.Ypos - SAT_RADIUS, SAT_RADIUS * 2, SAT_RADIUS * 2);
                    }
                    g.DrawString(satellite.PRN, font, textBrush, satellite.Xpos + SAT_RADIUS, satellite.Ypos - SAT_RADIUS);
                }
            }

            Bitmap old = this.bufferBmp;
            this.bufferBmp = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //draw buffer
            if (bufferBmp != null)
            {
                e.Graphics.DrawImage(bufferBmp, 0, 0);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && bufferBmp != null)
            {
                bufferBmp.Dispose();
                bufferBmp = null;
            }
            base.Dispose(disposing);
        }
    }
}
