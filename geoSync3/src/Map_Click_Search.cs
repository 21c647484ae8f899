using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using NorteZa.Geometry;
using System.Windows.Forms;


namespace geoSync3
{
    /// <summary>
    /// 클릭한 지점의 좌표를 보여주는 툴
    /// </summary>
    class Map_Click_Search : ToolClass
    {
        MapControl _mapControl = null;

        public Map_Click_Search(MapControl mapControl)
        {
            this._mapControl = mapControl;
        }
        /// <summary>
        /// The point is converted from screen pixels to map coordinates before the dialog opens, so
        /// it matches the tap position.
        /// </summary>
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // 클릭한 지점의 좌표 구하기
            IPoint point = _mapControl.PointToMapPoint(e.X, e.Y);

            // "선택한 지점으로 목적지를 찾아 가겠습니까?" 메시지박스 창을 띄우기
            DialogResult result = MessageBox.Show(
                                                "선택한 지점으로 목적지를 찾아 가겠습니까?",
                                                "목적지 찾기",
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button1);

            // 대화상자에서 "예"를 선택했다면 
            if (result == DialogResult.Yes)
            {
                // X, Y 좌표를 표시하는 메시지 박스 띄우기 
                MessageBox.Show("네비게이션 기능 시작\r\nX : " + point.X.ToString() + " Y : " + point.Y.ToString());
                // Both branches only show the coordinates; the "yes" branch adds a heading line
                // and nothing else.
                return;
                 
            }
            else
            { // 아니면 
                // X, Y 좌표를 표시하는 메시지 박스 띄우기
                MessageBox.Show("X : " + point.X.ToString() + "Y : " + point.Y.ToString());

                return;
            }            
        }
    }
}
