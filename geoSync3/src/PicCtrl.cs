/*
 * Places draggable 14×14 red PictureBox markers on a form over a MapControl, one per vertex of a
 * point, line or polygon sketch. The caller's MapPoints and Points lists are held by reference and
 * changed in place, so the caller sees every edit. Index i in the marker list, the map-point list
 * and the screen-point list must all describe the same vertex. CreatePic adds only a marker, so
 * the caller has to add the matching points in the same order. Dropping a marker rewrites that
 * vertex in both lists and redraws according to PicType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using NorteZa.Geometry;
using NorteZa.MapControls;

namespace geoSync3 
{
    public class PicCtrl
    {
        private Form _frm;
        private MapControl _Map;
        private List<IPoint> _MapPoints;
        private List<Point> _Points;
        private PicType _Type;
        private List<PictureBox> _Pics;
        /// <summary>
        /// Used only to build unique control names such as pic0 and pic1. Delete does not lower it,
        /// so names can skip numbers until Clear resets it.
        /// </summary>
        private int NameIndex;
        /// <summary>
        /// The drag state is shared by all markers, since the mouse can press only one marker at a
        /// time.
        /// </summary>
        private Boolean isMouseDown;
        private int PicStaX;
        private int PicStaY;

        //实例化
        public PicCtrl(Form frm, MapControl Map, List<IPoint> MapPoints, List<Point> Points, PicType Type)
        {
            _frm = frm;
            _Map = Map;
            _MapPoints = MapPoints;
            _Points = Points;
            _Type = Type;
            NameIndex = 0;
            isMouseDown = false;
            _Pics = new List<PictureBox>();
        }

        //以索引获取图片控件
        public PictureBox this[int index]
        {
            get { return _Pics[index]; }
        }

        //移除图片控件
        public void Delete(int index)
        {
            // Removes the same index from the form, the marker list and both point lists, so the
            // index must be valid in all four or they fall out of step.
            _frm.Controls.Remove(_Pics[index]); //移除图片控件
            _Pics.RemoveAt(index);//移除图片控件索引
            _MapPoints.RemoveAt(index);
            _Points.RemoveAt(index);
            Draw();//重绘
        }

        //创建图片控件
        public void CreatePic(int x, int y)
        {
            PictureBox p = new PictureBox();
            p.Name = "pic" + NameIndex.ToString();
            p.Visible = false;
            p.Width = 14;
            p.Height = 14;
            p.BackColor = Color.Red;
            p.Location = new System.Drawing.Point(x - 8, _Map.Location.Y + y - 8);
            p.MouseDown += PicMouseDown;
            p.MouseMove += PicMouseMove;
            p.MouseUp += PicMouseUp;

            _frm.Controls.Add(p);
            // Child index 0 puts the marker at the front of the form's z-order so it is drawn
            // above the map control.
            _frm.Controls.SetChildIndex(p, 0);

            NameIndex++;
            p.Visible = true;
            _Pics.Add(p);
        }

        //清除，包括界面的图片控件和索引
        public void Clear()
        {
            // Loops backwards so removing a control doesn't shift the ones not yet checked. It
            // removes every PictureBox on the form, not only this object's markers. It leaves the
            // point lists untouched.
            for (int i = _frm.Controls.Count - 1; i >= 0; i--)
            {
                if (_frm.Controls[i].GetType() == typeof(PictureBox))
                {//索引控件为图片控件时候，移除
                    _frm.Controls.RemoveAt(i);
                }
            }
            NameIndex = 0;
            _Pics.Clear();
        }

        //绘图
        public void Draw()
        {
            switch (_Type)
            {
                case PicType.Point:
                    break;
                case PicType.Polyline:
                    Drawline();
                    break;
                case PicType.Polygon:
                    DrawPolygon();
                    break;
            }
        }

        //图片控件鼠标事件
        private void PicMouseMove(Object sender, MouseEventArgs e) //鼠标移动图片位置
        {
            PictureBox pic = (PictureBox)sender;

            if (isMouseDown)
            {
                //图片控件位置location + mouse事件鼠标位置偏移
                pic.Location = new System.Drawing.Point(pic.Location.X + e.X - PicStaX, pic.Location.Y + e.Y - PicStaY);
            }
        }

        private void PicMouseDown(Object sender, MouseEventArgs e) //记录点下时候的位置
        {
            isMouseDown = true;
            PicStaX = e.X;
            PicStaY = e.Y;
        }

        private void PicMouseUp(Object sender, MouseEventArgs e) //移动完毕后，更新坐标点
        {
            PictureBox pic = (PictureBox)sender;
            // Adding 8 undoes the offset applied when the marker was created, and subtracting the
            // map's Location turns form pixels into map-control pixels; the same pixel is saved as
            // a map point and as a screen point.
            _MapPoints[_Pics.IndexOf(pic)] = _Map.PointToMapPoint(pic.Location.X + 8 - _Map.Location.X, pic.Location.Y + 8 - _Map.Location.Y);
            _Points[_Pics.IndexOf(pic)] = new System.Drawing.Point(pic.Location.X + 8 - _Map.Location.X, pic.Location.Y + 8 - _Map.Location.Y);

            _Map.MapRefresh();
            isMouseDown = false;

            Draw();
        }

        //画线
        private void Drawline()
        {
            // A line needs at least two vertices. MapRefresh clears the previous overlay so the
            // old shape does not remain under the new one.
            if (_Points.Count < 2) return;

            _Map.MapRefresh();

            Point[] pt = new Point[_Points.Count];
            for (int i = 0; i < _Points.Count; i++)
            {
                pt[i] = new Point();
                pt[i].X = _Points[i].X;
                pt[i].Y = _Points[i].Y;

            }
            _Map.DrawLine(new Pen(Color.FromArgb(128, 255, 255)), pt);
        }

        //画面
        private void DrawPolygon()
        {
            // A polygon needs at least three vertices; with fewer, nothing is redrawn, including
            // any earlier shape.
            if (_Points.Count < 3) return;

            _Map.MapRefresh();

            Point[] pt = new Point[_Points.Count];
            for (int i = 0; i < _Points.Count; i++)
            {
                pt[i] = new Point();
                pt[i].X = _Points[i].X;
                pt[i].Y = _Points[i].Y;

            }
            _Map.DrawPolygon(new Pen(Color.FromArgb(128, 255, 255)), new SolidBrush(Color.FromArgb(128, 255, 255)), pt);
        }
    }
}
