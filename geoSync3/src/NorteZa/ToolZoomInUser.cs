/*
 * Zoom-in tool that refuses to zoom past a minimum scale. Each press and release computes a
 * ground-width figure: the width of the map envelope along its bottom edge, divided by the control
 * width in pixels, times 480. That width is planar when _gpsConnect.CoordSelect is above -1 and
 * comes from CoordinateSystemClass.Distance otherwise. When the figure is at or below _scale, the
 * base zoom handling is skipped, and a release also shows a message. A release is also refused
 * when the dragged box is under 2 map units on its short side and _scale is below 3.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorteZa.CoordinateSystem;
using NorteZa.Geometry;
using geoGPS;

namespace NorteZa
{
    public class ToolZoomInUser : NorteZa.MapControls.Tools.ToolZoomIn
    {
        List<IPoint> linepoint;
        public IPoint Downpoint;
        public IPoint Uppoint;
        /// <summary>
        /// Threshold compared against width-per-pixel times 480.
        /// </summary>
        double _scale;
        GPSConnection _gpsConnect;

        public ToolZoomInUser(double scale, GPSConnection gpsConnect)
        {
            _scale = scale;
            _gpsConnect = gpsConnect;
        }
        public static int aa = 0;
        public IPoint p1s = new PointClass();
        public IPoint p2s = new PointClass();
        public IPoint p2 = new PointClass();
        public IPoint p1 = new PointClass();
        public IPoint mapPoint1=new PointClass();
        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // With no map loaded the press is ignored.
            if (this.Map.Map == null) return;
            linepoint = new List<IPoint>();
            p1 = new PointClass();
            p2 = new PointClass();
            Downpoint = Map.PointToMapPoint(e.X, e.Y);
            // p1 and p2 are the bottom-left and bottom-right corners of the current envelope.
            p1.X = Map.Map.Envelope.MinX;
            p1.Y = Map.Map.Envelope.MinY;
            p2.X = Map.Map.Envelope.MaxX;
            p2.Y = Map.Map.Envelope.MinY;
            // The Y term is MinY minus MinY, which is zero, so distance2 equals MaxX minus MinX:
            // an envelope 960 units wide on a 480-pixel control gives 960.
            double distance2 = Math.Pow(Math.Pow(Map.Map.Envelope.MaxX - Map.Map.Envelope.MinX, 2) + Math.Pow(Map.Map.Envelope.MinY - Map.Map.Envelope.MinY, 2), 0.5);
            double difnum1 = CoordinateSystemClass.Distance(p1.X, p1.Y, p2.X, p2.Y);
            if (_gpsConnect.CoordSelect <= -1)
            {
                double p_maptogps_m1 = (difnum1 / Convert.ToDouble(Map.Width)) * 480;//실거리
                // At or below the threshold it returns before any base handler runs, but Downpoint
                // is already set for OnMouseUp.
                if (p_maptogps_m1 <= _scale)
                {
                    return;
                }
                else
                {
                    base.OnMouseUp(sender, e);
                    base.OnMouseDown(sender, e);
                }
            }
            else
            {
                double p_maptogps_m2 = (distance2 / Convert.ToDouble(Map.Width)) * 480;//실거리
                if (p_maptogps_m2 <= _scale)
                {
                    return;
                }
                else
                {
                    base.OnMouseUp(sender, e);
                    base.OnMouseDown(sender, e);
                }
            }
        }

        protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Map.Map == null) return;
            Uppoint = Map.PointToMapPoint(e.X, e.Y);
            // The square root of a square is the absolute difference, so mmmiiinnn is the short
            // side of the dragged box: press (10,10) and release (11,20) give 1.
            double nneew1 = Math.Pow(Math.Pow(Downpoint.Y - Uppoint.Y, 2), 0.5);
            double nneew2 = Math.Pow(Math.Pow(Downpoint.X - Uppoint.X, 2), 0.5);
            double mmmiiinnn;

            if (nneew1 > nneew2)
            {
                mmmiiinnn = nneew2;
            }
            else
            {
                mmmiiinnn = nneew1;
            }
            p1.X = Map.Map.Envelope.MinX;
            p1.Y = Map.Map.Envelope.MinY;
            p2.X = Map.Map.Envelope.MaxX;
            p2.Y = Map.Map.Envelope.MinY;
            double distance2 = Math.Pow(Math.Pow(Map.Map.Envelope.MaxX - Map.Map.Envelope.MinX, 2) + Math.Pow(Map.Map.Envelope.MinY - Map.Map.Envelope.MinY, 2), 0.5);
            double difnum1 = CoordinateSystemClass.Distance(p1.X, p1.Y, p2.X, p2.Y);
            if (_gpsConnect.CoordSelect <= -1)
            {
                double p_maptogps_m1 = (difnum1 / Convert.ToDouble(Map.Width)) * 480;//실거리
                // This applies only when _scale is below 3; a box under 2 units on either side is
                // refused and the map is refreshed.
                if (mmmiiinnn < 2 && 3 > _scale)
                {
                    MessageBox.Show("더 이상 확대 할수 없습니다.");
                    Map.MapRefresh();
                    return;
                }
                // This refusal shows the message without refreshing the map.
                if (p_maptogps_m1 <= _scale)
                {
                    MessageBox.Show("더 이상 확대 할수 없습니다.");
                    return;
                }
                base.OnMouseUp(sender, e);
            }
            else
            {
                double p_maptogps_m2 = (distance2 / Convert.ToDouble(Map.Width)) * 480;//실거리
                if (mmmiiinnn < 2 && 3 > _scale)
                {
                    MessageBox.Show("더 이상 확대 할수 없습니다.");
                    Map.MapRefresh();
                    return;
                }
                if (p_maptogps_m2 <= _scale)
                {
                    MessageBox.Show("더 이상 확대 할수 없습니다.");
                    return;
                }
                base.OnMouseUp(sender, e);
            }
            // Reached only after the base release handler has run.
            Map.MapRefresh();
        }
    }
}
