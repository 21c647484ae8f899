/*
 * Modal dialog that reads two numbers from text boxes and returns them in X and Y. Captions and
 * the error text come from Setup.GetInfo and overwrite the designer's texts. The button handler
 * checks both boxes and parses them, then either shows the error and stays open or stores the
 * values and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorteZa.MapControls.Tools.Frm
{
	internal class FrmXY : System.Windows.Forms.Form
	{
        private string FrmXYMessage1;
        private string FrmXYCaption;
        private string FrmXYXValue;
        private string FrmXYYValue;
        private string FrmXYPosition;
        /// <summary>
        /// Stays 0 unless the button accepted both values; callers read it after ShowDialog
        /// returns.
        /// </summary>
        public double X = 0;
        public double Y = 0;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtX;
        private System.Windows.Forms.TextBox TxtY;
        private System.Windows.Forms.Button BtnGoto;
        private System.ComponentModel.IContainer components;

		public FrmXY()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, which creates the labels and button these texts are
            // written into.
            getText();
            this.Text = FrmXYCaption;
            label1.Text = FrmXYXValue;
            label2.Text = FrmXYYValue;
            BtnGoto.Text = FrmXYPosition;
		}
        private void getText() {
            FrmXYMessage1 = NorteZa.MapControls.Setup.GetInfo("FrmXYMessage1");
            FrmXYCaption = NorteZa.MapControls.Setup.GetInfo("FrmXYCaption");
            FrmXYXValue = NorteZa.MapControls.Setup.GetInfo("FrmXYXValue");
            FrmXYYValue = NorteZa.MapControls.Setup.GetInfo("FrmXYYValue");
            FrmXYPosition = NorteZa.MapControls.Setup.GetInfo("FrmXYPosition");
        }

        private void BtnGoto_Click(object sender, System.EventArgs e)
        {
            // Empty or whitespace-only input in either box shows FrmXYMessage1 and keeps the
            // dialog open.
            if ((TxtX.Text.Trim()=="")|| (TxtY.Text.Trim()==""))
            {
                MessageBox.Show(FrmXYMessage1);
                return;
            }
            double x, y;
            try
            {
                x = Convert.ToDouble(TxtX.Text);
                y = Convert.ToDouble(TxtY.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show(FrmXYMessage1);
                return;
            }
            // X and Y are set together only after both parses succeed.
            X = x;
            Y = y;
            this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtX = new System.Windows.Forms.TextBox();
            this.TxtY = new System.Windows.Forms.TextBox();
            this.BtnGoto = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "X Value:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Y Value:";
            // 
            // TxtX
            // 
            this.TxtX.Location = new System.Drawing.Point(60, 31);
            this.TxtX.Name = "TxtX";
            this.TxtX.Size = new System.Drawing.Size(157, 21);
            this.TxtX.TabIndex = 3;
            // 
            // TxtY
            // 
            this.TxtY.Location = new System.Drawing.Point(60, 58);
            this.TxtY.Name = "TxtY";
            this.TxtY.Size = new System.Drawing.Size(157, 21);
            this.TxtY.TabIndex = 4;
            // 
            // BtnGoto
            // 
            this.BtnGoto.Location = new System.Drawing.Point(145, 85);
            this.BtnGoto.Name = "BtnGoto";
            this.BtnGoto.Size = new System.Drawing.Size(72, 20);
            this.BtnGoto.TabIndex = 5;
            this.BtnGoto.Text = "Position";
            this.BtnGoto.Click += new System.EventHandler(this.BtnGoto_Click);
            // 
            // FrmXY
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.BtnGoto);
            this.Controls.Add(this.TxtY);
            this.Controls.Add(this.TxtX);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmXY";
            this.Text = "Point Position";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
