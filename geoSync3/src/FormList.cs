/*
 * Shows a full-screen details list with name, X and Y columns and a single OK menu item that
 * closes the form.
 */
using System;
using System.Windows.Forms;

namespace geoSync3
{
	/// <summary>
	/// List of the POIs that ToolInfoClass found: name, X and Y.
	/// </summary>
	public class FormList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuItem OK;
		/// <summary>
		/// It is public so rows can be added from outside, because this form never adds any itself.
		/// </summary>
		public System.Windows.Forms.ListView listViewPOIs;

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
			this.listViewPOIs = new System.Windows.Forms.ListView();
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
			// listViewPOIs
			// 
			this.listViewPOIs.Columns.Add("이름", 100, HorizontalAlignment.Left);
			this.listViewPOIs.Columns.Add("X", 65, HorizontalAlignment.Left);
			this.listViewPOIs.Columns.Add("Y", 65, HorizontalAlignment.Left);
			this.listViewPOIs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewPOIs.FullRowSelect = true;
			this.listViewPOIs.View = System.Windows.Forms.View.Details;
			// 
			// FormList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.listViewPOIs);
			this.Menu = this.mainMenu1;
			this.Name = "FormList";
			this.Text = "POI";
			this.ResumeLayout(false);
		}
		#endregion

		public FormList()
		{
			InitializeComponent();
		}

		private void OK_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
