/*
 * Lets the user drag the vertices of a point, polyline or polygon shown over a map. Two lists are
 * kept in step by index: _MapPoints holds map coordinates and _Points holds screen positions. Both
 * lists are the caller's own instances, so edits show up there. MouseDown picks the vertex under
 * the pointer. MouseMove shifts its screen position by the mouse delta and redraws. MouseUp
 * converts the final screen position back into map coordinates. Draw repaints the vertex markers
 * and, for the line and polygon types, the joining shape.
 */
using System.Collections.Generic;
using NorteZa.Geometry;
using NorteZa.MapControls;
using System.Drawing;

namespace geoSync3
{
    /// <summary>
    /// Chooses which drawing routine Draw runs.
    /// </summary>
    public enum PicType { Point, Polyline, Polygon };
    public class EditController
    {
        private MapControl _Map;
        private List<IPoint> _MapPoints;
        /// <summary>
        /// Screen positions; entry i must match _MapPoints[i].
        /// </summary>
        public List<Point> _Points;
        private PicType _Type;
        private int _ControlPointWidth;
        private int _ControlPointHeight;
        /// <summary>
        /// Index of the vertex picked by MouseDown; Clear sets it back to 0.
        /// </summary>
        private int NameIndex;
        private bool isMouseDown;
        /// <summary>
        /// Last pointer position during a drag, so each move applies only the change since the
        /// previous event.
        /// </summary>
        private int PicStaX;
        private int PicStaY;
        Image pointimag = null;
        public EditController(MapControl Map, List<IPoint> MapPoints, List<Point> Points, PicType Type)
        {
            this._ControlPointWidth = 10;
            this._ControlPointHeight = 10;
            this._Map = Map;
            this._MapPoints = MapPoints;
            this._Points = Points;
            this._Type = Type;
            this.NameIndex = 0;
            this.isMouseDown = false;
            pointimag = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(@"\\Program Files\\geoSync3\\point.bmp")));
        }
        /// <summary>
        /// 删除顶点
        /// </summary>
        /// <param name="index"></param>
        public void Delete(int index)
        {
            // Both lists lose the same index so they stay aligned; a bad index throws from the
            // first RemoveAt, before either list changes.
            _MapPoints.RemoveAt(index);
            _Points.RemoveAt(index);
            Draw();
        }
        public void Clear()
        {
            // Only the selection index is reset; the lists and the drag state are left as they
            // are.
            NameIndex = 0;
        }
        /// <summary>
        /// 绘制编辑器
        /// </summary>
        public void Draw()
        {
            _Map.MapRefreshNoRePaint();
            switch (_Type)
            {
                case PicType.Point:
                    DrawPoint();
                    break;
                case PicType.Polyline:
                    Drawline();
                    break;
                case PicType.Polygon:
                    DrawPolygon();
                    break;
            }

        }
        /// <summary>
        /// 判断鼠标是否选中图标并按下
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool MouseDown(Point pt)
        {
            for (int i = 0; i < _Points.Count; i++)
            {
                // The hit box is ±5 pixels (10/2 in integer math): a vertex at (100,100) is hit
                // for x and y from 95 to 105 inclusive. On overlap the earliest vertex in the list
                // wins.
                if (pt.X >= (_Points[i].X - _ControlPointWidth / 2) && pt.X <= (_Points[i].X + _ControlPointWidth / 2))
                {
                    if (pt.Y >= (_Points[i].Y - _ControlPointHeight / 2) && pt.Y <= (_Points[i].Y + _ControlPointHeight / 2))
                    {
                        isMouseDown = true;
                        NameIndex = i;
                        PicStaX = pt.X;
                        PicStaY = pt.Y;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 设置鼠标按下状态
        /// </summary>
        /// <param name="pt"></param>
        public void MouseUp(Point pt)
        {
            if (isMouseDown)
            {
                // The map coordinate is updated only here, so during a drag _MapPoints still holds
                // the old position.
                _MapPoints[NameIndex] = _Map.PointToMapPoint(_Points[NameIndex].X, _Points[NameIndex].Y);
                _Map.Refresh();
                isMouseDown = false;
                Draw();
            }
        }
        /// <summary>
        /// 鼠标移动则移动图片
        /// </summary>
        /// <param name="pt"></param>
        public void MouseMove(Point pt)
        {
            if (isMouseDown)
            {
                // Example: vertex (100,100), last pointer (102,101), pointer now (110,105) moves
                // the vertex to (108,104).
                _Points[NameIndex] = new Point(_Points[NameIndex].X + pt.X - PicStaX, _Points[NameIndex].Y + pt.Y - PicStaY);
                PicStaX = pt.X;
                PicStaY = pt.Y;
                Draw();
            }
        }
        /// <summary>
        /// 画点
        /// </summary>
        private void DrawPoint()
        {
            for (int i = 0; i < _Points.Count; i++)
            {
                // Each marker is 10 by 10 pixels and centred on its vertex.
                _Map.DrawImage(pointimag, _Points[i].X - _ControlPointWidth / 2, _Points[i].Y - _ControlPointHeight/2, _ControlPointWidth, _ControlPointHeight, Color.White);
            }
        }
        /// <summary>
        /// 画线
        /// </summary>
        private void Drawline()
        {
            DrawPoint();
            // A line needs two vertices; below that only the markers are drawn.
            if (_Points.Count >= 2)
            {
                Point[] pnts = new Point[_Points.Count];
                for (int i = 0; i < _Points.Count; i++)
                {
                    pnts[i] = new Point();
                    pnts[i].X = _Points[i].X;
                    pnts[i].Y = _Points[i].Y;
                }
                _Map.DrawLine(new Pen(Color.FromArgb(128, 0xFF, 0xFF), 2), pnts);
            }
        }
        /// <summary>
        /// 填充
        /// </summary>
        private void DrawPolygon()
        {
            DrawPoint();
            // A polygon needs three vertices before it is filled.
            if (_Points.Count >= 3)
            {
                Point[] pnts = new Point[_Points.Count];
                for (int i = 0; i < _Points.Count; i++)
                {
                    pnts[i] = new Point();
                    pnts[i].X = _Points[i].X;
                    pnts[i].Y = _Points[i].Y;
                }
                // Outline and fill use the same RGB colour (128,255,255).
                _Map.DrawPolygon(new Pen(Color.FromArgb(128, 0xFF, 0xFF)), new SolidBrush(Color.FromArgb(128, 0xFF, 0xFF)), pnts);
            }
        }
    }
}
