/*
 * Provides a map tool that turns a click into a navigation destination, plus a static helper that
 * queries a layer by an attribute condition. The click is converted to map coordinates, passed
 * through the map's own mapping when Form1.MAPR is set, and shown to the user. If the user
 * confirms, the point is written to Form1's navigation fields and passed as a labelled entry to a
 * WayPointManager dialog, whose results are copied back into Form1. A counter shared through
 * Form1.naviCount numbers each destination picked this way.
 */
using System.Collections.Generic;
using System.Text;
using NorteZa.MapControls;
using NorteZa.Geometry;
using NorteZa.Carto;
using NorteZa.MapControls.Tools;
using System.Windows.Forms;
using NaviControl;
using POINTD = NorteZa.Carto.POINTD;

namespace geoSync3
{
    class p_XY
    {
        public double pd_gps_X;
        public double pd_gps_Y;
        public p_XY(double aps_X, double aps_Y)
        {
            pd_gps_X = aps_X;
            pd_gps_Y = aps_Y;
        }
    }

    class Map_Search : ToolClass
    {
        private MapControl mapControl;
        private List<string> _list;
        private int map_search_count = 0;
        public Map_Search(MapControl _mapControl,List<string> list)
        { 
            
            this.mapControl = _mapControl;
            this._list = list;
            Form1.xysearch_sw = true;
            // Continues numbering from the shared count, so labels do not restart when a new tool
            // instance is created.
            map_search_count = Form1.naviCount;
        }
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            IPoint point = mapControl.PointToMapPoint(e.X, e.Y);
            if (Form1.MAPR)//[+] mapping function
            {
                POINTD p = MappingPoint(point.X, point.Y);
                // The mapped point goes to screen pixels and back, so the result is the map
                // coordinate of the pixel where the mapped point falls.
                System.Drawing.Point screenTP = mapControl.MapToScreen(p.X, p.Y);
                point = mapControl.PointToMapPoint(screenTP.X, screenTP.Y);
            }//[-] mapping function

            MessageBox.Show("X: " + point.X + "\r\nY: " + point.Y);
            DialogResult dr = MessageBox.Show("목적지로 등록 하시겠습니까?", "목적지 등록", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
            if (dr == DialogResult.Yes)//[일반길찾기 목적지]목적지선택- 지도에서 선택
            {
                Form1.nav_X = point.X;
                Form1.nav_Y = point.Y;
                Form1.nav_sw = true;
                Form1.xysearch_sw = true;
                // The entry text is the label, a True flag and the coordinates, separated by
                // commas. If naviCount was 2, the label ends in 2 and the count becomes 3.
                string listS = "지도에서 선택" + map_search_count.ToString() + ",True," + point.X + "," + point.Y;
                map_search_count++;
                Form1.naviCount = map_search_count;
                //화면 표시를 위한 창.
                WayPointManager mForm = new WayPointManager(_list, listS);
                mForm.CHECKNAVI = Form1.NaviCheck;
                mForm.ShowDialog();
                Form1.NaviCheck = mForm.CHECKNAVI;
                Form1.nav_point = mForm.LISTSAVE;
                Form1.navistyle = mForm.CHECKNAVIGATION;
                // nav_point is set from LISTSAVE in both branches; only start_navi and the refresh
                // differ.
                if (mForm.USENAVI)
                {
                    Form1.start_navi = true;
                    Form1.nav_point = mForm.LISTSAVE;
                }
                else
                {
                    Form1.start_navi = false;
                    Form1.nav_point = mForm.LISTSAVE;
                    mapControl.MapRefreshNoRePaint();
                }
            }
            else
                Form1.nav_sw = false;
        }
        /// <summary>
        /// [+] mapping function
        /// </summary>
        /// <param name="coordinateX"></param>
        /// <param name="coordinateY"></param>
        /// <returns>mapping coordinate x,y</returns>
        private POINTD MappingPoint(double coordinateX, double coordinateY)
        {//straight line mapping
            POINTD ptd;
            ptd = new POINTD();
            ptd.X = coordinateX;
            ptd.Y = coordinateY;
            POINTD mapingPoint = mapControl.Map.MappingPoint(ptd);
            return mapingPoint;
        }

        /// <summary>
        /// Maps each point on its own, calling MappingPoint separately for X and Y; the result
        /// array has the same length as the input.
        /// </summary>
        private IPoint[] MappingPoints(IPoint[] NeedMapping)
        {//user defined mapping
            IPoint[] mappingResult = new IPoint[NeedMapping.GetLength(0)];

            for (int k = 0; k < NeedMapping.GetLength(0); k++)
            {
                POINTD ptd;
                ptd = new POINTD();
                ptd.X = NeedMapping[k].X;
                ptd.Y = NeedMapping[k].Y;
                mappingResult[k] = new PointClass();
                mappingResult[k].X = mapControl.Map.MappingPoint(ptd).X;
                mappingResult[k].Y = mapControl.Map.MappingPoint(ptd).Y;
            }
            return mappingResult;
        }
        //[-] mapping function
    }

    public class CSearch
    {// 속성조건에 맞는 featurecursor 얻어내기
        /// <summary>
        /// varIndex must be the index of a feature layer, or the cast throws InvalidCastException.
        /// The condition text becomes the filter's where clause.
        /// </summary>
        public static IFeatureCursor GetFeatureCursor(MapControl map, int varIndex, string condition)
        {
            IFeatureLayer fLayer = (IFeatureLayer)map.Map.GetLayer(varIndex);
            IFeatureClass fClass = (IFeatureClass)fLayer.Class;
            IQueryFilter filter = new QueryFilterClass();
            filter.WhereClause = new StringBuilder(condition);

            IFeatureCursor fCursor = fClass.Search(filter);
            return fCursor;
        }

    }
}
