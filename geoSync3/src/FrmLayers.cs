/*
 * Edits how one feature layer of the map is labelled. The constructor lists the map's feature
 * layers. Choosing one fills its field list, shows the label field and scale saved for it, and
 * shows its font size and caption. OK writes the field index, font size, caption and label scale
 * onto the layer, then saves the field name, size and scale text under the layer's name. It also
 * leaves the results in the public fields and sets DialogResult.OK. Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.MapControls;

namespace geoSync3
{
	/// <summary>
	/// 도면관리 : 레이어의 라벨 필드, 글자 크기, 캡션, 라벨 표시 축척 설정 폼입니다.
	/// </summary>
	public class FrmLayers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuItem OK;
		private System.Windows.Forms.MenuItem CANCEL;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox CB_Layer;
		private System.Windows.Forms.ComboBox CB_Field;
		private System.Windows.Forms.ComboBox CB_FontSize;
		private System.Windows.Forms.TextBox TB_Caption;
		private System.Windows.Forms.ComboBox CB_Scale;

		private MapControl _map;
		private LayerController _sc;

		/// <summary>
		/// 선택한 레이어
		/// </summary>
		public IFeatureLayer lyr;
		/// <summary>
		/// 라벨 필드 번호 ("-1" 은 라벨 없음)
		/// </summary>
		public string field;
		/// <summary>
		/// 라벨 글꼴
		/// </summary>
		public Font fons;
		/// <summary>
		/// 레이어 캡션
		/// </summary>
		public string txtn;
		/// <summary>
		/// 라벨 표시 축척 (m : 300, 600, 900)
		/// </summary>
		public double scale;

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
			this.CANCEL = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.CB_Layer = new System.Windows.Forms.ComboBox();
			this.CB_Field = new System.Windows.Forms.ComboBox();
			this.CB_FontSize = new System.Windows.Forms.ComboBox();
			this.TB_Caption = new System.Windows.Forms.TextBox();
			this.CB_Scale = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.OK);
			this.mainMenu1.MenuItems.Add(this.CANCEL);
			// 
			// OK
			// 
			this.OK.Text = "확인";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// CANCEL
			// 
			this.CANCEL.Text = "취소";
			this.CANCEL.Click += new System.EventHandler(this.CANCEL_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Size = new System.Drawing.Size(70, 18);
			this.label1.Text = "레이어 :";
			// 
			// CB_Layer
			// 
			this.CB_Layer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Layer.Location = new System.Drawing.Point(80, 14);
			this.CB_Layer.Size = new System.Drawing.Size(150, 22);
			this.CB_Layer.SelectedIndexChanged += new System.EventHandler(this.Select_Layer);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Size = new System.Drawing.Size(70, 18);
			this.label2.Text = "라벨필드 :";
			// 
			// CB_Field
			// 
			this.CB_Field.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Field.Location = new System.Drawing.Point(80, 46);
			this.CB_Field.Size = new System.Drawing.Size(150, 22);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Size = new System.Drawing.Size(70, 18);
			this.label3.Text = "글자크기 :";
			// 
			// CB_FontSize
			// 
			this.CB_FontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_FontSize.Items.AddRange(new object[] { "9", "12", "15", "18", "21" });
			this.CB_FontSize.Location = new System.Drawing.Point(80, 78);
			this.CB_FontSize.Size = new System.Drawing.Size(150, 22);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 112);
			this.label4.Size = new System.Drawing.Size(70, 18);
			this.label4.Text = "캡션 :";
			// 
			// TB_Caption
			// 
			this.TB_Caption.Location = new System.Drawing.Point(80, 110);
			this.TB_Caption.Size = new System.Drawing.Size(150, 21);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Size = new System.Drawing.Size(70, 18);
			this.label5.Text = "표시축척 :";
			// 
			// CB_Scale
			// 
			this.CB_Scale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Scale.Items.AddRange(new object[] { "300", "600", "900" });
			this.CB_Scale.Location = new System.Drawing.Point(80, 142);
			this.CB_Scale.Size = new System.Drawing.Size(150, 22);
			// 
			// FrmLayers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.CB_Scale);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.TB_Caption);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.CB_FontSize);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.CB_Field);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CB_Layer);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FrmLayers";
			this.Text = "도면관리";
			this.ResumeLayout(false);
		}
		#endregion

		public FrmLayers(MapControl map, LayerController sc, int fieldindex)
		{
			InitializeComponent();
			_map = map;
			_sc = sc;
			// 취소해도 호출한 쪽이 읽는 값은 열 때의 값 그대로입니다.
			field = fieldindex.ToString();
			// These are the defaults the caller sees until OK: font size 15, label scale 300 and
			// an empty caption.
			fons = new Font(FontFamily.GenericSansSerif, 15, FontStyle.Regular);
			txtn = "";
			scale = 300;
			CB_FontSize.SelectedItem = "15";
			CB_Scale.SelectedItem = "300";

			// With no map, or with no feature layers, CB_Layer stays empty and lyr stays null. OK
			// then only asks for a layer.
			if (_map.Map == null)
				return;
			for (int i = 0; i < _map.Map.LayerCount; i++)
			{
				ILayer layer = _map.Map.GetLayer(i);
				if (layer.Type == LayerType.FeatureLayer)
					CB_Layer.Items.Add(new LayerItem((IFeatureLayer)layer));
			}
			if (CB_Layer.Items.Count > 0)
			{
				// Setting the index raises SelectedIndexChanged, so Select_Layer fills CB_Field
				// and replaces the default selections before the form is shown.
				CB_Layer.SelectedIndex = 0;
				lyr = ((LayerItem)CB_Layer.SelectedItem).Layer;
			}
		}

		/// <summary>
		/// 레이어를 바꾸면 그 레이어의 필드와 .set 파일에 저장된 라벨 필드, 표시 축척을 보여줍니다.
		/// </summary>
		private void Select_Layer(object sender, EventArgs e)
		{
			IFeatureLayer layer = ((LayerItem)CB_Layer.SelectedItem).Layer;
			IFeatureClass fc = (IFeatureClass)layer.Class;
			CB_Field.Items.Clear();
			CB_Field.Items.Add("Nothing");
			for (int i = 0; i < fc.Fields.FieldCount; i++)
				CB_Field.Items.Add(fc.Fields.GetField(i).Name);
			LayerController saved = new LayerController();
			saved.LoadLayerSettings(layer.Name);
			// 필드 목록의 0번은 "Nothing"(라벨 없음) 입니다.
			CB_Field.SelectedIndex = Math.Max(CB_Field.Items.IndexOf(saved.LabelViewField), 0);
			CB_Scale.SelectedItem = saved.LabelScale;
			// A size outside the listed 9 to 21 leaves the current font size selected.
			if (CB_FontSize.Items.Contains(layer.LabelFontSize.ToString()))
				CB_FontSize.SelectedItem = layer.LabelFontSize.ToString();
			TB_Caption.Text = layer.Caption;
		}

		private void OK_Click(object sender, EventArgs e)
		{
			if (CB_Layer.SelectedItem == null)
			{
				MessageBox.Show("레이어를 선택해 주세요");
				return;
			}
			lyr = ((LayerItem)CB_Layer.SelectedItem).Layer;
			// This undoes the Nothing entry: Nothing gives -1 and the first real field gives 0.
			int fieldindex = CB_Field.SelectedIndex - 1;
			int fontsize = Convert.ToInt32(CB_FontSize.SelectedItem);
			field = fieldindex.ToString();
			fons = new Font(FontFamily.GenericSansSerif, fontsize, FontStyle.Regular);
			txtn = TB_Caption.Text;
			scale = Convert.ToDouble(CB_Scale.SelectedItem);

			lyr.LableFieldIndex = fieldindex;
			lyr.LabelFontSize = fontsize;
			lyr.Caption = txtn;
			// Form1.view_value 와 같은 값: 300m 는 0.625, 600m 는 1.25, 900m 는 1.875 (m / 480).
			lyr.MaxLabelVisibleScale = scale / 480;

			// 레이어 옆의 .set 파일에 라벨 설정을 저장합니다. 먼저 이 레이어의 파일을 읽어서
			// 다른 레이어의 색이나 굵기가 들어가지 않게 합니다.
			_sc = new LayerController();
			_sc.LoadLayerSettings(lyr.Name);
			// The name is stored rather than the index, because Select_Layer matches on the name
			// when the layer is chosen again.
			_sc.LabelViewField = fieldindex < 0 ? "Nothing" : CB_Field.SelectedItem.ToString();
			_sc.LabelSize = fontsize;
			// The scale is kept as the item text, such as "600", so Select_Layer can select it
			// again.
			_sc.LabelScale = CB_Scale.SelectedItem.ToString();
			_sc.UpdateLayerSettings(lyr.Name);

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CANCEL_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// 콤보박스에 레이어 캡션을 보여주기 위한 항목
		/// </summary>
		private class LayerItem
		{
			public IFeatureLayer Layer;
			public LayerItem(IFeatureLayer layer) { Layer = layer; }
			/// <summary>
			/// The combo shows whatever ToString returns, so each entry appears under its layer's
			/// caption.
			/// </summary>
			public override string ToString() { return Layer.Caption; }
		}
	}
}
