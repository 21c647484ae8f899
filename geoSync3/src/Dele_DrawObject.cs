/*
 * Draws a live GPS track and stores it as one polyline feature. Each call takes a boxed p_XY
 * position and records it twice: as a screen point and as a map point. On the first position it
 * centres the map. Once at least two positions exist, it redraws the whole track on the map
 * control's UI thread. It also appends the position to a single polyline feature in the first map
 * layer and saves that feature again. A static mutex makes calls run one at a time, across threads
 * and across instances.
 */
using System.Collections.Generic;
using System.Drawing;
using NorteZa.Geometry;
using NorteZa.MapControls;
using NorteZa.Carto;
using System.Threading;


namespace geoSync3
{
    class Dele_DrawObject
    {
        /// <summary>
        /// Static, so one lock is shared by every instance; two drawing objects fed from different
        /// threads still update their layers strictly one at a time.
        /// </summary>
        static Mutex mut = new Mutex();

        protected List<IPoint> listPoint;
        protected List<Point> point;

        private IPoint arr_Polyline;
        private MapControl _mapControl1;

        public Dele_DrawObject(MapControl mapcontrol)
        {
            _mapControl1 = mapcontrol;
            listPoint = new List<IPoint>();
            point = new List<Point>();
            arr_Polyline = new PointClass();
        }
        public delegate void DeleCenter();
        //GPS点线跟踪绘制
        public delegate void DrawLineDelegate(Pen pen, IPoint[] point);

        private IFeature pFeature1 = null;
        private IPointCollection line1 = null;
        private IFeatureClass pFeatureClass1 = null;

        /// <summary>
        /// The argument must be a p_XY, otherwise the cast throws InvalidCastException; the finally
        /// block still releases the mutex in that case.
        /// </summary>
        public void Recieve_GPS_Polyline_Draw(object pXY)
        {
            mut.WaitOne();
            try
            {
                p_XY sent = (p_XY)pXY;
                // The first call binds to layer 0, starts an edit session and creates the empty
                // polyline; later calls reuse all three, so the layer must already be loaded and
                // must be a feature layer before the first position arrives.
                if (pFeatureClass1 == null)
                {
                    IFeatureLayer pFeatureLyr1 = (IFeatureLayer)_mapControl1.Map.GetLayer(0);
                    pFeatureClass1 = (IFeatureClass)pFeatureLyr1.Class;
                    line1 = new PolylineClass();
                    pFeatureClass1.BeginEdit();
                }

                Pen DrawPen = new Pen(Color.Blue, 2.0F);    //画笔
                Brush DrawBrush = new SolidBrush(Color.Yellow);
                Point sc_point;//转屏幕坐标
                sc_point = new Point();

                // The screen position depends on the map view at the moment of this call; entries
                // already in the list are not recomputed when the map is later panned or zoomed.
                sc_point = _mapControl1.MapToScreen(sent.pd_gps_X, sent.pd_gps_Y);
                IPoint geo_point = new PointClass();
                geo_point.X = sent.pd_gps_X;
                geo_point.Y = sent.pd_gps_Y;
                point.Add(sc_point);//屏幕坐标组合
                listPoint.Add(geo_point);//地图坐标组合

                //设置中心点
                if (point.Count == 1)
                {
                    _mapControl1.Map.CenterAt = geo_point;
                }
                if (point.Count > 1)
                {
                    //画线
                    // The line is drawn only when called off the UI thread; a call made on the UI
                    // thread draws nothing.
                    if (_mapControl1.InvokeRequired)
                    {
                        // The full map-coordinate list is passed each time, so the whole track is
                        // redrawn rather than only the newest segment.
                        _mapControl1.Invoke(new DrawLineDelegate(_mapControl1.DrawLine), DrawPen, listPoint.ToArray());
                    }
                }
                // One feature is created for the first position; later positions update its line and
                // save it again.
                if (pFeature1 == null)
                    pFeature1 = pFeatureClass1.CreateFeature();
                line1.AddPoint(geo_point);
                pFeature1.Shape = line1;
                pFeature1.Save();
            }
            finally
            {
                // The mutex is released even when an exception occurs above.
                mut.ReleaseMutex();
            }
        }

        public void Center(IPoint ipoint)
        {
            _mapControl1.Map.CenterAt = ipoint;
        }
        private void Recieve_GPS_Polygon_Draw(double gps_X, double gps_Y)
        {
           
        }
    }
}
