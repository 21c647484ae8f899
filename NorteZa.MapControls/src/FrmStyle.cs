/*
 * A dialog for choosing a style. A StyleControl fills the form and can be preloaded with a style
 * through the first constructor or LoadStyle. After the form closes, the caller reads GetStyle:
 * the first menu item copies the control's style, and the second leaves it null. The menu labels
 * and caption are set from Setup.GetInfo keys once InitializeComponent has built the controls.
 */
using System;
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms; 
using NorteZa.CoordinateSystem ; 
using NorteZa.Carto; 
using NorteZa.Geometry; 
using NorteZa.Style;

namespace NorteZa.MapControls
{
	internal class FrmStyle : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private StyleControl StyleCol;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Value returned by GetStyle. It stays null unless menuItem1 was clicked, so a cancelled
		/// or closed dialog yields null.
		/// </summary>
		private NorteZa.Style.IStyle sty;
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

		#region Windows 窗体设计器生成的代码

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.StyleCol = new StyleControl();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// StyleCol
			// 
			this.StyleCol.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StyleCol.Location = new System.Drawing.Point(0, 0);
			this.StyleCol.Name = "StyleCol";
			this.StyleCol.Size = new System.Drawing.Size(240, 268);
			this.StyleCol.TabIndex = 0;
			// 
			// FrmStyle
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.StyleCol);
			this.Menu = this.mainMenu1;
			this.Name = "FrmStyle";
			this.Text = "Setup Style";
			this.ResumeLayout(false);

		}
		#endregion

		public FrmStyle(IStyle style)
		{
			InitializeComponent();
			LoadStyle(style) ;
			getText();
		}
		public FrmStyle()
		{
			InitializeComponent();
			getText();
		}
		/// <summary>
		/// This must run after InitializeComponent, which creates the menu items with empty text.
		/// </summary>
		private void getText()
		{
			this.menuItem1.Text = Setup.GetInfo("FrmStylemenuItem1");
			this.menuItem2.Text = Setup.GetInfo("FrmStylemenuItem2");
			this.Text = Setup.GetInfo("FrmStyleCaption");
		}

		public void LoadStyle(IStyle style)
		{
			StyleCol.LoadDefault(style) ;
		}

		public IStyle GetStyle
		{
			get
			{
				return sty; 
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			sty = StyleCol.GetStyle;
			this.Close();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			sty = null;
			this.Close(); 

		}
	}

}
