/*
 * Shows a fixed about dialog: the constructor builds the designer controls, then writes a fixed
 * description and the assembly version into the second label, and the only menu item closes the
 * form.
 */
using System;
using System.Windows.Forms;

namespace geoSync3
{
	/// <summary>
	/// 프로그램 정보 (about box).
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuItem OK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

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
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.OK = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.OK);
			// 
			// OK
			// 
			this.OK.Text = "확인";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Size = new System.Drawing.Size(224, 28);
			this.label1.Text = "geoSync3";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 60);
			this.label2.Size = new System.Drawing.Size(224, 60);
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Form2";
			this.Text = "프로그램 정보";
			this.ResumeLayout(false);
		}
		#endregion

		public Form2()
		{
			InitializeComponent();
			// This has to follow InitializeComponent, which creates label2. The version is read
			// from the assembly that holds Form2.
			this.label2.Text = "GPS/GIS 현장 측량 프로그램\r\n버전 " + typeof(Form2).Assembly.GetName().Version.ToString();
		}

		private void OK_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
