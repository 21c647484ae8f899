/*
 * A combo-box-style control that shows the caption of the selected map layer in a read-only text
 * box and drops a LayerControl list down beneath itself when the arrow picture is clicked. The
 * list is created hidden in the constructor and is only added to the Parent's controls on the
 * first drop-down, so a Parent must exist before the arrow is clicked or SetLayer is called. When
 * the list reports SelectLayerChanged, the caption is copied into the text box, the list is hidden
 * and the event is passed on to LayerControlEvent subscribers. Assigning Map hands the map to the
 * list and subscribes to the map's LayerChanged, which clears the text and raises
 * SelectLayerChanged with a null layer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Geometry;
using NorteZa.Base;
using NorteZa.CoordinateSystem;
using NorteZa.Carto;
using NorteZa.Driver;

using System.Drawing.Drawing2D;
using System.Resources; 

namespace NorteZa.MapControls
{
    public class LayerControlForCombox : UserControl
    {
        /// <summary>
        /// The drop-down layer list. It stays out of the parent's control tree until the first
        /// drop-down, and its attachment is tested with Parent.Controls.IndexOf.
        /// </summary>
        private LayerControl lc;
        private MapControl _Map;

        /// <summary>
        /// True while the list is shown as open. picDown_Click reads it to choose the arrow image,
        /// where index 0 is the closed image and index 1 the open image.
        /// </summary>
        private bool isEx;
        /// <summary>
        /// The constructor replaces this default with the control's width, so the list starts out
        /// square, e.g. 176 by 176.
        /// </summary>
        private int _PopupLayerListHeight = 200;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.PictureBox picDown;
        private System.Windows.Forms.ImageList img;
        private System.Windows.Forms.TextBox txt;

        /// <summary>
        /// 下拉图层列表高度
        /// </summary>
        public int PopupLayerListHeight
        {
            get { return _PopupLayerListHeight; }
            set { _PopupLayerListHeight = value; }
        }
        /// <summary>
        /// Private backing delegate for LayerControlEvent. Both handlers raise the event through
        /// it, and the public add/remove accessors only forward to it.
        /// </summary>
        private event LayerControlEventHandler _LayerControlEvent;
        /// <summary>
        /// 响应事件
        /// </summary>
        public  event LayerControlEventHandler LayerControlEvent
        {
            add
            {
                _LayerControlEvent += value;
            }
            remove
            {
                _LayerControlEvent -= value;
            }
        }
         
        public LayerControlForCombox()
        {
            InitializeComponent();
            // This must run after InitializeComponent and before anything touches lc; the Map
            // setter, Refresh and GetLayer all dereference it.
            this.SizeLayerControl();
            this.isEx = false;
            picDown.Image = img.Images[0];
            // Width is read here, after InitializeComponent has set the designer size.
            _PopupLayerListHeight = this.Width;
            
        }
        /// <summary>
        /// Runs the arrow-click logic with null arguments, so calling it toggles the list open or
        /// closed exactly as a click would.
        /// </summary>
        public void DownClick()
        {
            picDown_Click(null, null);
        }
        public override void Refresh()
        {

            base.Refresh();
            if (lc != null)
            {
                // The list is refreshed even while it is hidden or not yet attached.
                lc.Refresh();
            }
        }
        /// <summary>
        /// 地图对象
        /// </summary>
        public MapControl Map
        {
            get { return _Map; }
            set
            {
                _Map = value;
                // The value must not be null, because _Map.Map is read on the next line.
                this.lc.Map = value;
                if (_Map.Map != null)
                {
                    // A handler is added on every assignment and none is removed here, so
                    // assigning a map again adds one more subscription.
                    _Map.Map.LayerChanged += new EventHandler(OnLayerChanged);
                }
            }
        }
        #region    内置方法
        
        /// <summary>
        /// 生成图层管理对象
        /// </summary>
        private void SizeLayerControl()
        {
            lc = new LayerControl();
            lc.Visible = false;
        }
        /// <summary>
        /// 图层发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLayerSelect(object sender, TreeViewEventArgs e)
        {
        }
        /// <summary>
        /// 图层列表控件响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLayerControlEvent(object sender, LayerControlEventArgs e)
        {
            // Only a selection change updates the text and closes the list. Every other action is
            // forwarded to subscribers unchanged.
            if (e.Action == LayerControlAction.SelectLayerChanged)
            {
                if(e.Layer ==null)
                    txt.Text = "";
                else
                    txt.Text = e.Layer.Caption;
                lc.Visible = false;
            }
            if (_LayerControlEvent != null)
            {
                _LayerControlEvent(this,e);
            }
        }

        /// <summary>
        /// 处理图层改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLayerChanged(object sender, EventArgs e)
        {
            
            // A layer change on the map clears the selection: subscribers receive
            // SelectLayerChanged with a null layer, which is the same case OnLayerControlEvent
            // turns into empty text.
            LayerControlEventArgs arg = new LayerControlEventArgs(null, LayerControlAction.SelectLayerChanged);
            if (_LayerControlEvent != null)
            {
                _LayerControlEvent(this, arg);
            }

            txt.Text = "";
        }
        /// <summary>
        /// 获取当前图层
        /// </summary>
        /// <returns></returns>
        public ILayer GetLayer()
        {
            return lc.GetLayer();
            
        }
        /// <summary>
        /// 设置当前图层
        /// </summary>
        /// <param name="index"></param>
        public void SetLayer(int index)
        {
            lc.SetLayer(index);
            // The caption is copied only while the list is not yet attached to Parent; after that
            // the text changes only through OnLayerControlEvent or OnLayerChanged. This branch
            // needs Parent and lc.GetLayer() to be non-null.
            if (this.Parent.Controls.IndexOf(lc) == -1)
            {
                txt.Text = lc.GetLayer().Caption;
            }

        }
        #endregion
        /// <summary>
        /// 图层控件显示允许关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picDown_Click(object sender, EventArgs e)
        {
            #region 下拉箭头
            // The image is flipped from isEx before the visibility test, so each call alternates
            // between the open and closed arrow.
            if (!isEx)
            {
                picDown.Image = img.Images[1];
            }
            else
                picDown.Image = img.Images[0];
            #endregion
            // A click while the list is open closes it and stops here.
            if (lc.Visible)
            {
                lc.Visible = false;
                this.isEx = false;
                return;
            }

            // The position, size and event subscription are applied only on the first attach, so
            // later moves of this control or changes to PopupLayerListHeight do not reach the
            // list. For example, a control at (10,40) with height 19 places the list at (10,59).
            if (this.Parent.Controls.IndexOf(lc) == -1)
            {
                lc.Location = new Point(this.Location.X,this.Location.Y+this.Height);
                lc.Name = "ThisLayer";
                lc.Size = new Size(this.Width, _PopupLayerListHeight);

                lc.LayerControlEvent += new LayerControlEventHandler(OnLayerControlEvent);
                this.Parent.Controls.Add(lc);
                // Z-order index 0 draws the list in front of its sibling controls.
                this.Parent.Controls.SetChildIndex(lc, 0);
            }
            this.isEx = true;
            lc.Visible = true;
            lc.Focus();
        }
        /// <summary>
        /// 控件大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerControlForCombox_Resize(object sender, EventArgs e)
        {
            // The control's height is held to the text box height, so resizing can only change the
            // width.
            if (this.Height != txt.Height)
            {
                this.Height = txt.Height;
            }
        }

        /// <summary>
        /// 改变控件值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerControlForCombox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
        }
         
        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_GotFocus(object sender, EventArgs e)
        {
            // Focus is handed to the arrow picture so the read-only text box never keeps the
            // caret.
            picDown.Focus();
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when Dispose is called explicitly (disposing is true),
            // not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the text box fills the panel and the arrow picture docks to the
        /// right, 21 pixels wide. The two ImageList entries are the closed and open arrow images.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerControlForCombox));
            this.panMain = new System.Windows.Forms.Panel();
            this.txt = new System.Windows.Forms.TextBox();
            this.picDown = new System.Windows.Forms.PictureBox();
            this.img = new System.Windows.Forms.ImageList();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.txt);
            this.panMain.Controls.Add(this.picDown);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 0);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(176, 19);
            // 
            // txt
            // 
            this.txt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt.Location = new System.Drawing.Point(0, 0);
            this.txt.Name = "txt";
            this.txt.ReadOnly = true;
            this.txt.Size = new System.Drawing.Size(155, 21);
            this.txt.TabIndex = 7;
            this.txt.GotFocus += new System.EventHandler(this.txt_GotFocus);
            // 
            // picDown
            // 
            this.picDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.picDown.Location = new System.Drawing.Point(155, 0);
            this.picDown.Name = "picDown";
            this.picDown.Size = new System.Drawing.Size(21, 19);
            this.picDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDown.Click += new System.EventHandler(this.picDown_Click);
            // 
            // img
            // 
            this.img.Images.Clear();
            this.img.Images.Add((System.Drawing.Image)resources.GetObject("resource"));
            this.img.Images.Add((System.Drawing.Image)resources.GetObject("resource1"));
            // 
            // LayerControlForCombox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panMain);
            this.Name = "LayerControlForCombox";
            this.Size = new System.Drawing.Size(176, 19);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.LayerControlForCombox_Validating);
            this.Resize += new System.EventHandler(this.LayerControlForCombox_Resize);
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
