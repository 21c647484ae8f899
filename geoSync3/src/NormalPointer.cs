using System.Windows.Forms;
using NorteZa.Geometry;
using NorteZa.MapControls;
using geoGPS;

namespace geoSync3
{
    /// <summary>
    /// 기본 포인터 : 지도를 누른 지점을 선택 지점(Form1.Clicks)으로 기억하고 표시합니다.
    /// </summary>
    public class NormalPointer : NorteZa.MapControls.Tools.ToolClass
    {
        MapControl _mapcontrol;

        public NormalPointer(MapControl mapcontrol, GPSConnection gpsConnect, DatWnd datwnd)
        {
            _mapcontrol = mapcontrol;
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The screen point and its map point; Form1 draws the marker there after the refresh
            // and "선택지점으로 이동" centres on it.
            Form1.Click_X = e.X;
            Form1.Click_Y = e.Y;
            IPoint pnt = _mapcontrol.PointToMapPoint(e.X, e.Y);
            Form1.Clicks = pnt;
            _mapcontrol.MapRefresh();
        }
    }
}
