/*
 * Map tool that collects tapped points into a polygon and reports its area. Each tap is converted
 * to map coordinates, marked with the position bitmap and appended to areapoint. From the third
 * tap on, each tap draws the whole polygon, passes it to Form1's static fields, works out the area
 * in square metres and shows it. Nothing in this class clears areapoint, so each further tap
 * extends the same polygon.
 */
using System;
using System.Windows.Forms;
using NorteZa.MapControls.Tools;
using NorteZa.MapControls;
using NorteZa.Geometry;
using System.Drawing;
using System.Collections.Generic;
using geoGPS;
namespace geoSync3
{
    /// <summary>
    /// 면적 측정 : 누른 점들로 면을 만들고, 세 번째 점부터 면적을 보여줍니다.
    /// </summary>
    public class Area_Polygon : ToolClass
    {
        GPSConnection _gpsConnect;
        MapControl _mapcontrol;
        List<IPoint> areapoint;
        Image position = null;

        public Area_Polygon(MapControl mapcontrol, GPSConnection gpsConnect)
        {
            _mapcontrol = mapcontrol;
            _gpsConnect = gpsConnect;
            areapoint = new List<IPoint>();
            // The bitmap is built from bytes already read into memory, so the image file itself is
            // not kept open by the Bitmap.
            position = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(@"\\Program Files\\geoSync3\\position.bmp")));
        }

        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IPoint p1 = _mapcontrol.PointToMapPoint(e.X, e.Y);
            // Converting the map point back to the screen places the 30×30 marker, centred by the
            // -15 offsets, where that map point is drawn.
            Point mappoint = _mapcontrol.MapToScreen(p1.X, p1.Y);
            _mapcontrol.DrawImage(position, mappoint.X - 15, mappoint.Y - 15, 30, 30, Color.White);
            areapoint.Add(p1);
            // Fewer than three points enclose no area, so the first two taps only place markers.
            if (areapoint.Count < 3)
                return;

            IPoint[] pnts = areapoint.ToArray();
            Pen p = new Pen(Color.Red, 2);
            Brush br = new SolidBrush(Color.FromArgb(255, 200, 200));
            _mapcontrol.DrawPolygon(p, br, pnts);
            // Form1 draws the polygon again after every refresh while checkA is set.
            Form1.arrP = pnts;
            Form1.Pn = p;
            Form1.Br = br;

            // In lat/long (CoordSelect -1 or below) the vertices are projected to Korean TM metres
            // first, as Select_Feature_Information does; otherwise map units are metres.
            NorteZa.Geometry.POINTD[] pt = new NorteZa.Geometry.POINTD[pnts.Length];
            for (int i = 0; i < pnts.Length; i++)
            {
                double x = pnts[i].X, y = pnts[i].Y;
                if (_gpsConnect.CoordSelect <= -1)
                    Select_Feature_Information.ProjCalculate(pnts[i].X, pnts[i].Y, ref x, ref y);
                pt[i].X = x;
                pt[i].Y = y;
            }
            GeometryMath gmath = new GeometryMath();
            // Abs keeps the figure non-negative whatever sign the area routine returns.
            double area = Math.Abs(gmath.AreaOfPolygon(pt));

            string text;
            // Below 1,000,000 ㎡ the area is shown in square metres; otherwise in square
            // kilometres, for example 2,345,678.9 ㎡ shows as 2.35 ㎢.
            if (area < 1000000)
                text = "면적 : " + Math.Round(area, 2).ToString() + "㎡";
            else
                text = "면적 : " + Math.Round(area / 1000000, 2).ToString() + "㎢";
            // checkA is true only while the message box is open, so refreshes during that time
            // keep the polygon; it is cleared before MapRefresh, which repaints without it.
            Form1.checkA = true;
            MessageBox.Show(text);
            Form1.checkA = false;

            _mapcontrol.MapRefresh();
        }
    }
}
