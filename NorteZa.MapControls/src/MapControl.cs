/*
 * A Windows Forms control that shows a map as a bitmap in a PictureBox docked to fill it. A native
 * drawing object renders the Map into its own buffer (KWG_DRAWWORK_DRAWMAP), and
 * KWG_DRAWWORK_PAINT then copies that buffer onto picMap.Image through a device context taken from
 * a Graphics on the bitmap. The bitmap is created by the picMap resize handler, and every drawing
 * method writes onto it, so the control has to be sized and a Map set before a refresh or overlay
 * can draw. MapRefresh keeps a list of visited extents with a current index, which BeforeView and
 * AfterView move through. Tools receive picMap's mouse input because the picMap handlers re-raise
 * it as this control's events, which the current tool is subscribed to. Flashing draws geometries
 * onto a copy of the bitmap, and a timer alternates that copy with a repaint of the plain map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NorteZa.MapControls.Tools;
using NorteZa.Geometry;
using NorteZa.Carto;

namespace NorteZa.MapControls
{
	/// <summary>
	/// Hosts the map bitmap, the native drawing object, the extent history, the current tool and
	/// the flash state, and is the only path from the map model to the screen.
	/// </summary>
	public class MapControl : System.Windows.Forms.UserControl
	{
		#region 与动态库连接的函数
		/// <summary>
		/// The native functions take object handles as 32-bit ints, supplied here by
		/// DrawWork.DrawInptr and Map.InPtr.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern void KWG_DRAWWORK_DELETE(int drawwork_ptr);
		[DllImport("KMGisLib")]
		public static extern bool KWG_DRAWWORK_DRAWMAP(int drawwork_ptr, int map_ptr);
		[DllImport("KMGisLib")]
		public static extern bool KWG_DRAWWORK_PAINT(int drawwork_ptr, System.IntPtr hdc, int offx, int offy);
		[DllImport("KMGisLib")]
		public static extern void KWG_DRAW_FONT(int hdc, int x, int y, System.Text.StringBuilder fontname, int fontindex, int fontsize, double fontangle, int fontcolor);
        #endregion
		#region 变量
		/// <summary>
		/// The bitmap made by the resize handler and assigned to picMap.Image; it is kept so it can
		/// be disposed when the size changes or in Destory.
		/// </summary>
		private System.Drawing.Bitmap bt;

		/// <summary>
		/// Its Image is the drawing surface for every Draw method, for native painting and for
		/// flashing.
		/// </summary>
		protected internal System.Windows.Forms.PictureBox picMap;
		/// <summary>
		/// Drives the on/off frames of a flash; timerFlash_Tick runs on each interval.
		/// </summary>
		private System.Windows.Forms.Timer timerFlash;

		/// <summary>
		/// Created only outside design mode, so in the designer it stays null along with the
		/// history list.
		/// </summary>
		private DrawWork m_drawwork;	//画图CLASS

		private NorteZa.Carto.Map _Map;
		private ITool _CurTool;

		/// <summary>
		/// Index in lsitEnvelope of the extent now shown; BeforeView and AfterView move it, and
		/// MapRefresh truncates the list after it.
		/// </summary>
		internal int GoToIndex;		//操作蓝色箭头时，浏览的MapFrame索引
		/// <summary>
		/// Extent history, appended by MapRefresh whenever Map.EnvelopeUpdate is set.
		/// </summary>
		internal List<NorteZa.Geometry.IEnvelope> lsitEnvelope;

		/// <summary>
		/// Screen position of the last mouse-down on picMap; it is written in picMap_MouseDown and
		/// read nowhere else in this class.
		/// </summary>
		private System.Drawing.Point StaPt;
        #endregion
		#region 事件
		//事件定义及实现过程（定义事件，然后在需要时触发，此时对象调用所有事件句柄）
        public delegate void AfterMapRefreshEvent(MapEventArgs e);
		/// <summary>
		/// Raised at the end of both public refreshes, even when nothing was drawn or an exception
		/// was caught, with whatever the event args had been filled with.
		/// </summary>
		public event AfterMapRefreshEvent AfterMapRefresh;

        public delegate void BeforeMapRefreshEvent(MapEventArgs e);
		/// <summary>
		/// Raised just before drawing, with the map extent and the control's width and height.
		/// </summary>
		public event BeforeMapRefreshEvent BeforeMapRefresh;

        /// <summary>
        /// The current tool's OnToolUpdated is subscribed here by CreateToolEvent.
        /// </summary>
        public event EventHandler ToolUpdated;
        /// <summary>
        /// Raised by the Map setter with the new map as sender and null event args.
        /// </summary>
        public event EventHandler MapChanged;
        /// <summary>
        /// These empty handlers are subscribed in the constructor so the direct invocations of
        /// MapChanged, BeforeMapRefresh and AfterMapRefresh have a handler to call even with no
        /// outside subscribers.
        /// </summary>
        private void OnMapChanged(object sender, EventArgs e) 
        {
        }
        private void OnAfterMapRefresh(MapEventArgs e)
        {
        }
        private void OnBeforeMapRefresh(MapEventArgs e)
        {
        }
		#endregion
		#region 保存地图
        /// <summary>
        /// Saves the bitmap as shown, including overlays from the Draw methods or a flash frame if
        /// one is on screen.
        /// </summary>
        public void SaveImage(string sFileName, ImageFormat ImageFormat)
        {
            this.picMap.Image.Save(sFileName, ImageFormat);
        }
		#endregion
        #region 属性
        /// <summary>
        /// Setting this replaces picMap's image but leaves bt pointing at the old bitmap.
        /// </summary>
        internal protected System.Drawing.Image MapImage
        {
            get
            {
                return this.picMap.Image;
            }
            set
            {
                this.picMap.Image = value;
            }
        }
        /// <summary>
        /// Set while a refresh is drawing and cleared once the drawing steps finish.
        /// </summary>
        bool _IsMapRefresh;
        public bool IsMapRefresh
        {
            get
            {
                return _IsMapRefresh;
            }
        }
        #endregion
		#region 构造函数
		/// <summary>
		/// In design mode only InitializeComponent runs, so the drawing object, the history list
		/// and the event handlers are not set up.
		/// </summary>
		public MapControl()//MapControl构造函数
		{
			InitializeComponent();

            if (EditEnvironmentClass.IsDesignMode() == false)
            {
                this.m_drawwork = new DrawWork();
                this._Map = null;
                this._CurTool = null;

                this.lsitEnvelope = new List<NorteZa.Geometry.IEnvelope>();
                this.GoToIndex = 0;

                this.StaPt = new Point();

                _IsMapRefresh = false;

                this.MapChanged += new EventHandler(this.OnMapChanged);
                this.BeforeMapRefresh += new BeforeMapRefreshEvent(this.OnBeforeMapRefresh);
                this.AfterMapRefresh += new AfterMapRefreshEvent(this.OnAfterMapRefresh);
            }
		}
		~MapControl()
		{
		}
		#endregion

		#region 地图刷新

		/// <summary>
		/// Releases the map, the native drawing object and the bitmap; afterwards picMap.Image is
		/// null, so the Draw and refresh methods have no surface until a resize creates one.
		/// </summary>
		public void Destory()
		{
            if (this.Map != null)
            {
                this.Map.Destory();
                // Setting Map to null does not raise MapChanged.
                this.Map = null;
            }
            this.m_drawwork.Destory();
            if (this.bt != null)
            {
                this.bt.Dispose();
                this.bt = null;
            }
            if (this.picMap.Image != null)
            {
                this.picMap.Image.Dispose();
                this.picMap.Image = null;
            }
		}
		/// <summary>
		/// 近原Picturebox图片上清除画图，刷新地图
		/// </summary>
		public void MapRefreshNoRePaint()
		{
			// Repaints the existing native buffer onto the bitmap without re-rendering the map;
			// unlike MapRefresh it needs at least one layer and neither sets the frame bounds nor
			// records history.
			MapEventArgs em=new MapEventArgs();
			try
			{
				if (this.Map != null && 0 < this.Map.LayerCount)
				{
                    _IsMapRefresh = true;
					em.m_envlope = this.Map.Envelope;
					em.m_width = this.Width;
					em.m_height = this.Height;
					this.BeforeMapRefresh(em);

					// GetHdc locks the Graphics, so ReleaseHdc has to come before Dispose or any
					// further GDI+ drawing on it.
					Graphics gg = Graphics.FromImage(picMap.Image);
					IntPtr Hdc = gg.GetHdc();
					KWG_DRAWWORK_PAINT(this.m_drawwork.DrawInptr, Hdc, 0, 0);
					gg.ReleaseHdc(Hdc);
					gg.Dispose();

                    _IsMapRefresh = false;
				}
			}
			catch
			{
			}
			// Raised even when the map was null or had no layers, with empty event args.
			this.AfterMapRefresh(em);
			this.picMap.Refresh();
		}
		/// <summary>
		/// 刷新地图
		/// </summary>
		public void MapRefresh()
		{
			// The full refresh: pass the size to the map, record the extent in the history, render
			// natively, paint onto the bitmap, then update the edit environment.
			MapEventArgs em=new MapEventArgs();
			try
			{
				if (this.Map != null )
				{
                    _IsMapRefresh = true;
					// The map receives the current control size before its envelope is read and
					// drawn.
					this._Map.SetFrameBound(this.Width, this.Height);
					em.m_envlope = this.Map.Envelope;
					em.m_width = this.Width;
					em.m_height = this.Height;
					this.BeforeMapRefresh(em);
					Cursor.Current=Cursors.WaitCursor;
						
					//第一次放大缩小漫游
					if ( this.lsitEnvelope.Count == 0 )
					{
						// Seeds the history with the starting extent on the first refresh, so
						// BeforeView has an entry to return to.
						this.lsitEnvelope.Add(this.Map.Envelope);	
					}
					//改变了比例		
					if ( this.Map.EnvelopeUpdate )
					{
						//在视图窗口中回到某个窗口，从此窗口开始走
						if ( this.GoToIndex != this.lsitEnvelope.Count - 1)
						{
							// Going back and then changing the extent drops the forward entries;
							// for example, with [A,B,C] and GoToIndex 0, a new extent D gives
							// RemoveRange(1,2), then [A,D] with GoToIndex 1.
							this.lsitEnvelope.RemoveRange(this.GoToIndex + 1, this.lsitEnvelope.Count - this.GoToIndex - 1);
						}
						this.lsitEnvelope.Add(this.Map.Envelope);
						this.GoToIndex = this.lsitEnvelope.Count - 1;
						// Cleared so a later refresh with an unchanged extent does not add a
						// duplicate history entry.
						this.Map.EnvelopeUpdate = false;
					}

					// Only when the native render succeeds is the buffer copied onto the bitmap.
					if (KWG_DRAWWORK_DRAWMAP(this.m_drawwork.DrawInptr, Map.InPtr))	//画在DrawWork的缓冲中，再显示
					{
                        Graphics gg = Graphics.FromImage(picMap.Image);
                        IntPtr Hdc = gg.GetHdc();
                        bool painted = KWG_DRAWWORK_PAINT(this.m_drawwork.DrawInptr, Hdc, 0, 0);
                        gg.ReleaseHdc(Hdc);
                        gg.Dispose();
                        if (painted)
                        {
                            this.picMap.Refresh();

							Cursor.Current=Cursors.Default;

                            _IsMapRefresh = false;
                        }
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;

                        _IsMapRefresh = false;
                    }
					//刷新编辑环境
					if (this._editEnvironment != null) this._editEnvironment.EnvironmentUpdate();
				}
			}
			catch
			{
			}			
			// All exceptions above are swallowed, so callers only learn of a failed refresh
			// through what is drawn.
			this.AfterMapRefresh(em);		
			this.picMap.Refresh();
		}
        /// <summary>
        /// 刷新
        /// </summary>
		internal void MapRefresh(int offX,int offY)
		{
			try
			{
				System.Drawing.Graphics drawGraphics=Graphics.FromImage(picMap.Image);
				SolidBrush b=new SolidBrush(Color.White);
				// Clearing first removes any earlier overlay and leaves white the strip that a
				// non-zero offset uncovers.
				drawGraphics.FillRectangle(b, 0, 0, this.Width, this.Height);
				IntPtr Hdc=drawGraphics.GetHdc();
				KWG_DRAWWORK_PAINT(this.m_drawwork.DrawInptr,Hdc,offX,offY);
				drawGraphics.ReleaseHdc(Hdc);
				drawGraphics.Dispose();
				this.picMap.Refresh();
			}
			catch{}

		}
		/// <summary>
		/// 当前地图
		/// </summary>
		public NorteZa.Carto.Map Map
		{
			get { return _Map; }
			set
			{
				// Setting the map does not draw it; a MapRefresh call is still needed.
				this._Map = value;
				if (this._Map != null)
				{
					this._Map.SetFrameBound(this.Width, this.Height);
					// Only a non-null map gets the current size and raises MapChanged.
					this.MapChanged(value, null);
				}
			}
		}
		/// <summary>
		/// 地图的右键菜单
		/// </summary>
		public new ContextMenu ContextMenu
		{
			// picMap covers the whole control, so the menu is attached to picMap, which is the
			// part that receives right-clicks.
			get { return this.picMap.ContextMenu; }
			set { this.picMap.ContextMenu = value; }
		}
		/// <summary>
		/// 前一地图范围
		/// </summary>
		internal void BeforeView()
		{
			// At the first entry the index stays at 0 and that extent is drawn again. Drawing goes
			// straight to the native library, not through MapRefresh, so the history and GoToIndex
			// are left as they are, and the extent is not marked as a new one.
			if (this.GoToIndex > 0)
			{
				this.GoToIndex--;		
			}
			// Requires a prior MapRefresh, since on an empty history lsitEnvelope[0] throws.
			this.Map.Envelope = this.lsitEnvelope[this.GoToIndex];
			this.Map.EnvelopeUpdate = false;

			if (KWG_DRAWWORK_DRAWMAP(this.m_drawwork.DrawInptr, Map.InPtr))	
			{
                Graphics gg = Graphics.FromImage(picMap.Image);
                IntPtr Hdc = gg.GetHdc();
                bool painted = KWG_DRAWWORK_PAINT(this.m_drawwork.DrawInptr, Hdc, 0, 0);
                gg.ReleaseHdc(Hdc);
                gg.Dispose();
                if (painted)
                {
                    this.picMap.Refresh();
                }
            }
		}
		/// <summary>
		/// 后一地图范围
		/// </summary>
		internal void AfterView()
		{
			// Moves forward only if a later entry exists; for example, with 3 entries and
			// GoToIndex 2, 3 <= 2 is false and nothing is redrawn.
			if (this.GoToIndex + 1 <= this.lsitEnvelope.Count - 1)
			{
				this.GoToIndex++;		
				this.Map.Envelope = this.lsitEnvelope[this.GoToIndex];
				// Clearing the flag stops the next MapRefresh from treating this restored extent
				// as new and cutting off the entries after it.
				this.Map.EnvelopeUpdate = false;

                if (KWG_DRAWWORK_DRAWMAP(this.m_drawwork.DrawInptr, Map.InPtr))
                {
                    Graphics gg = Graphics.FromImage(picMap.Image);
                    IntPtr Hdc = gg.GetHdc();
                    bool painted = KWG_DRAWWORK_PAINT(this.m_drawwork.DrawInptr, Hdc, 0, 0);
                    gg.ReleaseHdc(Hdc);
                    gg.Dispose();
                    if (painted)
                    {
                        this.picMap.Refresh();
                    }
                }
			}
		}
		#endregion
		#region 地图信息
        /// <summary>
        /// 只读，据Map对象的Envelope属性和MapControl的宽、高度计算出来
        /// </summary>
        public double MapScale
        {
            get
            {
                // Requires Map to be set.
                return Map.MapScale;
            }
        }
        /// <summary>
        /// 判断某点式否在Map.Envelope的范围内
        /// </summary>
        public bool IsMapPointInEnvelope(double x, double y)
        {
            // The comparisons are strict, so a point on the boundary is outside; for example, with
            // MinX 0, x = 0 returns false.
            if (x > Map.Envelope.MinX && x < Map.Envelope.MaxX
                && y > Map.Envelope.MinY && y < Map.Envelope.MaxY)
            {
                return true;
            }
            return false;
        }
		#endregion		
		#region 工具相关
		/// <summary>
		/// 当前的工具
		/// </summary>
		public ITool CurTool
		{
			get { return _CurTool; }
			// The old tool is told of the change by a direct call to its OnToolUpdated and then
			// unsubscribed; setting null leaves no tool attached.
			set
			{
				//清除之前工具
				if (this._CurTool != null)
				{
					this._CurTool.OnToolUpdated(this._CurTool, null);
					ClearToolEvent(this._CurTool);
				}
				
				this._CurTool = value;
			
				//设置当前工具
				CreateToolEvent(this._CurTool);
			}
		}

		/// <summary>
		/// Subscribes the tool to this control's own events, which the picMap handlers raise;
		/// picMap is docked at (0,0), so the coordinates the tool gets match the control's.
		/// </summary>
		private void CreateToolEvent(ITool obj)
		{
			if (obj != null)
			{
				this.DoubleClick += new System.EventHandler(obj.OnDoubleClick);
				this.MouseDown += new System.Windows.Forms.MouseEventHandler(obj.OnMouseDown);
				this.MouseMove += new System.Windows.Forms.MouseEventHandler(obj.OnMouseMove);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(obj.OnMouseUp);
				this.ToolUpdated += new System.EventHandler(obj.OnToolUpdated);
				
			}
		}
		/// <summary>
		/// Removal matches because delegates built from the same target and method compare equal.
		/// </summary>
		private void ClearToolEvent(ITool obj)
		{
			this.DoubleClick -= new System.EventHandler(obj.OnDoubleClick);
			this.MouseDown -= new System.Windows.Forms.MouseEventHandler(obj.OnMouseDown);
			this.MouseMove -= new System.Windows.Forms.MouseEventHandler(obj.OnMouseMove);
			this.MouseUp -= new System.Windows.Forms.MouseEventHandler(obj.OnMouseUp);
			this.ToolUpdated -= new System.EventHandler(obj.OnToolUpdated);
		}
		/// <summary>
		/// DRAW Rectangle
		/// </summary>
		public void DrawRectangle(Pen pen, Rectangle rect)
		{
			// The Draw methods write straight onto the map bitmap, so their overlays stay until
			// something repaints it; MapRefresh(int,int) clears to white first, which removes
			// them.
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			gPic.DrawRectangle(pen, rect);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		/// <summary>
		/// DRAW Point
		/// </summary>
		public void DrawPoint(Pen pen,Brush brush,Rectangle rect)
		{
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			gPic.FillEllipse(brush, rect);
			gPic.DrawEllipse(pen, rect);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		/// <summary>
		/// DRAW MapPoint
		/// </summary>
		public void DrawPoint(Pen pen,Brush brush,double x,double y,int size)
		{
			// The point is centred on a size-by-size square; for example, screen (100,50) with
			// size 9 gives the rectangle (96,46,9,9), since 9/2 is 4 in integer division.
			System.Drawing.Point point=this.MapToScreen(x,y);
			DrawPoint(pen,brush,new System.Drawing.Rectangle(point.X-size/2,point.Y-size/2,size,size));
		}
		/// <summary>
		/// Draw Line
		/// </summary>
		public void DrawLine(Pen pen,System.Drawing.Point[] pts)
		{
            System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
            gPic.DrawLines(pen, pts);
			gPic.Dispose();
			this.picMap.Refresh();
		}
        public void DrawLine(Pen pen, System.Drawing.Point pt1, System.Drawing.Point pt2)
        {
            System.Drawing.Graphics gPic = Graphics.FromImage(picMap.Image);
            gPic.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
            gPic.Dispose();
            this.picMap.Refresh();
        }
        /// <summary>
        /// Map points are converted to screen points by the map, then drawn as one connected line.
        /// </summary>
        public void DrawLine(Pen pen, NorteZa.Geometry.IPoint[] pts)
        {
            System.Drawing.Point[] ppts = new System.Drawing.Point[pts.Length];
            ppts=this.MapToScreen(pts);
            DrawLine(pen, ppts);
        }
		/// <summary>
		/// DRAW Polygon
		/// </summary>
		public void DrawPolygon(Pen pen,Brush brush,System.Drawing.Point[] pts)
		{
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			
            // Filling before outlining keeps the outline visible on top of the fill.
            gPic.FillPolygon(brush,pts);
			gPic.DrawPolygon(pen, pts);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		/// <summary>
		/// DRAW Ellipse
		/// </summary>
		public void DrawEllipse(Pen pen,Rectangle rect)
		{
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			gPic.DrawEllipse(pen, rect);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		public void DrawEllipse(Pen pen, int x,int y,int width,int height)
		{
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			gPic.DrawEllipse(pen, x, y, width, height);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		/// <summary>
		/// DRAW MapPolygon
		/// </summary>
		public void DrawPolygon(Pen pen,Brush brush,IPoint[] pts)
		{
			// The map converts the points to screen coordinates, then the screen-point overload
			// fills and outlines them.
			DrawPolygon(pen,brush,MapToScreen(pts));
		}
        /// <summary>
        /// 直接在屏幕上写字符串
        /// </summary>
        /// <param name="s">要写的字符串</param>
        /// <param name="font">字体相关信息</param>
        /// <param name="brush">笔刷</param>
        /// <param name="x">起始点</param>
		public void DrawString(string s, Font font, Brush brush,float x,float y)
		{
			// Draws with GDI+ at the given pixel position on the bitmap and refreshes picMap.
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			gPic.DrawString(s,font,brush,x,y);
			this.picMap.Refresh();
		}
		public void DrawFont(int x, int y, System.Text.StringBuilder fontname, int fontindex, int fontsize, double fontangle, Color fontcolor)
		{
			// Packs the colour as red in the low byte, then green, then blue; for example, red
			// (255,0,0) gives 255 and blue (0,0,255) gives 16711680.
			int color=fontcolor.R+fontcolor.G*256+fontcolor.B*256*256;
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			System.IntPtr Hdc=gPic.GetHdc();
			KWG_DRAW_FONT(Hdc.ToInt32(),x,y,fontname,fontindex,fontsize,fontangle,color);
			gPic.ReleaseHdc(Hdc);
			gPic.Dispose();
			this.picMap.Refresh();
		}
		public void DrawImage(Image img, int x, int y, int width, int height, Color transcolor)
		{
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			// Drawn with System.Drawing (the native transparent blit took 32-bit int HDCs): the
			// whole image is scaled into the rectangle, pixels of transcolor (alpha ignored) skipped.
			Color key=Color.FromArgb(255,transcolor.R,transcolor.G,transcolor.B);
			// With equal low and high key colours, exactly that one colour becomes transparent.
			ImageAttributes attr=new ImageAttributes();
			attr.SetColorKey(key,key);
			gPic.DrawImage(img,new Rectangle(x,y,width,height),0,0,img.Width,img.Height,GraphicsUnit.Pixel,attr);
			attr.Dispose();
			gPic.Dispose();
			this.picMap.Refresh();
		}
       		/// <summary>
		/// 创建水面线，返回一个值表示对象的句柄,
		/// </summary>
		public int CreateAlphaLineWork(System.Drawing.Color color,System.Drawing.Color color1,double dWidth)
		{
			// Returns an int handle for a new line object in the drawing object; the handle is
			// then passed to AlphaLineWorkAddPoint, PaintAlphaLine and DeleteAlphaLineWork, in
			// that order.
			return this.m_drawwork.CreateAlphaLineWork(color,color1,dWidth);
		}
        /// <summary>
        /// 向对象中加点
        /// </summary>
		public void AlphaLineWorkAddPoint(int p,double x,double y)
		{
			this.m_drawwork.AlphaLineWorkAddPoint(p,x,y);
		}
		/// <summary>
		/// 画水面线
		/// </summary>
		public void PaintAlphaLine(int p)
		{
			// Paints onto the bitmap but does not refresh picMap, so the line becomes visible at
			// the next picMap refresh.
			System.Drawing.Graphics gPic=Graphics.FromImage(picMap.Image);
			IntPtr Hdc=gPic.GetHdc();
			this.m_drawwork.PaintAlphaLine(Hdc,p);
			gPic.ReleaseHdc(Hdc);
			gPic.Dispose();
		}
        /// <summary>
        /// 删除水面线的对象
        /// </summary>
        public void DeleteAlphaLineWork(int p)
        {
            this.m_drawwork.DeleteAlphaLineWork(p);
        }
		#endregion
        #region 重写的内部事件处理函数
        /// <summary>
        /// picMap fills the control, so its input events are re-raised as this control's events,
        /// which is how the current tool and other subscribers receive them.
        /// </summary>
        private void picMap_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        private void picMap_DoubleClick(object sender, EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        private void picMap_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Recorded after base.OnMouseDown, so tool handlers for this press run before StaPt is
            // updated.
            this.StaPt.X=e.X;
            this.StaPt.Y=e.Y;
        }

        private void picMap_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        private void picMap_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        private void picMap_EnabledChanged(object sender, EventArgs e)
        {
            // Not forwarded: picMap changes with this control, whose OnEnabledChanged already ran
            // and notifies picMap again, so forwarding recursed without end (a modal dialog hangs).
        }

        private void picMap_GotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);
        }

        private void picMap_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
        }

        private void picMap_ParentChanged(object sender, EventArgs e)
        {
            base.OnParentChanged(e);
        }

        private void picMap_Resize(object sender, System.EventArgs e)
        {
            // A control with no area keeps its bitmap, as no bitmap can be made for it.
            if (EditEnvironmentClass.IsDesignMode() == false && this.Width > 0 && this.Height > 0)
            {
                // picMap is docked to fill, so its size follows the control's; the bitmap is
                // replaced only when its size no longer matches.
                if (this.picMap.Image != null)
                {
                    if (this.picMap.Image.Width != this.picMap.Width || this.picMap.Image.Height != this.picMap.Height)
                    {
                        if (this.bt != null)
                        {
                            this.bt.Dispose();
                            this.bt = null;
                        }
                        // bt is normally the same object as picMap.Image.
                        this.picMap.Image.Dispose();
                        this.picMap.Image = null;
                    }
                }
                if (this.picMap.Image == null)
                {
                    // The new bitmap starts white; the map is not redrawn here, so it stays blank
                    // until the next refresh.
                    this.bt = new Bitmap(this.Width, this.Height);
                    this.picMap.Image = bt;
                    Graphics gg = Graphics.FromImage(this.picMap.Image);
                    gg.Clear(Color.White);
                    gg.Dispose();
                }
            }
            // Re-raises Resize on the control after the bitmap matches the new size, so its
            // handlers can draw on it.
            base.OnResize(e);
        }
        #endregion
        #region MAPXXXX转换
		//转换地图实际坐标为屏幕上的坐标
		public System.Drawing.Point MapToScreen(double x, double y)
		{
			// These conversions go through the map and require Map to be set.
			return this._Map.MapToScreen(x, y);
		}
		//转换地图实际坐标为屏幕坐标
		public System.Drawing.Point[] MapToScreen(IPoint[] pts)
		{
			return this._Map.MapToScreen(pts);
		}
		//转换屏幕坐标为地图坐标
		public IPoint PointToMapPoint(int x, int y)
		{
			return this._Map.PointToMapPoint(x, y);
		}
        //移动到指定点位指定点位置
        public void MoveToMapPoint(double x, double y)
        {
            // (0,0) is taken as no target, and nothing moves.
            if (x == 0 && y == 0)
            {
                return;
            }

            // The new extent keeps the current width and height centred on (x,y); for example,
            // width 1000 on a 400-pixel control gives 1000/400*200 = 500 each side, while on 401
            // pixels the integer 401/2 = 200 gives 498.75.
            double mw = this._Map.Envelope.MaxX - this._Map.Envelope.MinX;
            double mh = this._Map.Envelope.MaxY - this._Map.Envelope.MinY;
            IEnvelope nenvelope = new EnvelopeClass();
            nenvelope.MinX = x - mw / this.Size.Width * (this.Size.Width / 2);
            nenvelope.MaxX = x + mw / this.Size.Width * (this.Size.Width / 2);
            nenvelope.MinY = y - mh / this.Size.Height * (this.Size.Height / 2);
            nenvelope.MaxY = y + mh / this.Size.Height * (this.Size.Height / 2);
            this._Map.Envelope = nenvelope;
            // MapRefresh draws the new extent.
            this.MapRefresh();
        }
		#endregion
        #region 闪烁目标
        public void Flash(NorteZa.Geometry.IGeometry geo, System.Drawing.Color color, int count, int val)
        {
            // The first call resets the counters and starts the timer; its tick can only run once
            // this method returns to the message loop, after the second call has set the real
            // bitmap.
            Flash(null, count, val);
            // Highlights are drawn on a copy so the displayed map stays unchanged for the off
            // frames.
            this._bmpFlash = new Bitmap(this.picMap.Image);
            System.Drawing.Graphics gg = Graphics.FromImage(this._bmpFlash);
            this.InFlashBmp(gg, color, geo);
            gg.Dispose();
            Flash(this._bmpFlash, count, val);
        }
        public void Flash(NorteZa.Carto.IFeatureCursor cur, System.Drawing.Color color, int count, int val)
        {
            this._bmpFlash = new Bitmap(this.picMap.Image);
            System.Drawing.Graphics gg = Graphics.FromImage(this._bmpFlash);
            // Flush is called before the features are read with Next until it returns null;
            // features without a shape are skipped.
            cur.Flush();
            NorteZa.Geometry.IGeometry geo;
            NorteZa.Carto.IFeature Feature = cur.Next();
            while (Feature != null)
            {
                geo = Feature.Shape;
                if (geo != null)
                {
                    this.InFlashBmp(gg, color, geo);
                }
                Feature = cur.Next();
            }
            gg.Dispose();
            Flash(this._bmpFlash, count, val);
        }
        /// <summary>
        /// Every feature from all cursors is drawn onto one bitmap, so they flash together.
        /// </summary>
        public void Flash(List<NorteZa.Carto.IFeatureCursor> list, System.Drawing.Color color, int count, int val)
        {
            this._bmpFlash = new Bitmap(this.picMap.Image);
            System.Drawing.Graphics gg = Graphics.FromImage(this._bmpFlash);
            NorteZa.Carto.IFeatureCursor cur;
            for (int i = 0; i < list.Count; i++)
            {
                cur = list[i];
                cur.Flush();
                NorteZa.Geometry.IGeometry geo;
                NorteZa.Carto.IFeature Feature = cur.Next();
                while (Feature != null)
                {
                    geo = Feature.Shape;
                    if (geo != null)
                    {
                        this.InFlashBmp(gg, color, geo);
                    }
                    Feature = cur.Next();
                }
            }
            gg.Dispose();
            Flash(this._bmpFlash, count, val);
        }

        /// <summary>
        /// Features come straight from the list; a null Shape is skipped, while a null entry in the
        /// list would throw.
        /// </summary>
        public void Flash(List<NorteZa.Carto.IFeature> cur, System.Drawing.Color color, int count, int val)
        {
            this._bmpFlash = new Bitmap(this.picMap.Image);
            System.Drawing.Graphics gg = Graphics.FromImage(this._bmpFlash);
            NorteZa.Geometry.IGeometry geo;
            for (int i = 0; i < cur.Count; i++)
            {
                NorteZa.Carto.IFeature Feature = cur[i];
                geo = Feature.Shape;
                if (geo != null)
                {
                    this.InFlashBmp(gg, color, geo);
                }
            }
            gg.Dispose();
            Flash(this._bmpFlash, count, val);
        }

        /// <summary>
        /// 立即返回，闪烁完成后自动释放图象
        /// </summary>
        private void Flash(Bitmap bmp, int count, int val)
        {
            this._imgFlash = bmp;
            this._countFlash = count;
            this._indexFlash = 0;
            this.timerFlash.Interval = val / 2;
            this.timerFlash.Enabled = true;
        }
        /// <summary>
        /// Multipoints, polygons and polylines are split into their parts through
        /// IGeometryCollection, and each part is drawn by FlashBmp; other types are drawn whole.
        /// </summary>
        private void InFlashBmp(System.Drawing.Graphics gg,System.Drawing.Color color,NorteZa.Geometry.IGeometry geo)
        {
            if(geo.Type==NorteZa.Geometry.GeometryType.MultiPoint||
                geo.Type==NorteZa.Geometry.GeometryType.Polygon||
                geo.Type==NorteZa.Geometry.GeometryType.Polyline)
            {
                NorteZa.Geometry.IGeometryCollection geocol=(NorteZa.Geometry.IGeometryCollection)geo;
                for(int i=0;i<geocol.GeometryCount;++i)
                    this.FlashBmp(gg,color,geocol.GetGeometry(i));
                return;
            }
            this.FlashBmp(gg,color,geo);
        }
        /// <summary>
        /// An envelope is filled from its min corner to its max corner, a point becomes a 9-pixel
        /// square centred on it, a polygon is filled and a polyline is drawn 2 pixels wide; any
        /// other type draws nothing.
        /// </summary>
        private void FlashBmp(System.Drawing.Graphics gg, System.Drawing.Color color,NorteZa.Geometry.IGeometry geo)
        {
            System.Drawing.Point[] pts=this.GetFlashPoint(geo);
            switch (geo.Type)
            {
                case NorteZa.Geometry.GeometryType.Envelope:    
                    gg.FillRectangle(new System.Drawing.SolidBrush(color),pts[0].X,pts[0].Y,pts[1].X-pts[0].X,pts[1].Y-pts[0].Y);
                    break;
                case NorteZa.Geometry.GeometryType.Point:
                    gg.FillRectangle(new System.Drawing.SolidBrush(color),pts[0].X-4,pts[0].Y-4,9,9);
                    break;
                case NorteZa.Geometry.GeometryType.Polygon:
                    gg.FillPolygon(new System.Drawing.SolidBrush(color), pts);
                    break;
                case GeometryType.Polyline:
                    gg.DrawLines(new System.Drawing.Pen(color,2f), pts);
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// Returns one point for a point or multipoint, two corners for an envelope, and otherwise
        /// each vertex; every other type has to implement IPointCollection, or the cast throws.
        /// </summary>
        private System.Drawing.Point[] GetFlashPoint(NorteZa.Geometry.IGeometry geo)
        {
            System.Drawing.Point[] pts;
            NorteZa.Geometry.IPointCollection ptCol = null;
            if (geo.Type == NorteZa.Geometry.GeometryType.Point)
            {
                pts = new System.Drawing.Point[1];
                NorteZa.Geometry.IPoint pt = (NorteZa.Geometry.IPoint)geo;
                pts[0] = this.MapToScreen(pt.X, pt.Y);
            }
            else if (geo.Type == NorteZa.Geometry.GeometryType.Envelope)
            {
                pts = new System.Drawing.Point[2];
                NorteZa.Geometry.IEnvelope env = (NorteZa.Geometry.IEnvelope)geo;
                pts[0] = this.MapToScreen(env.MinX, env.MinY);
                pts[1] = this.MapToScreen(env.MaxX, env.MaxY);
            }
            else  if (geo.Type == NorteZa.Geometry.GeometryType.MultiPoint)
            {
                pts = new System.Drawing.Point[1];
                NorteZa.Geometry.IMultiPoint pt = (NorteZa.Geometry.IMultiPoint)geo;
                pts[0] = this.MapToScreen(pt.X, pt.Y);
            }
            else
            {
                ptCol = (NorteZa.Geometry.IPointCollection)geo;
                pts = new System.Drawing.Point[ptCol.PointCount];
                NorteZa.Geometry.IPoint pt = null;
                for (int i = 0; i < ptCol.PointCount; i++)
                {
                    pt = ptCol.GetPoint(i);
                    pts[i] = this.MapToScreen(pt.X, pt.Y);
                }
            }
            return pts;
        }
        /// <summary>
        /// Even ticks show the highlight bitmap and odd ticks restore the map; for example, count 2
        /// gives on, off, on, off on ticks 0 to 3, and tick 4 stops the timer and disposes the
        /// bitmap, so the plain map is what is left on screen.
        /// </summary>
        private void timerFlash_Tick(object sender, EventArgs e)
        {
            if (this._indexFlash < this._countFlash * 2)
            {
                if (this._indexFlash % 2 == 0)
                {
                    Graphics gg = Graphics.FromImage(this.picMap.Image);
                    gg.DrawImage(this._imgFlash, 0, 0);
                    gg.Dispose();
                }
                else
                {
                    this.MapRefresh(0, 0);
                }
                this.picMap.Refresh();
            }
            else
            {
                this.picMap.Refresh();
                this._bmpFlash.Dispose();
                this._imgFlash.Dispose();
                this.timerFlash.Enabled = false;
            }
            ++this._indexFlash;
        }
        #endregion
        #region 内部变量
        /// <summary>
        /// The copy being drawn into; Flash hands the same bitmap to _imgFlash for the timer.
        /// </summary>
        private Bitmap _bmpFlash;
        private System.Drawing.Image _imgFlash;	//主要是用来显示，相当于PICTUREBOX中的一个IMAGE
        /// <summary>
        /// Tick counter compared against twice _countFlash.
        /// </summary>
        private int _indexFlash;
        private int _countFlash;

        /// <summary>
        /// Only stored; nothing in this class reads it.
        /// </summary>
        private IFeature _SelectedFeature;
        public IFeature SelectedFeature
        {
            get { return _SelectedFeature; }
            set { _SelectedFeature = value; }
        }
        #endregion
        #region 编辑环境

        private EditEnvironmentClass _editEnvironment;
        /// <summary>
        /// Created on first read and cached; the parent chain is searched for a control whose
        /// direct base type is named Form (compared in upper case), so a form deriving from another
        /// form class is not matched, and frm may be null.
        /// </summary>
        public IEditEnvironment editEnvironment
        {
            get
            {
                if (this._editEnvironment == null)
                {
                    System.Windows.Forms.Form frm = null;
                    for (System.Windows.Forms.Control ctrl = this.Parent; ctrl != null; ctrl = ctrl.Parent)
                    {
                        // For example, a MainForm deriving directly from Form matches, while a
                        // plain Form instance, whose base type is ContainerControl, does not.
                        if (ctrl.GetType().BaseType.Name.ToUpper() == "FORM")
                        {
                            frm = (System.Windows.Forms.Form)ctrl;
                            break;
                        }
                    }
                    // If this runs before the control has a parent, the environment is created and
                    // kept with a null form.
                    this._editEnvironment = new EditEnvironmentClass(frm, this);
                }
                return this._editEnvironment;
            }
        }
        #endregion

		#region 组件设计器生成的代码
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components=null;
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components are disposed here; the native drawing object, the map
			// and the bitmaps are released by Destory.
			if( disposing )
			{				
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.picMap = new System.Windows.Forms.PictureBox();
            this.timerFlash = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // picMap
            // 
            this.picMap.BackColor = System.Drawing.Color.Gainsboro;
            this.picMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMap.Location = new System.Drawing.Point(0, 0);
            this.picMap.Name = "picMap";
            this.picMap.Size = new System.Drawing.Size(150, 150);
            this.picMap.DoubleClick += new System.EventHandler(this.picMap_DoubleClick);
            this.picMap.LostFocus += new System.EventHandler(this.picMap_LostFocus);
            this.picMap.Click += new System.EventHandler(this.picMap_Click);
            this.picMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseDown);
            this.picMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseMove);
            this.picMap.GotFocus += new System.EventHandler(this.picMap_GotFocus);
            this.picMap.Resize += new System.EventHandler(this.picMap_Resize);
            this.picMap.ParentChanged += new System.EventHandler(this.picMap_ParentChanged);
            this.picMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseUp);
            this.picMap.EnabledChanged += new System.EventHandler(this.picMap_EnabledChanged);
            // 
            // timerFlash
            // 
            this.timerFlash.Tick += new System.EventHandler(this.timerFlash_Tick);
            // 
            // MapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picMap);
            this.Name = "MapControl";
            this.ResumeLayout(false);

		}

		#endregion
		#endregion
	}
}
