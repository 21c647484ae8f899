/*
 * Map tool that measures a running distance along points the user taps. Every press draws a marker
 * at the tap. The first press only records the start point. Each later press appends the point,
 * adds the length from the previous press to the running total, draws a red polyline through all
 * points so far, hands those points and the pen to Form1, and shows the total in a message box.
 * Segment length is planar when _gpsConnect.CoordSelect is above -1 and comes from
 * CoordinateSystemClass.Distance otherwise. Within this class the point list and total are never
 * reset.
 */
using System.Windows.Forms;
using NorteZa.MapControls.Tools;
using NorteZa.MapControls;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;
using System.Drawing;
using System.Collections.Generic;
using geoGPS;
namespace geoSync3
{
    /// <summary>
    /// 거리 측정 : DistanceCLS 클래스생성자 선언
    /// </summary>
    public class DistanceCLS : ToolClass
    {
        GPSConnection _gpsConnect;
        MapControl _mapcontrol;
        List<IPoint> linepoint;
        public DistanceCLS(MapControl mapcontrol, GPSConnection gpsConnect)
        {
            _mapcontrol = mapcontrol;
            _gpsConnect = gpsConnect;
            linepoint = new List<IPoint>();
            // Both images are read from fixed paths when the tool is built, so a missing file
            // makes the constructor throw.
            locationimage = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(@"\\Program Files\\geoSync3\\location.png")));
            position = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(@"\\Program Files\\geoSync3\\position.bmp")));
        }
        Image position = null;
        /// <summary>
        /// True until the first press; after that it stays false in this class, so every later
        /// press adds a segment.
        /// </summary>
        bool count = true;
        /// <summary>
        /// firstX/firstY hold the previous press in map units, the start of the next segment.
        /// </summary>
        double firstX = 0;
        double firstY = 0;
        /// <summary>
        /// Running total over all segments since the tool was created.
        /// </summary>
        double g_dist = 0;
        int debug = 0;

        Image locationimage = null;

        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IPoint downpoint= new PointClass();
            downpoint = _mapcontrol.PointToMapPoint(e.X, e.Y);
            Point mappoint;
            mappoint = _mapcontrol.MapToScreen(downpoint.X, downpoint.Y);
            // The marker is drawn 30 by 30 pixels and centred on the tap by offsetting 15 each
            // way.
            _mapcontrol.DrawImage(position, mappoint.X - 15, mappoint.Y - 15, 30, 30, Color.White);
            IPoint p1 = _mapcontrol.PointToMapPoint(e.X, e.Y);
            if (count)
            {
                firstX = p1.X;
                firstY = p1.Y;
                linepoint.Add(p1);
                count = false;
            }
            else if (!count)
            {
                linepoint.Add(p1);
                Pen p = new Pen(Color.Red, 2);
                // Planar branch: a press at (3,4) after one at (0,0) adds 5 to the total.
                if (_gpsConnect.CoordSelect > -1)
                {
                    // The whole list is copied each time, so the line is redrawn from the very
                    // first point.
                    IPoint[] pnts = new IPoint[linepoint.Count];
                    double d = System.Math.Pow((System.Math.Pow((p1.X - firstX),2) + (System.Math.Pow((p1.Y - firstY),2))),0.5);
                    g_dist += d;
                    for (int i = 0; i < linepoint.Count; i++)
                    {
                        pnts[i] = linepoint[i];
                    }
                    _mapcontrol.DrawLine(p, pnts);
                    // Form1 receives the latest full point array and pen.
                    Form1.DisP = pnts;
                    Form1.Pn = p;
                }
                else
                {
                    IPoint[] pnts = new IPoint[linepoint.Count];
                    double d = CoordinateSystemClass.Distance(p1.X, p1.Y, firstX, firstY);
                    g_dist += d;
                    for (int i = 0; i < linepoint.Count; i++)
                    {
                        pnts[i] = linepoint[i];
                    }
                    _mapcontrol.DrawLine(p, pnts);
                    Form1.DisP = pnts;
                    Form1.Pn = p;
                }
                string ff;
                string[] nums;
                int more;
                // Formatting keeps at most two decimals by cutting, not rounding: 12.3456 shows
                // "12.34m". A whole number has no '.' part, so nums[1] throws and the catch shows
                // "12m".
                if (g_dist < 1000)
                {
                    ff = g_dist.ToString();
                    nums = ff.ToString().Split('.');
                    try
                    {
                        more = nums[1].Length;
                        if (more > 2)
                            more = 2;
                        // checkD is true only while the modal message box is open.
                        Form1.checkD = true;
                        MessageBox.Show("거리 : " + nums[0] + "." + nums[1].Substring(0, more) + "m");
                        Form1.checkD = false;
                    }
                    catch (System.Exception)
                    {
                        Form1.checkD = true;
                        MessageBox.Show("거리 : " + nums[0] + "m");
                        Form1.checkD = false;
                    }
                }
                // Totals from 1000 up are shown in km, e.g. 1534.7 shows "1.53km".
                if (g_dist >= 1000)
                {
                    // The same cutting applies after dividing by 1000.
                    double g_ddist = g_dist / 1000;
                    ff = g_ddist.ToString();
                    nums = ff.ToString().Split('.');
                    try
                    {
                        more = nums[1].Length;
                        if (more > 2)
                            more = 2;
                        Form1.checkD = true;
                        MessageBox.Show("거리 : " + nums[0] + "." + nums[1].Substring(0, System.Convert.ToInt32(more)) + "km");
                        Form1.checkD = false;
                    }
                    catch (System.Exception)
                    {
                        Form1.checkD = true;
                        MessageBox.Show("거리 : " + nums[0] + "km");
                        Form1.checkD = false;
                    }
                }
                // This press becomes the start of the next segment.
                firstX = p1.X;
                firstY = p1.Y;

                _mapcontrol.MapRefresh();
            }
        }
    }
}
