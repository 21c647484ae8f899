/*
 * Holds one line colour (as the button's BackColor) and one width (a 0–100 spin box) between
 * LoadDefault and GetStyle, and the button's click changes the colour through a colour dialog.
 * LoadDefault must run before GetStyle, which works on the style reference LoadDefault stored.
 * Both methods take the same polyline-then-polygon branch, so values go back where they came from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Style;

namespace NorteZa.MapControls
{
	/// <summary>
	/// Style editor of the "Setup Style" dialog: shows the line (or outline) colour and width of the
	/// style given to LoadDefault; GetStyle writes the edited values back into that style and
	/// returns it. A polyline style is edited through its first line symbol.
	/// </summary>
	internal class StyleControl : UserControl
	{
		private Label labLineColor;
		private Label labLineWidth;
		private Button btnLineColor;
		private NumericUpDown numLineWidth;
		private IStyle style;

		public StyleControl()
		{
			this.labLineColor = new Label();
			this.labLineWidth = new Label();
			this.btnLineColor = new Button();
			this.numLineWidth = new NumericUpDown();
			this.SuspendLayout();
			this.labLineColor.Location = new Point(8, 12);
			this.labLineColor.Size = new Size(100, 20);
			this.labLineColor.Text = Setup.GetInfo("StyleControllabLineColor");
			this.btnLineColor.Location = new Point(112, 8);
			this.btnLineColor.Size = new Size(60, 24);
			this.btnLineColor.BackColor = Color.Black;
			this.btnLineColor.Click += new EventHandler(this.btnLineColor_Click);
			this.labLineWidth.Location = new Point(8, 44);
			this.labLineWidth.Size = new Size(100, 20);
			this.labLineWidth.Text = Setup.GetInfo("StyleControllabLineWidth");
			this.numLineWidth.Location = new Point(112, 40);
			this.numLineWidth.Size = new Size(60, 24);
			this.numLineWidth.Minimum = 0;
			this.numLineWidth.Maximum = 100;
			this.Controls.Add(this.labLineColor);
			this.Controls.Add(this.btnLineColor);
			this.Controls.Add(this.labLineWidth);
			this.Controls.Add(this.numLineWidth);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A polyline style comes before a polygon style, and a polyline with no symbols falls
		/// through to the polygon check. A style of neither kind disables both controls, and
		/// GetStyle later leaves it unchanged.
		/// </summary>
		public void LoadDefault(IStyle style)
		{
			this.style = style;
			IPolylineStyle line = style as IPolylineStyle;
			IPolygonStyle polygon = style as IPolygonStyle;
			bool editable = true;
			if (line != null && line.LineSymbolCount > 0)
			{
				this.btnLineColor.BackColor = line.GetLineSymbolColor(0);
				// Clamped because setting NumericUpDown.Value outside 0..100 throws; a width of
				// 150 shows as 100 and is written back as 100 by GetStyle.
				this.numLineWidth.Value = Math.Max(0, Math.Min(100, line.GetLineSymbolWidth(0)));
			}
			else if (polygon != null)
			{
				this.btnLineColor.BackColor = polygon.OutLineColor;
				this.numLineWidth.Value = Math.Max(0, Math.Min(100, polygon.OutLineWidth));
			}
			else
			{
				editable = false;
			}
			this.btnLineColor.Enabled = editable;
			this.numLineWidth.Enabled = editable;
		}

		/// <summary>
		/// Declared new because Control already has a GetStyle member. It changes the stored style
		/// in place and returns that same object, or null if LoadDefault was never called.
		/// </summary>
		public new IStyle GetStyle
		{
			get
			{
				IPolylineStyle line = style as IPolylineStyle;
				IPolygonStyle polygon = style as IPolygonStyle;
				if (line != null && line.LineSymbolCount > 0)
				{
					line.SetLineSymbolColor(0, this.btnLineColor.BackColor);
					line.SetLineSymbolWidth(0, (int)this.numLineWidth.Value);
				}
				else if (polygon != null)
				{
					polygon.OutLineColor = this.btnLineColor.BackColor;
					polygon.OutLineWidth = (int)this.numLineWidth.Value;
				}
				return style;
			}
		}

		private void btnLineColor_Click(object sender, EventArgs e)
		{
			using (ColorDialog dlg = new ColorDialog())
			{
				// The dialog opens on the current colour, and Cancel keeps it.
				dlg.Color = this.btnLineColor.BackColor;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.btnLineColor.BackColor = dlg.Color;
				}
			}
		}
	}
}
