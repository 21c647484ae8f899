/*
 * Settings dialog for a grid line layer. On load it reads the first line symbol's color and width
 * from the layer's simple renderer into the color button and the width list. The color button
 * opens the native Win32 color chooser and keeps the chosen red, green and blue parts in fields.
 * OK parses the interval, builds a new renderer with that color and width for a new layer object
 * made from the layer's feature class, copies the interval, the RGB text and the width into
 * Form1's static fields, and closes. checkGrid tells the caller whether OK or Cancel closed the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NorteZa.Carto;
using NorteZa.Carto.Render;

namespace geoSync3
{
    /// <summary>
    /// 격자 설정 폼입니다.
    /// </summary>
    public class SetGrid : System.Windows.Forms.Form
    {
        #region Windows Form 디자이너에서 생성한 코드
        private IFeatureLayer lyr;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem OK;
        private System.Windows.Forms.MenuItem Cancel;
        private System.Windows.Forms.TextBox TB_Interval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        
        private System.Windows.Forms.Button B_PolylineColor;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox line_thickness;
       
        /// <summary>
        /// These color channels carry the color from load, through any color pick, to OK.
        /// </summary>
        private byte polyline_c_R;
        private byte polyline_c_G;
        private byte polyline_c_B;
        private int polyline_width;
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

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.OK = new System.Windows.Forms.MenuItem();
            this.Cancel = new System.Windows.Forms.MenuItem();
            this.TB_Interval = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.B_PolylineColor = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.line_thickness = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.OK);
            this.mainMenu1.MenuItems.Add(this.Cancel);
            // 
            // OK
            // 
            this.OK.Text = "확인";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.Text = "취소";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // TB_Interval
            // 
            this.TB_Interval.Location = new System.Drawing.Point(72, 28);
            this.TB_Interval.Name = "TB_Interval";
            this.TB_Interval.Size = new System.Drawing.Size(90, 21);
            this.TB_Interval.TabIndex = 0;
            this.TB_Interval.Text = "14";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 18);
            this.label1.Text = "간격 : ";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(168, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 18);
            this.label2.Text = "Meter";
            // 
            // B_PolylineColor
            // 
            this.B_PolylineColor.Location = new System.Drawing.Point(72, 75);
            this.B_PolylineColor.Name = "B_PolylineColor";
            this.B_PolylineColor.Size = new System.Drawing.Size(125, 21);
            this.B_PolylineColor.TabIndex = 103;
            this.B_PolylineColor.Click += new System.EventHandler(this.B_PolylineColor_Click_1);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(11, 103);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 19);
            this.label9.Text = "선굵기 :";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(24, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 16);
            this.label8.Text = "선색 :";
            // 
            // line_thickness
            // 
            this.line_thickness.Items.Add("1");
            this.line_thickness.Items.Add("2");
            this.line_thickness.Items.Add("3");
            this.line_thickness.Items.Add("4");
            this.line_thickness.Items.Add("5");
            this.line_thickness.Location = new System.Drawing.Point(72, 100);
            this.line_thickness.Name = "line_thickness";
            this.line_thickness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.line_thickness.Size = new System.Drawing.Size(127, 22);
            this.line_thickness.TabIndex = 101;
            // 
            // SetGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.B_PolylineColor);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.line_thickness);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TB_Interval);
            this.Menu = this.mainMenu1;
            this.Name = "SetGrid";
            this.Text = "설정";
            this.Load += new System.EventHandler(this.SetGrid_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays false until OK passes its checks, so closing by Cancel leaves it false.
        /// </summary>
        public bool checkGrid = false;

        public SetGrid(IFeatureLayer _lyr)
        {            
            InitializeComponent();
            lyr = _lyr;            
        }

        private void SetGrid_Load(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the layer's renderer is not a simple
            // renderer.
            IFeatureLayerSimpleRender pRender = (IFeatureLayerSimpleRender)lyr.Render;

            Color PolylineColor = pRender.PolylineStyle.GetLineSymbolColor(0);
            polyline_c_R = PolylineColor.R;
            polyline_c_G = PolylineColor.G;
            polyline_c_B = PolylineColor.B;
            B_PolylineColor.BackColor = PolylineColor;

            polyline_width = pRender.PolylineStyle.GetLineSymbolWidth(0);
            this.line_thickness.Text = polyline_width.ToString();
        }
        private void B_PolylineColor_Click_1(object sender, EventArgs e)
        {
            if (lyr == null)
            {
                MessageBox.Show("레이어를 선택해 주세요");
                return;
            }

            // The native dialog writes its 16 custom colors through a raw address, so the array is
            // pinned to keep it in place until Free is called after the dialog.
            int[] myCust = new int[16];
            GCHandle hcc = GCHandle.Alloc(myCust, GCHandleType.Pinned);
            ColorDialog.CHOOSECOLOR cc = new ColorDialog.CHOOSECOLOR();

            cc.hwndOwner = ColorDialog.GetActiveWindow();

            // Set the flags
            ColorDialog.ColorFlags flags = ColorDialog.ColorFlags.AnyColor;
            cc.Flags = Convert.ToUInt32(flags);

            // Set the pointer to the custom color array
            cc.lpCustColors = hcc.AddrOfPinnedObject();

            // The block runs only when the dialog reports true; otherwise the stored color is
            // kept.
            if (ColorDialog.CreateColorDialog(cc) == true)
            {
                this.B_PolylineColor.BackColor = ConvertFromWin32(cc.rgbResult);

                IFeatureClass feaClass = lyr.Class as IFeatureClass;
                IFeatureLayer pFeaLayer = new FeatureLayerClass(feaClass);
                IFeatureLayerSimpleRender pFeaLayerRender = new FeatureLayerSimpleRenderClass();

                // Only polyline layers take the new color into the channel fields; other geometry
                // types change just the button color.
                switch (pFeaLayer.GeometryType.ToString())
                {
                    case "Polyline":
                        polyline_c_R = B_PolylineColor.BackColor.R;
                        polyline_c_G = B_PolylineColor.BackColor.G;
                        polyline_c_B = B_PolylineColor.BackColor.B;
                        break;
                }
                this.Invalidate();
            }
            hcc.Free();
        }
        private void OK_Click(object sender, EventArgs e)
        {
            if (lyr == null)
            {
                MessageBox.Show("레이어를 선택해 주세요");
                return;
            }			
			try
			{
			// Text that is empty or not a number makes the conversion throw, so the message shows
			// and the form stays open without changing any settings.
			Form1.gridinterval = System.Convert.ToDouble(this.TB_Interval.Text);
			}
            catch 
            {
                MessageBox.Show("간격이 숫자가 아닙니다.");
                return;
            }
            
            IFeatureClass feaClass = lyr.Class as IFeatureClass;
            IFeatureLayer pFeaLayer = new FeatureLayerClass(feaClass);
            IFeatureLayerSimpleRender pFeaLayerRender = new FeatureLayerSimpleRenderClass();            

            switch (pFeaLayer.GeometryType.ToString())
            {                
                case "Polyline":	
					// The color comes from the stored channels, so it is the loaded color unless a
					// pick replaced it.
					pFeaLayerRender.PolylineStyle.SetLineSymbolColor(0,Color.FromArgb(polyline_c_R, polyline_c_G, polyline_c_B));
					// The width box is a drop-down list, so it holds one of the widths 1-5.
					pFeaLayerRender.PolylineStyle.SetLineSymbolWidth(0,int.Parse(line_thickness.Text));					
					break;
            }
            pFeaLayer.Render = pFeaLayerRender;

            // A color of red 255, green 128, blue 0 is stored as "255,128,0".
            Form1.RGB = polyline_c_R.ToString() + "," + polyline_c_G.ToString() + "," + polyline_c_B.ToString();
            Form1.PontS = TB_Interval.Text;
            Form1.lineS = line_thickness.Text;

            checkGrid = true;
            this.Close();
        }
        public Color ConvertFromWin32(int win32Color)
        {
            // A Win32 color keeps red in the low byte, so 0x00FF8000 gives red 0, green 128, blue
            // 255.
            return Color.FromArgb(win32Color & 0xFF, (win32Color >> 8) & 0xFF, (win32Color >> 16) & 0xFF);
        }
      
        private void Cancel_Click(object sender, EventArgs e)
        {
			// Closes without touching the layer or Form1's fields.
			checkGrid = false;
            this.Close();
        }
    }
}
