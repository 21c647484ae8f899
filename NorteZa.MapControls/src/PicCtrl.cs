/*
 * Manages the draggable square markers placed on a MapControl while a shape is being edited. It
 * keeps them in step with two caller-supplied lists: map coordinates and screen points. The
 * constructor snapshots the map image, and each redraw restores a clone of that snapshot before
 * drawing the current polyline or polygon, so only the latest outline is shown. Markers are added
 * by CreatePic or InsertPic and moved by the mouse handlers. On release, the point the marker
 * stands for is written back into both lists and the shape is redrawn. Clear removes the markers
 * and, unless told to save, puts the snapshot back on the map.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace NorteZa.MapControls
{
    internal class PicCtrl
    {
        private MapControl _Map;
        /// <summary>
        /// Map coordinates, one per marker, owned by the caller and edited in place, as is _Points.
        /// </summary>
        private List<Geometry.IPoint> _MapPoints;
        /// <summary>
        /// Screen points in map-control pixels; Drawline and DrawPolygon build their outlines from
        /// this list only.
        /// </summary>
        private List<Point> _Points;
        private PicType _Type;
        /// <summary>
        /// Markers in the same order as _MapPoints and _Points; Delete and PicMouseUp use one index
        /// across all three lists, yet CreatePic and InsertPic add only to this list, so the caller
        /// keeps the point lists matching.
        /// </summary>
        private List<PictureBox> _Pics;

        /// <summary>
        /// Suffix for marker names, giving TempPic0, TempPic1 and so on; reset to 0 by Clear.
        /// </summary>
        private int NameIndex;
        /// <summary>
        /// Shared by all markers: set by PicMouseDown on whichever marker was pressed and cleared
        /// on release.
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// Cursor position inside the pressed marker at mouse down, used as the drag anchor.
        /// </summary>
        private int PicStaX;
        private int PicStaY;
        /// <summary>
        /// Map image as it was before editing; every redraw and Clear(false) start from a clone of
        /// it.
        /// </summary>
        private Image oldImage;
        private PictureBox SelectedPic;

        private Color _DrawColor = Color.Red;

        public PicCtrl(MapControl Map, List<Geometry.IPoint> MapPoints, List<Point> Points, PicType Type)
        {
            _Map = Map;
            _MapPoints = MapPoints;
            _Points = Points;
            _Type = Type;

            NameIndex = 0;
            isMouseDown = false;
            _Pics = new List<PictureBox>();
            // Cloned so that later drawing on Map.MapImage cannot change the snapshot.
            oldImage = (Image)Map.MapImage.Clone();
            SelectedPic = null;
        }

        public PicType picType
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public Image Img
        {
            get { return oldImage; }
            // Disposes the previous snapshot before replacing it, so an image obtained earlier
            // from the getter is no longer usable.
            set
            {
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }

                oldImage = value;
            }
        }

        public PictureBox this[int index]
        {
            get { return _Pics[index]; }
        }

        public Color DrawColor
        {
            get { return _DrawColor; }
            set { _DrawColor = value; }
        }

        public void Delete(int index)
        {
            if (SelectedPic != null)
            {
                // Compared by name, which stays unique until Clear resets NameIndex.
                if (SelectedPic.Name == _Pics[index].Name)
                {
                    SelectedPic = null;
                }
            }

            this._Map.Controls.Remove(_Pics[index]);
            _Pics.RemoveAt(index);
            _MapPoints.RemoveAt(index);
            _Points.RemoveAt(index);
            Draw();
        }

        public void Selected(int index)
        {
            //清除上一个选择的采样点
            if (SelectedPic != null)
            {
                // Restores the current DrawColor, not the colour the marker had when it was
                // created.
                SelectedPic.BackColor = DrawColor;
            }

            //选中新的采样点
            SelectedPic = _Pics[index];
            SelectedPic.BackColor = Color.Blue;
        }

        public void CreatePic(int x, int y)
        {//创建一个新的采样点
            // In Point mode only one marker may exist, so both point lists are emptied and all
            // markers removed, restoring the snapshot, before the new one is added.
            if (picType != PicType.Null)
            {
                if (picType == PicType.Point)
                {
                    _MapPoints.Clear();
                    _Points.Clear();
                    this.Clear(false);
                }
                PictureBox pic = new PictureBox();
                pic.Name = "TempPic" + NameIndex.ToString();
                pic.Visible = false;
                pic.Width = 14;
                pic.Height = 14;
                pic.BackColor = DrawColor;
                // The 14-pixel marker is placed 8 px up and left of the click, and PicMouseUp adds
                // 8 back: a click at (100, 50) gives location (92, 42) and is read back as (100,
                // 50).
                pic.Location = new Point(x - 8, y - 8);

                pic.MouseDown += new MouseEventHandler(PicMouseDown);
                pic.MouseMove += new MouseEventHandler(PicMouseMove);
                pic.MouseUp += new MouseEventHandler(PicMouseUp);

                _Map.Controls.Add(pic);
                // Child index 0 brings the marker to the front of the map's child controls so it
                // is drawn above them.
                _Map.Controls.SetChildIndex(pic, 0);

                NameIndex++;

                pic.Visible = true;
                _Pics.Add(pic);
            }
        }

        /// <summary>
        /// Same as CreatePic except the marker is inserted into _Pics at index, to match an entry
        /// the caller inserts into the point lists.
        /// </summary>
        public void InsertPic(int index, int x, int y)
        {//插入一个新的采样点
            if (picType != PicType.Null)
            {
                if (picType == PicType.Point)
                {
                    _MapPoints.Clear();
                    _Points.Clear();
                    this.Clear(false);
                }
                PictureBox pic = new PictureBox();
                pic.Name = "TempPic" + NameIndex.ToString();
                pic.Visible = false;
                pic.Width = 14;
                pic.Height = 14;
                pic.BackColor = DrawColor;
                pic.Location = new Point(x - 8, y - 8);

                pic.MouseDown += new MouseEventHandler(PicMouseDown);
                pic.MouseMove += new MouseEventHandler(PicMouseMove);
                pic.MouseUp += new MouseEventHandler(PicMouseUp);

                _Map.Controls.Add(pic);
                _Map.Controls.SetChildIndex(pic, 0);

                NameIndex++;

                pic.Visible = true;
                _Pics.Insert(index, pic);
            }
        }

        public void MovePic(int index)
        {//移动采样点
            // Reads the position from _Points, so the caller updates _Points[index] before
            // calling.
            _Pics[index].Location = new Point(_Points[index].X - 8, _Points[index].Y - 8);
            this.Draw();
        }

        public void Clear(bool isSave)
        {
            // Walks backwards because RemoveAt shifts later children down. Any PictureBox on the
            // map whose name starts with Temp is removed, including ones this instance did not
            // create; subclasses of PictureBox are not matched because the type must be exact.
            for (int i = this._Map.Controls.Count - 1; i >= 0; i--)
            {
                if (this._Map.Controls[i].GetType() == typeof(PictureBox))
                {
                    if (this._Map.Controls[i].Name.Length >= 4)
                    {
                        if (this._Map.Controls[i].Name.Substring(0, 4) == "Temp")
                        {
                            this._Map.Controls.RemoveAt(i);
                        }
                    }
                }
            }

            NameIndex = 0;
            _Pics.Clear();

            // With isSave false, the map goes back to the pre-edit snapshot and any drawn outline
            // is discarded. A copy, as in Drawline: the snapshot itself is disposed when Img is set.
            if (!isSave)
            {
                this._Map.MapImage = (Image)this.oldImage.Clone();
                this._Map.Refresh();
            }
        }

        public void Draw()
        {
            // Only Polyline and Polygon have an outline; the point types are shown by their
            // markers alone.
            switch (_Type)
            {
                case PicType.Null:
                    break;
                case PicType.Polyline:
                    Drawline();
                    break;
                case PicType.Polygon:
                    DrawPolygon();
                    break;
                case PicType.Point:
                    break;
                case PicType.MultiPoint:
                    break;
                default:
                    break;
            }
        }

        private void PicMouseMove(object sender, MouseEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            if (isMouseDown)
            {
                // Moves by the cursor's offset from the anchor: pressed at (5, 5) inside a marker
                // at (92, 42), a move to (9, 3) puts the marker at (96, 40).
                p.Location = new Point(p.Location.X + e.X - PicStaX, p.Location.Y + e.Y - PicStaY);
            }
        }

        private void PicMouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            PicStaX = e.X;
            PicStaY = e.Y;
        }

        private void PicMouseUp(object sender, MouseEventArgs e)
        {
            // On release, the point 8 px in from the marker's corner is stored at the marker's
            // index in _Pics, converted with PointToMapPoint for _MapPoints and kept as pixels for
            // _Points, then the outline is redrawn.
            PictureBox p = (PictureBox)sender;
            //p.Location.X，p.Location.Y是控件在Map控件中的屏幕坐标
            _MapPoints[_Pics.IndexOf(p)] = this._Map.PointToMapPoint(p.Location.X + 8, p.Location.Y + 8);
            _Points[_Pics.IndexOf(p)] = new Point(p.Location.X + 8, p.Location.Y + 8);
            isMouseDown = false;

            Draw();
        }

        private void Drawline()
        {
            // A line needs at least two points; drawing starts from a fresh clone of the snapshot
            // so earlier lines disappear.
            if (_Points.Count >= 2)
            {
                this._Map.MapImage = (Image)oldImage.Clone();
                Point[] pp = new Point[_Points.Count];
                for (int i = 0; i < _Points.Count; i++)
                {
                    pp[i] = new Point();
                    pp[i].X = _Points[i].X;
                    pp[i].Y = _Points[i].Y;
                }
                this._Map.DrawLine(new Pen(Color.FromArgb(128, 0xFF, 0xFF)), pp);
            }
        }

        private void DrawPolygon()
        {
            // A polygon needs at least three points; the outline and the fill use the same colour.
            if (_Points.Count >= 3)
            {
                this._Map.MapImage = (Image)oldImage.Clone();
                Point[] pp = new Point[_Points.Count];
                for (int i = 0; i < _Points.Count; i++)
                {
                    pp[i] = new Point();
                    pp[i].X = _Points[i].X;
                    pp[i].Y = _Points[i].Y;
                }
                this._Map.DrawPolygon(new Pen(Color.FromArgb(128, 0xFF, 0xFF)),
                    new SolidBrush(Color.FromArgb(128, 0xFF, 0xFF)), pp);
            }
        }

        public void Dispose()
        {

        }
    }
}
