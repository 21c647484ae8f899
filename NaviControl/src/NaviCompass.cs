using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NaviControl
{
	///
	/// <summary>
	///  This is a "dashboard" compass
	/// </summary>
	public class NaviCompass : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Below this speed the course is ignored and the arrow points north.
		/// </summary>
		const double MIN_SPEED = 0.35;

		private NaviPanel naviPanel1;

		private double velocityBearing = 0.0;

		private System.ComponentModel.IContainer components = null;

		public NaviCompass()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Replaces the designer size of 220x213 with 100x100. The panel then fills whatever
			// size the control gets.
			this.Size = new Size(100,100);
			naviPanel1.Dock = DockStyle.Fill ;
			RepaintNavi();

		}

		// set the arrow's current heading and speed, received from the GPS
		public void SetVelocity(double course, double speed)
		{
			if (speed < MIN_SPEED) 
			{
				// start the arrow facing north
				velocityBearing = 0.0;
			}
			else
			{
				// Converts degrees to radians, e.g. 90 becomes π/2 ≈ 1.571.
				velocityBearing = (double)course * Math.PI / 180.0;
			}
			RepaintNavi();
		}



		/// <summary>
		/// Repaint navigation compass
		/// </summary>
		private void RepaintNavi()
		{
            // The buffer is rebuilt before Refresh so the repaint shows the current bearing.
            naviPanel1.CreateBuffer(velocityBearing);
			naviPanel1.Refresh();    
		}

		/// <summary>
		/// Rebuilds the buffer for the new size, since the panel is docked to fill the control.
		/// </summary>
		private void NaviCompass_Resize(object sender, System.EventArgs e)
		{
			RepaintNavi();
		}
		
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			naviPanel1 = new NaviControl.NaviPanel();
			SuspendLayout();
			// 
			// naviPanel1
			// 
			naviPanel1.Location = new System.Drawing.Point(1, 1);
			naviPanel1.Name = "naviPanel1";
			naviPanel1.Size = new System.Drawing.Size(218, 211);
			// 
			// NaviCompass
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			BackColor = System.Drawing.SystemColors.Window;
			Controls.Add(naviPanel1);
			Name = "NaviCompass";
			Size = new System.Drawing.Size(220, 213);
			Resize += new System.EventHandler(NaviCompass_Resize);
			ResumeLayout(false);
		}
		#endregion
	}
}
