/*
 * Vertical toolbar whose tool strip slides up beside this control as a slider thumb is dragged.
 * AddTool records tools and commands in listTool, and ShowTools builds one 30-pixel picture per
 * entry. ShowTools then calls CalculatedControls, which puts panMain into the parent's controls
 * next to this control and fixes the thumb-to-strip scale. Dragging picButton calls MoveTools,
 * which grows panMain upward and, once it reaches this control's height, shifts the tool strip up
 * instead. Clicking a picture runs a command at once or makes a tool the map's current tool.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NorteZa.MapControls.Tools;

namespace NorteZa.MapControls
{
    /// <summary>
    /// 从下到上滚动的工具栏，注意这个工具栏的控件必须加在Form.Controls里面（滚动条在工具条之上，而不能作为工具条的一部分）。
    /// </summary>
    public class VScrollToolboxControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 按钮的大小与工具栏之间的比例，用于滑动滚动条后工具栏上推指定的高度
        /// </summary>
        double ButtonToToolboxPixels = 0.0;

        /// <summary>
        /// 自定义一个结构体来存放工具条的工具
        /// </summary>
        private struct MeTool
        {
            /// <summary>
            /// Holds either an ITool or an ICommand; Type records which, and PicClick casts by it.
            /// </summary>
            public object Cmd;
            public string Caption;
            public System.Drawing.Image Img;
            public System.Drawing.Image SelectedImg;
            public string Type;
        }

        /// <summary>
        /// 用以存放工具列表
        /// </summary>
        private System.Collections.Generic.List<MeTool> listTool;

        #region 相关变量
        private System.Windows.Forms.PictureBox picBottomMenu;
        private System.Windows.Forms.Panel panBack;
        private System.Windows.Forms.Panel panToolsMain;
        private System.Windows.Forms.PictureBox picToolsBack;
        private System.Windows.Forms.Panel panMove;
        private System.Windows.Forms.PictureBox picButton;
        #endregion

        #region 最外层工具栏

        /// <summary>
        /// 存放工具的最大容器
        /// </summary>
        private Panel panMain;
        /// <summary>
        /// 工具栏对应的地图控件
        /// </summary>
        private MapControl _Map;
        /// <summary>
        /// 用于记录当前选中的PictureBox（工具）
        /// </summary>
        private PictureBox picSelected;
        private System.Windows.Forms.PictureBox picMove;
        /// <summary>
        /// 控件构造器
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 用以记录鼠标按下的状态，用于picButton_MouseDown函数
        /// </summary>
        private int mouseY;
        /// <summary>
        /// True between a press and a release on picButton; thumb moves are ignored otherwise.
        /// </summary>
        private bool beginmove;
        #endregion

        #region 构造器与一些初始化操作
        /// <summary>
        /// 构造器
        /// </summary>
        public VScrollToolboxControl()
        {
            this.InitializeComponent();
            Ini();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Ini()
        {
            #region 工具条主容器
            panMain = new Panel();
            // Hidden until CalculatedControls places it; it is added to the parent's controls, not
            // to this control.
            panMain.Visible = false;
            //工具条主容器中的工具容器
            panToolsMain = new Panel();
            panToolsMain.Width = 30;
            // Zero height until CalculatedControls sizes it to the number of tools.
            panToolsMain.Height = 0;
            panToolsMain.Visible = true;
            panToolsMain.Location = new Point(0, 0);
            panMain.Controls.Add(panToolsMain);
            panToolsMain.BringToFront();

            //工具条主容器中的工具背景
            picToolsBack = new PictureBox();
            picToolsBack.BackColor = Color.White;
            picToolsBack.Dock = DockStyle.Fill;
            picToolsBack.Visible = true;
            panToolsMain.Controls.Add(picToolsBack);
            #endregion

            listTool = new System.Collections.Generic.List<MeTool>();
        }

        /// <summary>
        /// 设定工具条的工具容器大小（根据工具的添加而进行的调整）
        /// </summary>
        private void CalculatedControls()
        {
            //设置工具条的工具容器的高度
            this.panToolsMain.Height = listTool.Count * 30;

            // panMain and this control share a parent, so their coordinates compare: panMain sits
            // 3 px to the right, with its top at this control's bottom and a height of 0, so no
            // tool shows until the thumb moves.
            panMain.Location = new Point(this.Location.X + this.Width + 3, this.Location.Y + this.Height);
            panMain.Width = 30;
            panMain.Height = 0;
            panMain.Visible = true;

            // Needs Parent to be set, so ShowTools can only run after the control has been placed
            // on its form.
            this.Parent.Controls.Add(panMain);
            panMain.BringToFront();

            if (panToolsMain.Height < this.Height)
            {
                panToolsMain.Height = this.Height;
            }

            // Scale from thumb travel to strip pixels. With the designer sizes, panMove is 134
            // high and the thumb is 30, giving 104 px of travel; 10 tools make a 300 px strip, so
            // the scale is about 2.885.
            ButtonToToolboxPixels = Convert.ToDouble(this.panToolsMain.Height) / Convert.ToDouble(this.panMove.Height - this.picButton.Height);
        }

        #endregion

        #region 操作
        /// <summary>
        /// 工具栏对应的地图控件，必须设置
        /// </summary>
        public MapControl Map
        {
            get { return _Map; }
            set { _Map = value; }
        }

        /// <summary>
        /// 添加一个工具（实现了ITool的接口）
        /// </summary>
        /// <param name="Cmd"></param>
        /// <param name="Caption"></param>
        /// <param name="Img"></param>
        /// <param name="SelectedImg"></param>
        public void AddTool(ITool Cmd, string Caption, System.Drawing.Image Img, System.Drawing.Image SelectedImg)
        {
            MeTool tl = new MeTool();
            tl.Cmd = Cmd;
            tl.Caption = Caption;
            tl.Img = Img;
            tl.SelectedImg = SelectedImg;
            tl.Type = "Tool";

            listTool.Add(tl);
        }

        /// <summary>
        /// 添加一个命令（实现了ICommand的接口）
        /// </summary>
        /// <param name="Cmd"></param>
        /// <param name="Caption"></param>
        /// <param name="Img"></param>
        /// <param name="SelectedImg"></param>
        public void AddTool(NorteZa.MapControls.Tools.ICommand Cmd, string Caption, System.Drawing.Image Img, System.Drawing.Image SelectedImg)
        {
            MeTool tl = new MeTool();
            tl.Cmd = Cmd;
            tl.Caption = Caption;
            tl.Img = Img;
            tl.SelectedImg = SelectedImg;
            tl.Type = "Command";

            listTool.Add(tl);
        }

        /// <summary>
        /// 显示工具，工具的图片由AddTool的时候就已经进行了存储
        /// 注意：AddTool操作后必须执行这个ShowTools，
        /// 否则界面上只会出现AddTool方法执行前的工具。
        /// </summary>
        public void ShowTools()
        {
            // Creates a picture for every listed tool that has none yet, so calling this again
            // after AddTool only adds the new tools.
            for (int i = 0; i < listTool.Count; i++)
            {
                if (!panToolsMain.Controls.ContainsKey("pic" + i.ToString()))
                {
                    CreatePic(listTool[i], i);
                }
            }

            CalculatedControls();
        }

        /// <summary>
        /// 创建工具
        /// </summary>
        /// <param name="tl"></param>
        /// <param name="Index"></param>
        private void CreatePic(MeTool tl, int Index)
        {
            System.Windows.Forms.PictureBox MyPic = new PictureBox();
            // The name carries the listTool index after the pic prefix; ShowTools and PicClick
            // both rely on it.
            MyPic.Name = "pic" + Index.ToString();
            MyPic.Dock = DockStyle.Top;
            MyPic.Width = 30;
            MyPic.Height = 30;
            MyPic.SizeMode = PictureBoxSizeMode.StretchImage;
            MyPic.Visible = true;
            MyPic.Click += new EventHandler(PicClick);
            MyPic.Image = tl.Img;

            panToolsMain.Controls.Add(MyPic);
            MyPic.BringToFront();
        }

        /// <summary>
        /// 工具的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicClick(object sender, EventArgs e)
        {
            PictureBox pc = (PictureBox)sender;
            // Strips the three-letter pic prefix to get the index, so pic12 selects listTool[12].
            MeTool tl = listTool[Convert.ToInt32(pc.Name.ToString().Substring(3))];

            //更换选定的工具图片
            pc.Image = tl.SelectedImg;
            pc.Refresh();

            // A command shows its selected image only while OnClick runs and leaves the map's
            // current tool unchanged.
            if (tl.Type == "Command")
            {
                NorteZa.MapControls.Tools.ICommand myCmd = (NorteZa.MapControls.Tools.ICommand)tl.Cmd;
                myCmd.OnCreate(this.Map);
                myCmd.RunCommandControl = pc;
                myCmd.OnClick();
                pc.Image = tl.Img;
                pc.Refresh();
            }
            else if (tl.Type == "Tool")
            {//如果是工具就进行对应的操作
                //回填被中断的工具的图片
                if (picSelected != null)
                {
                    MeTool tlOld = listTool[Convert.ToInt32(picSelected.Name.ToString().Substring(3))];
                    picSelected.Image = tlOld.Img;
                    pc.Refresh();
                }

                ITool myTool = (ITool)tl.Cmd;
                // OnCreate is called with Map on every click, before the tool becomes Map.CurTool,
                // so Map must already be set.
                myTool.OnCreate(Map);

                Map.CurTool = myTool;

                //记录选中的工具
                picSelected = (PictureBox)sender;
            }
        }

        //以下是工具条的滑动滚动条控件
        //滚动条的滑动状态记录以及滚动条的Button大小
        private void picButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            beginmove = true;
            mouseY = e.Y;
        }

        private void picButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (beginmove)
            {
                // Positive when the cursor has moved up from where it was pressed, measured
                // relative to the thumb; the branches below then reuse iPoint as the new thumb
                // top.
                int iPoint = mouseY - e.Y;

                //判断按钮是否移动到slider的底部
                if (this.picButton.Location.Y - iPoint > (this.panMove.Height - this.picButton.Height))
                {
                    iPoint = this.panMove.Height - this.picButton.Height;
                }
                //判断按钮是否移动到slider的顶部
                else if (this.picButton.Location.Y - iPoint < 0)
                {
                    iPoint = 0;
                }
                else
                {
                    iPoint = this.picButton.Location.Y - iPoint;
                }
                // The new top is clamped to the range 0 to panMove height minus thumb height. A
                // thumb at 40, pressed at 10 and dragged to 25, goes to 55; with 104 px of travel,
                // any further drag stops at 104.
                this.picButton.Location = new System.Drawing.Point(this.picButton.Location.X, iPoint);

                //移动工具栏
                MoveTools();
            }
        }

        private void picButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            beginmove = false;
        }

        /// <summary>
        /// 移动工具条
        /// </summary>
        private void MoveTools()
        {
            //如果工具条的总高度大于Toolbox实际控件的高度的时候
            if (Convert.ToInt32(Convert.ToDouble(this.picButton.Location.Y) * ButtonToToolboxPixels) >= this.Height)
            {
                //将窗体的总高度设置为Toolbox的控件的高度
                this.panMain.Height = this.Height;
                // The reveal height is thumb Y times the scale. Once it reaches this control's
                // height, panMain is held at that height, level with this control, and the strip
                // is pushed up by the excess: with a scale of 2.885 and the thumb at 104, the
                // reveal is 300, so the strip top is 150 minus 300, or minus 150.
                this.panMain.Location = new System.Drawing.Point(this.panMain.Location.X, this.Location.Y);
                this.panToolsMain.Location = new Point(this.panToolsMain.Location.X, this.Height - Convert.ToInt32(Convert.ToDouble(this.picButton.Location.Y) * ButtonToToolboxPixels));
            }
            else
            {
                // Below that height the strip stays at the top of panMain, which grows upward from
                // this control's bottom: with the thumb at 20 the reveal is 57, so panMain is 57
                // high and its top is 93 px below this control's top.
                this.panToolsMain.Location = new Point(this.panToolsMain.Location.X, 0);
                this.panMain.Height = Convert.ToInt32(Convert.ToDouble(this.picButton.Location.Y) * ButtonToToolboxPixels);
                this.panMain.Location = new System.Drawing.Point(this.panMain.Location.X, this.Height + this.Location.Y - this.panMain.Height);
            }
        }
        #endregion

        #region 由设计界面产生的代码
        /// <summary>
        /// 释放所有资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region 控件的产生
        /// <summary>
        /// Designer layout: a 16 px picBottomMenu docked at the top, panMove filling the remaining
        /// 134 px, and inside it a 16 by 30 thumb, picButton, which the mouse handlers drag.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VScrollToolboxControl));
            this.panBack = new System.Windows.Forms.Panel();
            this.panMove = new System.Windows.Forms.Panel();
            this.picButton = new System.Windows.Forms.PictureBox();
            this.picMove = new System.Windows.Forms.PictureBox();
            this.picBottomMenu = new System.Windows.Forms.PictureBox();
            this.panBack.SuspendLayout();
            this.panMove.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBack
            // 
            this.panBack.Controls.Add(this.panMove);
            this.panBack.Controls.Add(this.picBottomMenu);
            this.panBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack.Location = new System.Drawing.Point(0, 0);
            this.panBack.Name = "panBack";
            this.panBack.Size = new System.Drawing.Size(16, 150);
            // 
            // panMove
            // 
            this.panMove.Controls.Add(this.picButton);
            this.panMove.Controls.Add(this.picMove);
            this.panMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMove.Location = new System.Drawing.Point(0, 16);
            this.panMove.Name = "panMove";
            this.panMove.Size = new System.Drawing.Size(16, 134);
            // 
            // picButton
            // 
            this.picButton.Image = ((System.Drawing.Image)(resources.GetObject("picButton.Image")));
            this.picButton.Location = new System.Drawing.Point(0, 0);
            this.picButton.Name = "picButton";
            this.picButton.Size = new System.Drawing.Size(16, 30);
            this.picButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picButton_MouseMove);
            this.picButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picButton_MouseDown);
            this.picButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picButton_MouseUp);
            // 
            // picMove
            // 
            this.picMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMove.Location = new System.Drawing.Point(0, 0);
            this.picMove.Name = "picMove";
            this.picMove.Size = new System.Drawing.Size(16, 134);
            this.picMove.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picBottomMenu
            // 
            this.picBottomMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.picBottomMenu.Image = ((System.Drawing.Image)(resources.GetObject("picBottomMenu.Image")));
            this.picBottomMenu.Location = new System.Drawing.Point(0, 0);
            this.picBottomMenu.Name = "picBottomMenu";
            this.picBottomMenu.Size = new System.Drawing.Size(16, 16);
            this.picBottomMenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // VScrollToolboxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panBack);
            this.Name = "VScrollToolboxControl";
            this.Size = new System.Drawing.Size(16, 150);
            this.panBack.ResumeLayout(false);
            this.panMove.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
