/*
 * Horizontal tool strip for a map control. Callers register entries with AddTool, then call
 * ShowTools once to build one 30-pixel picture per entry inside panMain. Each picture's name
 * carries its listTool index, which PicClick parses back to either run a command at once or make a
 * tool the map's current tool. picLeft and picRight slide a window of PicShowCount visible
 * pictures by switching widths between 30 and 0, tracked by leftIndex and rightIndex. picVisible
 * toggles Collapse, which switches the control between a stored width and 16 pixels; Map must be
 * set before a tool picture is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorteZa.MapControls.Tools;
using NorteZa.Carto;

namespace NorteZa.MapControls
{
    public class ToolboxControl: UserControl
    {
        MapControl _Map = null;
        /// <summary>
        /// Picture of the tool currently set on the map; commands never become selected, so this
        /// only points at a "Tool" entry's picture.
        /// </summary>
        PictureBox picSelected = null;

        /// <summary>
        /// Expanded width, captured from Width the first time Collapse is set; 0 means not yet
        /// captured.
        /// </summary>
        int width = 0;
        bool _Collapse = false;
        /// <summary>
        /// Index of the hidden tool just left of the visible window, or -1 when the window starts
        /// at tool 0.
        /// </summary>
        int leftIndex = -1;
        /// <summary>
        /// Index of the first hidden tool right of the window; stays -1 until a visible picture
        /// exists, and equals listTool.Count when nothing lies to the right.
        /// </summary>
        int rightIndex = -1;
        /// <summary>
        /// How many pictures fit in panMain; -1 until the first CreatePic computes it.
        /// </summary>
        int PicShowCount = -1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picLeft;
        private System.Windows.Forms.PictureBox picRight;
        private System.Windows.Forms.PictureBox picVisible;
        private System.Windows.Forms.Panel panMain;
       
        /// <summary>
        /// Type is "Tool" or "Command" and decides how PicClick casts and runs Cmd.
        /// </summary>
        struct MeTool
        {
            public object Cmd;
            public string Caption;
            public Image Img;
            public Image SelectedImg;
            public string Type;
        }
        List<MeTool> listTool;

        public ToolboxControl()
        {
            InitializeComponent();

            listTool = new List<MeTool>();
            picSelected = null;
            _Collapse = false;
            width = 0;            
        }

        /// <summary>
        /// add tool to toolbox control by Tools.ITool interface
        /// </summary>
        /// <param name="Cmd"> tool </param>
        /// <param name="Caption"> tool's name</param>
        /// <param name="Img"> default image</param>
        /// <param name="SelectedImg"> tool's image when choosed</param>
        public void AddTool( ITool Cmd, string Caption, Image Img, Image SelectedImg)
        {
            // Only records the entry; no picture exists until ShowTools runs.
            MeTool tl = new MeTool();
            tl.Cmd = Cmd;
            tl.Caption = Caption;
            tl.Img = Img;
            tl.SelectedImg = SelectedImg;
            tl.Type = "Tool";

            listTool.Add(tl);
        }

        /// <summary>
        /// add tool to toolbox control by Tools.ICommand interface
        /// </summary>
        /// <param name="Cmd"> command</param>
        /// <param name="Caption">command's name</param>
        /// <param name="Img">the default image</param>
        /// <param name="SelectedImg">the command's image when it chosed</param>
        public void AddTool( ICommand Cmd, string Caption, Image Img, Image SelectedImg)
        {
            MeTool tl = new MeTool();
            tl.Cmd = Cmd;
            tl.Caption = Caption;
            tl.Img = Img;
            tl.SelectedImg = SelectedImg;
            tl.Type = "Command";

            listTool.Add(tl);
        }

        private void CreatePic( MeTool tl, int Index)
        {
            if (PicShowCount == -1)
            {
                // Both operands are int, so the division already truncates and the string split
                // yields that whole number. Example: a 95-pixel panel gives 3.
                double Value = panMain.Width / 30;
                PicShowCount = Convert.ToInt32(( Value.ToString()).Split('.')[0]);
            }

            PictureBox pic = new PictureBox();
            // PicClick recovers the listTool index by dropping the first three characters of this
            // name.
            pic.Name = "pic" + Index.ToString();
            pic.Dock = DockStyle.Left;

            if (PicShowCount > Index)
            {
                pic.Width = 30;
                // ShowTools creates pictures from the highest index down, so the first visible one
                // met sets rightIndex to the first hidden index. Example: 5 tools, PicShowCount 3:
                // tools 4 and 3 get width 0 and rightIndex becomes 3.
                if (rightIndex == -1)
                    rightIndex = Index + 1;
            }
            else
                pic.Width = 0;

            pic.SizeMode = PictureBoxSizeMode.StretchImage;
            pic.Visible = true;
            pic.Click += new EventHandler(PicClick);
            pic.Image = tl.Img;

            panMain.Controls.Add(pic);
        }

        private void PicClick( object sender, EventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            MeTool tl = listTool[Convert.ToInt32(pic.Name.ToString().Substring(3))];

            pic.Image = tl.SelectedImg;
            pic.Refresh();

            if (tl.Type == "Command")
            {
                ICommand Cmd = (ICommand)tl.Cmd;
                Cmd.OnCreate(Map);
                Cmd.RunCommandControl = pic;
                Cmd.OnClick();
                
                // A command acts once, so its normal image returns as soon as OnClick returns.
                pic.Image = tl.Img;
                pic.Refresh();
            }
            else
            {
                // Restores the previously selected tool's normal image before the new tool takes
                // over.
                if (picSelected != null)
                {
                    MeTool TL = listTool[Convert.ToInt32(picSelected.Name.ToString().Substring(3))];
                    picSelected.Image = TL.Img;
                    pic.Refresh();
                }
		
                ITool Tool = (ITool)tl.Cmd;
                Tool.OnCreate(Map);
                Map.CurTool = Tool;
                picSelected = (PictureBox)sender;
            }

        } 

        /// <summary>
        /// get the MapControl of the Map Window
        /// </summary>
        public MapControl Map
        {
            get
            {
                return _Map;
            }
            set
            {
                _Map = value;
            }
        }

        private void picLeft_Click(object sender, EventArgs e)
        {
            // While Collapse is false this click only sets it to true, applying the stored width,
            // without scrolling; since _Collapse starts false, the first click after construction
            // does just that.
            if (!Collapse) 
            {
                Collapse = true;
                return;
            }

            // Example with 5 tools, PicShowCount 3, visible 2..4, leftIndex 1: tool 1 is shown,
            // rightIndex becomes 4, leftIndex 0, and tool 4 is hidden, leaving 1..3 visible.
            if (leftIndex != -1)
            {
                // ShowTools adds the highest index first, so panMain.Controls holds pictures in
                // reverse index order, hence Count-1-index.
                panMain.Controls[listTool.Count-1-leftIndex].Width = 30;
                rightIndex = leftIndex +PicShowCount;
                leftIndex--;
                panMain.Controls[listTool.Count-1-rightIndex].Width = 0;

            }
        }

        private void picRight_Click(object sender, EventArgs e)
        {
            // The -1 test blocks scrolling before any picture exists. Example: visible 0..2,
            // rightIndex 3 of 5 tools: tool 3 is shown, leftIndex becomes 0, rightIndex 4, and
            // tool 0 is hidden.
            if (rightIndex < listTool.Count && rightIndex!=-1)
            {
                panMain.Controls[listTool.Count-1-rightIndex].Width = 30;
                leftIndex = rightIndex - PicShowCount;
                rightIndex++;
                panMain.Controls[listTool.Count-1-leftIndex].Width = 0;
            }
        }

        public void ShowTools()
        {
            for (int i = 0; i < listTool.Count ; i++)
            {
                CreatePic(listTool[listTool.Count -1- i], listTool.Count - 1 - i);
            }
        }

        /// <summary>
        /// True applies the stored width; false shrinks the control to 16 pixels.
        /// </summary>
        public bool Collapse
        {
            get
            {
                return _Collapse;
            }
            set
            {
                if (width == 0)
                {
                    width = this.Width;
                }

                _Collapse = value;
                if (Collapse)
                    this.Width = width;
                else
                    this.Width = 16;
            }
        }

        private void picVisible_Click(object sender, EventArgs e)
        {
            // Alternate clicks switch between the stored width and 16 pixels.
            if (Collapse) 
            {
                Collapse = false;
                return;
            }

            Collapse = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolboxControl));
            this.picLeft = new System.Windows.Forms.PictureBox();
            this.picRight = new System.Windows.Forms.PictureBox();
            this.picVisible = new System.Windows.Forms.PictureBox();
            this.panMain = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // picLeft
            // 
            this.picLeft.BackColor = System.Drawing.Color.LightGray;
            this.picLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLeft.Image = ((System.Drawing.Image)(resources.GetObject("picLeft.Image")));
            this.picLeft.Location = new System.Drawing.Point(0, 0);
            this.picLeft.Name = "picLeft";
            this.picLeft.Size = new System.Drawing.Size(16, 30);
            this.picLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLeft.Click += new System.EventHandler(this.picLeft_Click);
            // 
            // picRight
            // 
            this.picRight.BackColor = System.Drawing.Color.LightGray;
            this.picRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.picRight.Image = ((System.Drawing.Image)(resources.GetObject("picRight.Image")));
            this.picRight.Location = new System.Drawing.Point(16, 0);
            this.picRight.Name = "picRight";
            this.picRight.Size = new System.Drawing.Size(16, 30);
            this.picRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picRight.Click += new System.EventHandler(this.picRight_Click);
            // 
            // picVisible
            // 
            this.picVisible.BackColor = System.Drawing.Color.LightGray;
            this.picVisible.Dock = System.Windows.Forms.DockStyle.Right;
            this.picVisible.Image = ((System.Drawing.Image)(resources.GetObject("picVisible.Image")));
            this.picVisible.Location = new System.Drawing.Point(32, 0);
            this.picVisible.Name = "picVisible";
            this.picVisible.Size = new System.Drawing.Size(16, 30);
            this.picVisible.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picVisible.Click += new System.EventHandler(this.picVisible_Click);
            // 
            // panMain
            // 
            this.panMain.BackColor = System.Drawing.Color.FromArgb(((byte)(201)), ((byte)(220)), ((byte)(233)));
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(16, 0);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(0, 30);
            // 
            // ToolboxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.picRight);
            this.Controls.Add(this.picVisible);
            this.Controls.Add(this.picLeft);
            this.Name = "ToolboxControl";
            this.Size = new System.Drawing.Size(48, 30);
            this.ResumeLayout(false);
        }
    }
}
