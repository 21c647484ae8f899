/*
 * Provides a 40 by 40 crosshair cursor that floats over a MapControl and collects the vertices of
 * a point, line or polygon feature. Dragging the inner picture box moves the control, and
 * releasing the mouse adds the pixel under the crosshair centre as a vertex. Each vertex is stored
 * twice, in parallel lists of screen points and map points. The same list objects are handed to a
 * lazily created PicCtrl, which draws the feature. Up to four corner picture boxes sit in the
 * parent, follow the control and toggle between two images when clicked. With EdgeMonitor on,
 * dragging past a map edge recentres the map and re-adds the saved vertices at their new screen
 * positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Geometry;
using NorteZa.Carto;

namespace NorteZa.MapControls
{

    /// <summary>
    /// draw map feature control
    /// </summary>
    public class DrawControl : UserControl
    {
        /// <summary>
        /// Struct:stand for button info
        /// </summary>
        private struct ButtonInfo
        {
            public bool Selected;
            public Image SelectedImage;
            public Image Image;
        }
        /// <summary>
        /// ButtonInfo is a struct, so these must stay fields that are changed in place
        /// (TopLeftInfo.Selected = true); toggling a copied local or a property value would leave
        /// the stored state unchanged.
        /// </summary>
        private ButtonInfo TopLeftInfo;
        private ButtonInfo TopRightInfo;
        private ButtonInfo BottomLeftInfo;
        private ButtonInfo BottomRightInfo;
        /// <summary>
        /// control components
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// picturebox for move events
        /// </summary>
        private PictureBox picMove;
        /// <summary>
        /// AfterAddPoint Delegate
        /// </summary>
        /// <param name="MapPoint"></param>
        /// <param name="DisplayPoint"></param>
        public delegate void AfterAddPointEvent(IPoint MapPoint, Point DisplayPoint);
        /// <summary>
        /// AfterAddPoint Event(call when point add use left button)
        /// </summary>
        public event AfterAddPointEvent AfterAddPoint;
        /// <summary>
        /// TopLeft button click event
        /// </summary>
        public event EventHandler TopLeft_Click;
        /// <summary>
        /// TopRight button click event
        /// </summary>
        public event EventHandler TopRight_Click;
        /// <summary>
        /// BottomLeft button click event
        /// </summary>
        public event EventHandler BottomLeft_Click;
        /// <summary>
        /// BottomRight button click event
        /// </summary>
        public event EventHandler BottomRight_Click;
        /// <summary>
        /// picturebox to control form
        /// </summary>
        private PictureBox picTopLeft;
        /// <summary>
        /// picturebox to control form
        /// </summary>
        private PictureBox picTopRight;
        /// <summary>
        /// picturebox to control form
        /// </summary>
        private PictureBox picBottomLeft;
        /// <summary>
        /// picturebox to control form
        /// </summary>
        private PictureBox picBottomRight;
        /// <summary>
        /// display color
        /// </summary>
        private Color _DisplayColor;
        /// <summary>
        /// draw color
        /// </summary>
        private Color _DrawColor;
        /// <summary>
        /// img copy from map
        /// </summary>
        private Image _ImgClone;
        /// <summary>
        /// show draw on map
        /// </summary>
        private MapControl _Map;
        /// <summary>
        /// map feature type
        /// </summary>
        private PicType _DrawType;
        /// <summary>
        /// for move event
        /// </summary>
        private bool IsMove;
        /// <summary>
        /// for move event
        /// </summary>
        private int MoveX;
        /// <summary>
        /// for move event
        /// </summary>
        private int MoveY;
        /// <summary>
        /// store the position to display
        /// </summary>
        private List<Point> listDisplayPts = null    ;
        /// <summary>
        /// store the position to geometric
        /// </summary>
        private List<IPoint> listMapPts = null;
        /// <summary>
        /// button controls added to the parent
        /// </summary>
        private List<Control> controls;
        /// <summary>
        /// draws the feature on the map
        /// </summary>
        private PicCtrl MePic;
        /// <summary>
        /// edge monitor mode
        /// </summary>
        private bool _EdgeMonitor;
        /// <summary>
        /// Subscribed in the constructor so AfterAddPoint always has at least one handler, which
        /// lets AddPoint invoke the event without a null check.
        /// </summary>
        private void OnAfterAddPoint(IPoint MapPoint, Point DisplayPoint)
        { 
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the images, the corner boxes and
            // PicCtrl are released by ControlDispose instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// create the designed controls
        /// </summary>
        private void InitializeComponent()
        {
            this.picMove = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // picMove
            // 
            this.picMove.BackColor = System.Drawing.Color.White;
            this.picMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMove.Location = new System.Drawing.Point(0, 0);
            this.picMove.Name = "picMove";
            this.picMove.Size = new System.Drawing.Size(40, 40);
            this.picMove.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMove_MouseMove);
            this.picMove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMove_MouseDown);
            this.picMove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMove_MouseUp);
            // 
            // DrawControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.picMove);
            this.Name = "DrawControl";
            this.Size = new System.Drawing.Size(40, 40);
            this.Resize += new System.EventHandler(this.EditControl_Resize);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// create instance
        /// default display and draw color:red
        /// </summary>
        public DrawControl()
        {
            // Must run first: it creates picMove and sets the 40 by 40 size that the bitmap below
            // is built from.
            this.InitializeComponent();
            controls = new List<Control>();
            // The Location setter calls MoveButtons, but the corner boxes do not exist yet, so
            // MoveButtons returns early through its null check.
            this.Location = new Point(0, 0);
            _DisplayColor = Color.Red;
            _DrawColor = Color.Red;
            _ImgClone = null;
            // The bitmap has the control's size and becomes picMove's image, which Show later
            // paints into; the GDI handle round trip yields a separate GDI+ image of the same
            // size.
            Bitmap bpm = new Bitmap(this.Width, this.Height);
            Image img = Image.FromHbitmap(bpm.GetHbitmap()); 
            Graphics g = Graphics.FromImage(img);
            g.Clear(Color.White);
            // _DisplayColor was set above, so the first crosshair is drawn in red rather than in
            // the default empty colour.
            DrawTags(g);
            picMove.Image = img;
            IsMove = false;
            // -1 marks that no drag grab point has been recorded yet.
            MoveX = -1;
            MoveY = -1;
            // These lists are parallel: listMapPts[i] is the map coordinate of screen point
            // listDisplayPts[i]. Every add, insert and move below updates both at the same index.
            listDisplayPts = new List<Point>();
            listMapPts = new List<IPoint>();
            TopLeftInfo = new ButtonInfo();
            TopRightInfo = new ButtonInfo();
            BottomLeftInfo = new ButtonInfo();
            BottomRightInfo = new ButtonInfo();
            // Off by default, so drags never recentre the map until a caller turns it on.
            this.EdgeMonitor = false;
            // PicCtrl needs a Map, so it is built later by IniMePic, on the first mouse down or
            // added point.
            this.MePic = null;
            // Must come before any code path that reaches the Visible setter, which dereferences
            // the four boxes without a null check.
            IniButtons();
            this.AfterAddPoint += new AfterAddPointEvent(OnAfterAddPoint);
        }
        #region -- control
        /// <summary>
        /// Out launch:create interface designed button control
        /// </summary>
        private void IniButtons()
        {
            // The boxes start hidden and disabled. SetButton is the only place that shows and
            // enables them and puts them into the parent, and the Visible setter treats Enabled as
            // the mark of a configured button.
            picTopLeft = new PictureBox();
            picTopRight = new PictureBox();
            picBottomLeft = new PictureBox();
            picBottomRight = new PictureBox();
            picTopLeft.Visible = false;
            picTopRight.Visible = false;
            picBottomLeft.Visible = false;
            picBottomRight.Visible = false;
            picTopLeft.Enabled = false;
            picTopRight.Enabled = false;
            picBottomLeft.Enabled = false;
            picBottomRight.Enabled = false;
            // Each box is 16 by 16. MoveButtons subtracts half of that (8) so the box is centred
            // on its corner.
            picTopLeft.Size = new Size(16, 16);
            picTopRight.Size = new Size(16, 16);
            picBottomLeft.Size = new Size(16, 16);
            picBottomRight.Size = new Size(16, 16);
            picTopLeft.SizeMode = PictureBoxSizeMode.StretchImage;
            picTopRight.SizeMode = PictureBoxSizeMode.StretchImage;
            picBottomLeft.SizeMode = PictureBoxSizeMode.StretchImage;
            picBottomRight.SizeMode = PictureBoxSizeMode.StretchImage;
            // Each box click raises the public event. Because the internal On*_Click handlers are
            // subscribed here first, the image toggle runs before any handler a caller adds later,
            // and the event is never null when raised.
            picTopLeft.Click += new EventHandler(picTopLeft_Click);
            picTopRight.Click += new EventHandler(picTopRight_Click);
            picBottomLeft.Click += new EventHandler(picBottomLeft_Click);
            picBottomRight.Click += new EventHandler(picBottomRight_Click);
            this.TopLeft_Click += new EventHandler(this.OnTopLeft_Click);
            this.TopRight_Click += new EventHandler(this.OnTopRight_Click);
            this.BottomLeft_Click += new EventHandler(this.OnBottomLeft_Click);
            this.BottomRight_Click += new EventHandler(this.OnBottomRight_Click);
        }
        /// <summary>
        /// On TopLeftButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTopLeft_Click(object sender, EventArgs e)
        {
            // Toggles the button. From unselected it shows SelectedImage and sets Selected; a
            // second click restores Image and clears Selected.
            if (!TopLeftInfo.Selected)
            {
                this.picTopLeft.Image = TopLeftInfo.SelectedImage;
                TopLeftInfo.Selected = true;
            }
            else
            {
                this.picTopLeft.Image = TopLeftInfo.Image;
                TopLeftInfo.Selected = false;
            }
        }
        /// <summary>
        /// On TopRightButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTopRight_Click(object sender, EventArgs e)
        {
            // Same toggle as the top-left button, for the top-right one.
            if (!TopRightInfo.Selected)
            {
                this.picTopRight.Image = TopRightInfo.SelectedImage;
                TopRightInfo.Selected = true;
            }
            else
            {
                this.picTopRight.Image = TopRightInfo.Image;
                TopRightInfo.Selected = false;
            }
        }
        /// <summary>
        /// On BottomLeftButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBottomLeft_Click(object sender, EventArgs e)
        {
            // Same toggle as the top-left button, for the bottom-left one.
            if (!BottomLeftInfo.Selected)
            {
                this.picBottomLeft.Image = BottomLeftInfo.SelectedImage;
                BottomLeftInfo.Selected = true;
            }
            else
            {
                this.picBottomLeft.Image = BottomLeftInfo.Image;
                BottomLeftInfo.Selected = false;
            }
        }
        /// <summary>
        /// On BottomRightButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBottomRight_Click(object sender, EventArgs e)
        {
            // Same toggle as the top-left button, for the bottom-right one.
            if (!BottomRightInfo.Selected)
            {
                this.picBottomRight.Image = BottomRightInfo.SelectedImage;
                BottomRightInfo.Selected = true;
            }
            else
            {
                this.picBottomRight.Image = BottomRightInfo.Image;
                BottomRightInfo.Selected = false;
            }
        }
        /// <summary>
        /// set  buttons's property
        /// </summary>
        /// <param name="Btn">button which will be setup</param>
        /// <param name="isVisible">show or not</param>
        /// <param name="ButtonImg">normal image</param>
        /// <param name="ButtonSelectedImg">selected image</param>
        public void SetButton(ButtonLocation Btn, bool isVisible,
                              Image ButtonImg, Image ButtonSelectedImg)
        {
             // Stays null for any enum value not matched below, in which case nothing is added or
             // shown.
             PictureBox pic = null;
            switch (Btn)
            { 
                case ButtonLocation.TopLeftButton:
                    // Resetting Selected means the next click switches to the selected image,
                    // matching the normal image shown below.
                    TopLeftInfo.Selected = false;
                    TopLeftInfo.Image = ButtonImg;
                    TopLeftInfo.SelectedImage = ButtonSelectedImg;
                    pic = this.picTopLeft;
                    break;
                case ButtonLocation.TopRightButton:
                    TopRightInfo.Selected = false;
                    TopRightInfo.Image = ButtonImg;
                    TopRightInfo.SelectedImage = ButtonSelectedImg;
                    pic = this.picTopRight;
                    break;
                case ButtonLocation.BottomLeftButton:
                    BottomLeftInfo.Selected = false;
                    BottomLeftInfo.Image = ButtonImg;
                    BottomLeftInfo.SelectedImage = ButtonSelectedImg;
                    pic = this.picBottomLeft;
                    break;
                case ButtonLocation.BottomRightButton:
                    BottomRightInfo.Selected = false;
                    BottomRightInfo.Image = ButtonImg;
                    BottomRightInfo.SelectedImage = ButtonSelectedImg;
                    pic = this.picBottomRight;
                    break;
            }
             if (pic != null)
             {
                 // The box goes into Parent, not into this control, so it can sit over the
                 // control's corners outside the 40 by 40 area. The control therefore needs a
                 // parent before SetButton is called. The box is also recorded in controls so
                 // ControlDispose can remove it from Map.Controls, and each call appends another
                 // entry.
                 Parent.Controls.Add(pic);
                 pic.Visible = isVisible;
                 // Enabled mirrors the requested visibility; the Visible setter only shows enabled
                 // boxes, so a button set invisible stays hidden when the control is shown again.
                 pic.Enabled = isVisible;
                 pic.Image = ButtonImg;
                 this.controls.Add(pic);
             }
        }
        /// <summary>
        /// when control form size changed
        /// exception control form from self
        /// set canvas width and height
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditControl_Resize(object sender, EventArgs e)
        {
            // Any resize snaps back to 40 by 40, the size the picMove bitmap, the crosshair and
            // the centre-point arithmetic are built on.
            this.Size = new Size(40, 40);//这里设置控件模板大小
        }
        #endregion
        /// <summary>
        /// edge monitor mode
        /// true:open
        /// false:close
        /// </summary>
        public bool EdgeMonitor
        {
            get
            {
                return _EdgeMonitor;
            }
            set
            {
                // Read by MoveScreen on each drag step; changing it mid-drag takes effect on the
                // next mouse move.
                this._EdgeMonitor = value;
            }
        }
        /// <summary>
        /// control display color
        /// </summary>
        public Color DisplayColor 
        {
            get 
            {
                return _DisplayColor; 
            }
            set 
            { 
                // Used for the crosshair and the corner box back colours. A change only shows on
                // the next Show or MoveButtons, because the setter does not redraw.
                _DisplayColor = value; 
            } 
        }
        /// <summary>
        /// control draw color
        /// </summary>
        public Color DrawColor 
        {
            get 
            { 
                return _DrawColor; 
            }
            set 
            { 
                // Copied into PicCtrl only when IniMePic creates it, so a change after the first
                // point does not reach the existing drawer.
                _DrawColor = value; 
            } 
        }
        /// <summary>
        /// control draw on which map
        /// update img at the same time
        /// </summary>
        public MapControl Map
        {
            get 
            { 
                return _Map; 
            }
            set 
            {
                // Besides storing the map, this snapshots its current MapImage through the Img
                // setter. A non-null Img is what allows dragging and makes Show copy map pixels.
                _Map = value;
                if (value == null)
                {
                    Img = null;
                }
                else
                {
                    Img = value.MapImage;
                }
            }
        }
        /// <summary>
        /// create clone image use for show feature
        /// </summary>
        public Image Img
        {
            get 
            { 
                return _ImgClone; 
            }
            set 
            {
                // Keeps its own clone so later redraws of the map image do not alter this
                // snapshot. PicCtrl gets a second, separate clone.
                if (value != null)
                {
                    _ImgClone = (Image)value.Clone();
                    if (MePic != null)
                    {
                        MePic.Img = (Image)value.Clone();  // a copy: PicCtrl disposes its snapshot on the next set
                    }
                }
                else
                {
                    // A null snapshot disables dragging in picMove_MouseDown and makes Show paint
                    // plain white; MePic's image is left as it was.
                    _ImgClone = value;
                }
            }
        }
        /// <summary>
        /// draw type:Point,Line,Plygon
        /// </summary>
        public PicType DrawType
        {
            get 
            {
                return _DrawType; 
            }
            set 
            {
                // Also forwarded to an existing MePic, so the feature type can change after
                // drawing has started; before that it is passed in by IniMePic.
                _DrawType = value;
                if (MePic != null)
                {
                    MePic.picType = value;
                }
            }
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="pt">control location</param>
        public void Show(Point pt)
        {
            // Repaints the cursor so it looks see-through: the Width by Height map region whose
            // top-left is pt is copied into the cursor image. For example, pt (100,60) copies map
            // pixels (100,60)-(139,99) into (0,0)-(39,39). Callers pass the control's Location so
            // the copied pixels match what lies underneath. The test is on the snapshot Img, but
            // the pixels come from the live Map.MapImage.
            Graphics g = Graphics.FromImage(this.picMove.Image);
            if (Img != null)
            {
                g.DrawImage(Map.MapImage, new Rectangle(0, 0, this.Width, this.Height),
                            new Rectangle(pt.X, pt.Y, this.Width,this.Height)
                            , GraphicsUnit.Pixel);            
            }
            else
            {
                // With no snapshot the cursor shows a white square with the crosshair.
                g.Clear(Color.White);
            }
            DrawTags(g);
            // Keeps the corner boxes attached to the control after each repaint.
            MoveButtons();
            this.picMove.Refresh();            
        }
        /// <summary>
        /// create new shape point
        /// </summary>
        /// <param name="pt">point position of screen</param>
        public void CreatePoint(Point pt)
        {
            // Public entry for adding a vertex at a screen position; used when loading an edited
            // feature and when MoveScreen re-adds vertices after recentring.
            AddPoint(pt);
        }
        /// <summary>
        /// selected 
        /// only for 
        /// alter the picture
        /// </summary>
        /// <param name="index">index of edited point</param>
        public void SelectedPoint(int index)
        {
            // Negative indexes are ignored. MePic must already exist, which happens after the
            // first mouse down or added point.
            if (index >= 0)
            {
                MePic.Selected(index);
            }
        }
        /// <summary>
        /// insert point
        /// </summary>
        /// <param name="index">index of point</param>
        /// <param name="x">point x position</param>
        /// <param name="y">point y position</param>
        public void InsertPoint(int index, int x, int y)
        {
            if (index >= 0)
            {
                // Inserting at the same index in both lists keeps them parallel; the map point is
                // converted from the screen pixel. An index above Count makes List.Insert throw.
                this.listDisplayPts.Insert(index, new Point(x, y));
                this.listMapPts.Insert(index, Map.PointToMapPoint(x, y));
                MePic.InsertPic(index, x, y);
                MePic.Draw();
                this.BringToFront();
                // The cursor is only redrawn at its current Location; it is not moved to the
                // inserted point.
                Show(this.Location);
            }
        }
        /// <summary>
        /// insert point
        /// </summary>
        /// <param name="index">index of point</param>
        /// <param name="x">point x coordinate</param>
        /// <param name="y">point y coordinate</param>
        public void InsertPoint(int index, double x, double y)
        {
            if (index >= 0)
            {
                // The map-coordinate overload stores the given coordinates exactly and derives the
                // screen point from them, the reverse of the pixel overload.
                IPoint pt = new PointClass();
                pt.X = x;
                pt.Y = y;
                this.listMapPts.Insert(index, pt);
                this.listDisplayPts.Insert(index, this.Map.MapToScreen(x, y));
                MePic.InsertPic(index, this.Map.MapToScreen(x, y).X, this.Map.MapToScreen(x, y).Y);
                MePic.Draw();
                this.BringToFront();
                Show(this.Location);
            }
        }
        /// <summary>
        /// delete a point
        /// </summary>
        /// <param name="index">index of point</param>
        public void DeletePoint(int index)
        {
            // The lists are not edited here; only MePic.Delete is called. Afterwards, if the
            // deleted index was the last one, the cursor is re-centred on whatever is last in
            // listDisplayPts.
            bool isLast = false;
            if (this.listDisplayPts.Count - 1 ==index)
            {
                isLast = true;
            }
            if (MePic != null)
            {
                MePic.Delete(index);
            }
            // Example: if the last remaining point is at (200,150), the 40 by 40 control moves to
            // (180,130) so the crosshair sits on it.
            if (isLast && this.listDisplayPts.Count > 0)
            {
                Point pt = this.listDisplayPts[this.listDisplayPts.Count - 1];
                MePic.Draw();
                this.Location = new Point(pt.X - this.Width / 2, pt.Y - this.Height / 2);
                MoveButtons();
                Show(this.Location);
            }
        }
        /// <summary>
        /// move point to new position
        /// </summary>
        /// <param name="index">index of point</param>
        /// <param name="x">point x position</param>
        /// <param name="y">pont y position</param>
        public void MovePoint(int index, int x, int y)
        {
            // Unlike InsertPoint, this checks the upper bound too, so an out-of-range index does
            // nothing. No Draw or Show follows here, unlike InsertPoint.
            if (index >= 0 && this.listDisplayPts.Count > index)
            {
                this.listDisplayPts[index] = new Point(x, y);
                this.listMapPts[index] = this.Map.PointToMapPoint(x, y);
                MePic.MovePic(index);
            }
        }
        /// <summary>
        /// move point to new position
        /// </summary>
        /// <param name="index">index of point</param>
        /// <param name="x">point x coordinate</param>
        /// <param name="y">point y coordinate</param>
        public void MovePoint(int index, double x, double y)
        {
            // Checks against listMapPts; the map coordinates are stored as given and the screen
            // point is derived from them.
            if (index >= 0 && this.listMapPts.Count > index)
            {
                IPoint pt = new PointClass();
                pt.X = x;
                pt.Y = y;
                this.listMapPts[index] = pt;
                this.listDisplayPts[index]= this.Map.MapToScreen(x, y);
                MePic.MovePic(index);
            }
        }
        /// <summary>
        /// stop draw
        /// clear all array 
        /// if save shape,
        /// out launch listShapePts and listDisplayPts  for use later
        /// </summary>
        /// <param name="isSave">btn for save</param>
        /// <param name="MapPoints">list shape points</param>
        /// <param name="DisplayPoints">list display points</param>
        public void DrawStop(bool isSave, out List<IPoint> MapPoints,
                             out List<Point> DisplayPoints)
        {
            // The outputs are never null: they stay empty when there is no snapshot or drawer.
            // Otherwise they hold fresh PointClass objects and Point values, so emptying the
            // internal lists below does not empty them.
            MapPoints = new List<IPoint>();
            DisplayPoints = new List<Point>();
            if (Img != null)
            {
                if (this.MePic != null)
                {
                    // Order: the drawer is cleared (keeping the shape if isSave), the points are
                    // copied out, the cursor is repainted, and only then are the lists emptied.
                    MePic.Clear(isSave);
                    for (int i = 0; i < this.listMapPts.Count; i++)
                    {
                        IPoint pt = new PointClass();
                        pt.X = listMapPts[i].X;
                        pt.Y = listMapPts[i].Y;
                        MapPoints.Add(pt);
                    }
                    for (int i = 0; i < this.listDisplayPts.Count; i++)
                    {
                        Point dpt = new Point(this.listDisplayPts[i].X,
                                              this.listDisplayPts[i].Y);
                        DisplayPoints.Add(dpt);
                    }
                    Show(Location); 
                    
                    // Emptied so the next AddPoint starts a new feature; MePic itself is kept and
                    // reused.
                    this.listDisplayPts.Clear();
                    this.listMapPts.Clear();
                }
            }
        }
        /// <summary>
        /// ini MePic
        /// </summary>
        private void IniMePic()
        {
            // Built at most once, and only when Map is set. This control's own list objects are
            // passed in, so both sides work on the same vertex lists.
            if (this.MePic == null)
            {
                if (Map != null)
                {
                    MePic = new PicCtrl(Map, listMapPts, listDisplayPts, DrawType);
                    MePic.DrawColor = DrawColor;
                }
                else
                {
                    MePic = null;
                }
            }
           
        }
        /// <summary>
        /// draw tag
        /// </summary>
        /// <param name="g"></param>
        private void DrawTags(Graphics g)
        {
            // The crosshair lines cross at (Width/2, Height/2), which is (20,20) for the 40 by 40
            // control. That is the pixel picMove_MouseUp turns into a vertex (Location plus half
            // the size).
            g.DrawLine(new Pen(DisplayColor, 1), 0, this.Height / 2, this.Width, this.Height / 2);
            g.DrawLine(new Pen(DisplayColor, 1), this.Width / 2, 0, this.Width / 2, this.Height);
        }      
        /// <summary>
        /// PictureBoxMove MouseDown Event
        /// start moving when the map image and the feature drawer are ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMove_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging only starts when both the map snapshot and the drawer exist, which in
            // practice means Map is set. MoveX and MoveY keep the grab point inside the control.
            IniMePic();
            // Reset on every press, so a release after a plain click or an ordinary drag adds a
            // point.
            isMoveScreen = false;
            if (Img != null && MePic != null )
            {
                IsMove = true;
                MoveX = e.X;
                MoveY = e.Y;
            }
            else
            {
                IsMove = false;
            }
        }
        /// <summary>
        /// True when the last drag step recentred the map. picMove_MouseUp then adds no point,
        /// because the vertices were just re-added and the cursor jumped.
        /// </summary>
        private bool isMoveScreen = false;

        /// <summary>
        /// PictureBoxMove MouseMove Event
        /// if edge monitor open 
        /// monitor the moving range to judge wether move screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMove_MouseMove(object sender, MouseEventArgs e)
        {
            // Hovering without a pressed button does nothing.
            if (e.Button == MouseButtons.None)
            {
                return;
            }
            if (IsMove)
            {
                Map.Refresh();
                // e is relative to picMove, which moves with the control, so the offset from the
                // grab point is the distance still to move. Example: grabbed at (10,10) and the
                // mouse now at (15,8) moves the control by (+5,-2). MoveX and MoveY stay fixed for
                // the whole drag.
                this.Location = new Point(this.Location.X + (e.X - MoveX), this.Location.Y + (e.Y - MoveY));
                this.isMoveScreen = MoveScreen();
                if (!isMoveScreen)
                {
                    Show(this.Location);                
                }
                // Raises this control's own MouseMove so subscribers see the drag, with
                // coordinates relative to picMove.
                this.OnMouseMove(e);                
            }
        }
        private void picMove_MouseUp(object sender, MouseEventArgs e)
        {
            // Adds the pixel under the crosshair centre as a vertex. Any release after a press
            // qualifies, so a click without movement also adds a point.
            IsMove = false;
            if(!isMoveScreen && Map != null)
                AddPoint(new Point(this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2));
        }
        /// <summary>
        /// move screen
        /// </summary>
        private bool MoveScreen()
        {
            // Each edge that the control overruns moves it to a quarter-width or quarter-height
            // line, and that line's map coordinate becomes the new map centre; a corner overrun
            // triggers two checks. Example: with Map.Width 800, crossing the left edge puts the
            // control at x=200, and the map X found at pixel 200 becomes the centre X. For the
            // right edge the pixel used is 600.
            bool isMove = false;
            if (EdgeMonitor == true)
            {
                IPoint mapCenterPoint;
                IPoint pt = Map.Map.CenterAt;
                IEnvelope env = Map.Map.Envelope;
                List<IPoint> listMapPts;
                List<Point> listDisplayPts;
                if (Location.X < 0)
                {
                    mapCenterPoint = new PointClass();
                    mapCenterPoint = Map.PointToMapPoint(Map.Width / 4, 0);
                    Location = new Point(Map.Width / 4, this.Location.Y);
                    pt.X = mapCenterPoint.X;
                    isMove = true;
                }
                if (Location.Y < 0)
                {
                    mapCenterPoint = new PointClass();
                    mapCenterPoint = Map.PointToMapPoint(0, Map.Height / 4);
                    Location = new Point(this.Location.X, Map.Height / 4);
                    pt.Y = mapCenterPoint.Y;
                    isMove = true;
                }
                if (Location.X + this.Width > Map.Width)
                {
                    mapCenterPoint = new PointClass();
                    mapCenterPoint = Map.PointToMapPoint(Map.Width / 4 * 3, 0);
                    Location = new Point(Map.Width / 4 * 3, this.Location.Y);
                    pt.X = mapCenterPoint.X;
                    isMove = true;
                }
                if (Location.Y + this.Height > Map.Height)
                {
                    mapCenterPoint = new PointClass();
                    mapCenterPoint = Map.PointToMapPoint(0, Map.Height / 4 * 3);
                    Location = new Point(this.Location.X, Map.Height / 4 * 3);
                    pt.Y = mapCenterPoint.Y;
                    isMove = true;
                }
                if (isMove)
                {
                    // Vertex screen positions change when the map recentres, so the shape is saved
                    // and the lists cleared first. After the refresh and a fresh snapshot, each
                    // saved map point is re-added through CreatePoint at its new screen position,
                    // which fires AfterAddPoint again for every vertex. The locals shadow the
                    // fields of the same names and hold only DrawStop's copies.
                    DrawStop(true, out listMapPts, out listDisplayPts);
                    Map.Map.CenterAt = pt;
                    Show(Location);
                    Map.MapRefresh();
                    Img = Map.MapImage;
                    for (int i = 0; i < listMapPts.Count; i++)
                    {
                        CreatePoint(Map.MapToScreen(listMapPts[i].X, listMapPts[i].Y));
                    }

                }
            }
            return isMove;
        }
        /// <summary>
        /// Move Four Buttons
        /// major refresh the position of each button
        /// </summary>
        private void MoveButtons()
        {
            // Each box is centred on the matching corner in parent coordinates. Example: for
            // Location (100,60) and a 40 by 40 control, the boxes go to (92,52), (132,52), (92,92)
            // and (132,92). The null check covers the constructor's Location call before
            // IniButtons runs.
            try
            {
                if (this.picTopLeft == null || this.picTopRight == null ||
                    this.picBottomLeft == null || this.picBottomRight == null)
                {
                    return;
                }
                this.picTopLeft.BackColor = this.DisplayColor;
                this.picTopLeft.Location = new Point(this.Location.X - this.picTopLeft.Size.Width / 2,
                                                     this.Location.Y - this.picTopLeft.Size.Height / 2);
                this.picTopLeft.BringToFront();
                this.picTopRight.BackColor = this.DisplayColor;
                this.picTopRight.Location = new Point(this.Location.X + this.Width - this.picTopRight.Size.Width / 2,
                                                     this.Location.Y - this.picTopRight.Size.Height / 2);
                this.picTopRight.BringToFront();
                this.picBottomLeft.BackColor = this.DisplayColor;
                this.picBottomLeft.Location = new Point(this.Location.X - this.picBottomLeft.Size.Width / 2,
                                                     this.Location.Y + this.Height - this.picBottomLeft.Size.Height / 2);
                this.picBottomLeft.BringToFront();
                this.picBottomRight.BackColor = this.DisplayColor;
                this.picBottomRight.Location = new Point(this.Location.X + this.Width - this.picBottomRight.Size.Width / 2,
                                                     this.Location.Y + this.Height - this.picBottomRight.Size.Height / 2);
                this.picBottomRight.BringToFront();
            }
            catch
            {
            }
        }
        /// <summary>
        /// AddPoint
        /// </summary>
        /// <param name="pt"></param>
        private void AddPoint(Point pt)
        {
            // Needs Map to be set, since IniMePic builds nothing without it and the conversion
            // below uses it. picMove_MouseUp checks Map, but CreatePoint callers do not.
            IniMePic();
                MePic.CreatePic(pt.X , pt.Y );
                listDisplayPts.Add(pt);
                listMapPts.Add(Map.PointToMapPoint(pt.X, pt.Y));
                MePic.Draw();
                this.BringToFront();
                // Paints the map region centred on pt into the cursor but does not change
                // Location. The two match only when the control already sits there, as after a
                // drag.
                Show(new Point(pt.X - this.Width / 2, pt.Y - this.Height / 2));
                // Reports the pair just appended, which are the last entries in both lists.
                this.AfterAddPoint(listMapPts[listMapPts.Count - 1], listDisplayPts[listDisplayPts.Count - 1]);
        }
        /// <summary>
        /// On TopLeft PictureBox Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picTopLeft_Click(object sender, EventArgs e)
        {
            // Raises the public event, whose first handler is the internal image toggle.
            this.TopLeft_Click(sender, e);
        }
        /// <summary>
        /// On TopRight PictureBox Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picTopRight_Click(object sender, EventArgs e)
        {
            this.TopRight_Click(sender, e);
        }
        /// <summary>
        /// On BottomLeft PictureBox Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picBottomLeft_Click(object sender, EventArgs e)
        {
            this.BottomLeft_Click(sender, e);
        }
        /// <summary>
        /// On BottomRight PictureBox Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picBottomRight_Click(object sender, EventArgs e)
        {
            this.BottomRight_Click(sender, e);
        }
        /// <summary>
        /// return Points
        /// </summary>
        public List<Point> Pts
        {
            get
            {
                // Returns the live internal list, not a copy, so its contents change with later
                // edits and are emptied by DrawStop or ClearDraw.
                return this.listDisplayPts;
            }
        }
        /// <summary>
        /// Dispose Controls
        /// </summary>
        public void ControlDispose()
        {
            // Releases the cursor image and whichever image each corner box currently shows. That
            // includes a caller-supplied image passed to SetButton; the other image of each pair
            // is not disposed here.
            if (picMove.Image != null)
            { 
                picMove.Image.Dispose(); 
                picMove.Image = null;  // dropped too: a paint still queued for the removed box would draw the disposed image
            }
            if (this.picTopLeft.Image != null)
            { 
                this.picTopLeft.Image.Dispose();
                this.picTopLeft.Image = null;
            }
            if (this.picTopRight.Image != null)
            {
                this.picTopRight.Image.Dispose(); 
                this.picTopRight.Image = null;
            }
            if (this.picBottomLeft.Image != null)
            {
                this.picBottomLeft.Image.Dispose();
                this.picBottomLeft.Image = null;
            }
            if (this.picBottomRight.Image != null)
            {
                this.picBottomRight.Image.Dispose();
                this.picBottomRight.Image = null;
            }
            if (Map != null)
            {
                // The boxes were added to Parent, so removing them from Map.Controls matches only
                // when the control's parent is the map.
                for (int i = 0; i < this.controls.Count; i++)
                {
                    this.Map.Controls.Remove(controls[i]);
                }
            }
            if (this.MePic != null)
            {
                MePic.Dispose();
            }
        }
        /// <summary>
        /// clear draw feature
        /// </summary>
        public void ClearDraw()
        {
            // Clears the drawing without saving and empties both lists, but only if a drawer was
            // ever created.
            if (MePic != null)
            {
                MePic.Clear(false);
                this.listDisplayPts.Clear();
                this.listMapPts.Clear();
            }
        }
        /// <summary>
        /// get or set draw control visible or not
        /// </summary>
        public bool Visible
        {
            // Hides Control.Visible rather than overriding it, so the corner boxes only follow
            // when Visible is set through a DrawControl reference.
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                if (value == false)
                {
                    // Only boxes enabled by SetButton are touched; a button configured as hidden
                    // stays hidden in both branches.
                    if (this.picTopLeft.Enabled)
                    {
                        this.picTopLeft.Visible = false;
                    }
                    if (this.picTopRight.Enabled)
                    {
                        this.picTopRight.Visible = false;
                    }
                    if (this.picBottomLeft.Enabled)
                    {
                        this.picBottomLeft.Visible = false;
                    }
                    if (this.picBottomRight.Enabled)
                    {
                        this.picBottomRight.Visible = false;
                    }
                }
                else
                {
                    if (this.picTopLeft.Enabled)
                    {
                        this.picTopLeft.Visible = true;
                        this.picTopLeft.BringToFront();
                    }
                    if (this.picTopRight.Enabled)
                    {
                        this.picTopRight.Visible = true;
                        this.picTopRight.BringToFront();
                    }
                    if (this.picBottomLeft.Enabled)
                    {
                        this.picBottomLeft.Visible = true;
                        this.picBottomLeft.BringToFront();
                    }
                    if (this.picBottomRight.Enabled)
                    {
                        this.picBottomRight.Visible = true;
                        this.picBottomRight.BringToFront();
                    }
                }
            }
        }
        /// <summary>
        /// set and get location
        /// </summary>
        public new Point Location
        {
            // Declared with new, so only assignments through a DrawControl reference move the
            // corner boxes; setting Location through a Control reference bypasses MoveButtons.
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
                this.MoveButtons();
            }
        }
        /// <summary>
        /// edit Feature
        /// </summary>
        private IFeature _isEditFeature;

        /// <summary>
        /// Assigning a feature always clears the current drawing first. Null switches to Create
        /// state, and a feature switches to Edit state and loads its vertices as screen points,
        /// which needs Map to be set.
        /// </summary>
        public IFeature isEditFeature
        {
            get { return _isEditFeature; }
            set 
            {
                _isEditFeature = value;
                ClearDraw();
                if (value == null)
                {
                    state = State.Create;
                }
                else
                {
                    state = State.Edit;
                    CreateUIPts();
                }
            }
        }
        /// <summary>
        /// Create means no feature is being edited; Edit means isEditFeature holds one.
        /// </summary>
        private enum State
        { 
            Create, 
            Edit
        }
        private State _state;
        private State state
        {
            get { return _state; }
            set {  _state = value; }
        }
        /// <summary>
        /// A point shape gives one vertex; a polyline or polygon gives each vertex of its point
        /// collection, in order. Each vertex goes through CreatePoint and so fires AfterAddPoint.
        /// At least one vertex must be created, because the control is then centred on the last
        /// one.
        /// </summary>
        private void CreateUIPts()
        {
            IGeometry g =null;
            IPointCollection pc=null;
            switch (_isEditFeature.Shape.Type)
            { 
                case GeometryType.Point:
                    IPoint pt=(IPoint)_isEditFeature.Shape;
                    this.CreatePoint(_Map.MapToScreen(pt.X, pt.Y));
                    break;
                case GeometryType.Polyline:
                    g=_isEditFeature.Shape;
                    break;
                case GeometryType.Polygon:
                    g=_isEditFeature.Shape;
                    break;
            }
            if(g!=null)
            {
                IPoint pt=null;
                pc=(IPointCollection)g;
                for (int i = 0; i < pc.PointCount; i++)
                {
                    pt=pc.GetPoint(i);
                    this.CreatePoint(_Map.MapToScreen(pt.X, pt.Y));
                }
            }
            // Example: if the last vertex is on screen at (300,200), Location becomes (280,180).
            this.Location = new Point(
                    this.listDisplayPts[this.listDisplayPts.Count - 1].X - this.Width / 2,
                    this.listDisplayPts[this.listDisplayPts.Count - 1].Y - this.Height / 2);
                MoveButtons();
        }
    }
}
