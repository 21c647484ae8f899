/*
 * Edits an existing waypoint, using the same name, X/Y and degree/minute/second fields as the add
 * form. The caller fills the text properties and sets WAYSELECTED, whose setter stores the mode
 * and checks the matching radio button; the user then edits the fields. The confirm item runs the
 * same validation as the add form, checking only the fields of the selected mode, and on success
 * sets CHECKSTATE and closes. Cancel leaves CHECKSTATE false and closes. After the form closes,
 * the caller reads the edited text and the mode back through the properties.
 */
namespace NaviControl
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for Coordinate_Modify.
	/// </summary>
	public class Coordinate_Modify : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox TB_X;
		private System.Windows.Forms.TextBox TB_Y;
		private System.Windows.Forms.TextBox LA_angle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton RD_XYSearch;
		private System.Windows.Forms.RadioButton RD_LATLON;
		private System.Windows.Forms.MenuItem Search_Start;
		private System.Windows.Forms.MenuItem cancel;
		private System.Windows.Forms.TextBox LA_min;
		private System.Windows.Forms.TextBox LA_sec;
		private System.Windows.Forms.TextBox LO_sec;
		private System.Windows.Forms.TextBox LO_min;
		private System.Windows.Forms.TextBox LO_angle;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox WayPoint_Name;
		private System.Windows.Forms.Label label11;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;//프로그램 컨포넌트
		/// <summary>
		/// Holds the entry mode, true for X/Y and false for latitude/longitude; with no initializer
		/// it starts false until WAYSELECTED is set or a radio button handler runs.
		/// </summary>
		private bool PutDataMethod;

		public Coordinate_Modify()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.Search_Start = new System.Windows.Forms.MenuItem();
			this.cancel = new System.Windows.Forms.MenuItem();
			this.TB_X = new System.Windows.Forms.TextBox();
			this.TB_Y = new System.Windows.Forms.TextBox();
			this.LA_angle = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.RD_XYSearch = new System.Windows.Forms.RadioButton();
			this.RD_LATLON = new System.Windows.Forms.RadioButton();
			this.LA_min = new System.Windows.Forms.TextBox();
			this.LA_sec = new System.Windows.Forms.TextBox();
			this.LO_sec = new System.Windows.Forms.TextBox();
			this.LO_min = new System.Windows.Forms.TextBox();
			this.LO_angle = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.WayPoint_Name = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Search_Start);
			this.mainMenu1.MenuItems.Add(this.cancel);
			// 
			// Search_Start
			// 
			this.Search_Start.Text = "수정";
			this.Search_Start.Click += new System.EventHandler(this.Search_Start_Click);
			// 
			// cancel
			// 
			this.cancel.Text = "취소";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// TB_X
			// 
			this.TB_X.Location = new System.Drawing.Point(104, 95);
			this.TB_X.Name = "TB_X";
			this.TB_X.Size = new System.Drawing.Size(115, 21);
			this.TB_X.TabIndex = 1;
			// 
			// TB_Y
			// 
			this.TB_Y.Location = new System.Drawing.Point(104, 122);
			this.TB_Y.Name = "TB_Y";
			this.TB_Y.Size = new System.Drawing.Size(115, 21);
			this.TB_Y.TabIndex = 2;
			// 
			// LA_angle
			// 
			this.LA_angle.Location = new System.Drawing.Point(68, 206);
			this.LA_angle.Name = "LA_angle";
			this.LA_angle.Size = new System.Drawing.Size(36, 21);
			this.LA_angle.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(27, 97);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 18);
			this.label1.Text = "X(NORTH)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(27, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 18);
			this.label2.Text = "Y(EAST)";
			// 
			// RD_XYSearch
			// 
			this.RD_XYSearch.Checked = true;
			this.RD_XYSearch.Location = new System.Drawing.Point(10, 62);
			this.RD_XYSearch.Name = "RD_XYSearch";
			this.RD_XYSearch.Size = new System.Drawing.Size(103, 22);
			this.RD_XYSearch.TabIndex = 7;
			this.RD_XYSearch.Text = "X/Y 로 찾기";
			this.RD_XYSearch.CheckedChanged += new System.EventHandler(this.State_XY);
			// 
			// RD_LATLON
			// 
			this.RD_LATLON.Location = new System.Drawing.Point(10, 171);
			this.RD_LATLON.Name = "RD_LATLON";
			this.RD_LATLON.Size = new System.Drawing.Size(137, 22);
			this.RD_LATLON.TabIndex = 8;
			this.RD_LATLON.TabStop = false;
			this.RD_LATLON.Text = "위도/경도로 찾기";
			this.RD_LATLON.CheckedChanged += new System.EventHandler(this.State_AttLatt);
			// 
			// LA_min
			// 
			this.LA_min.Location = new System.Drawing.Point(120, 206);
			this.LA_min.Name = "LA_min";
			this.LA_min.Size = new System.Drawing.Size(36, 21);
			this.LA_min.TabIndex = 4;
			// 
			// LA_sec
			// 
			this.LA_sec.Location = new System.Drawing.Point(172, 206);
			this.LA_sec.Name = "LA_sec";
			this.LA_sec.Size = new System.Drawing.Size(47, 21);
			this.LA_sec.TabIndex = 5;
			// 
			// LO_sec
			// 
			this.LO_sec.Location = new System.Drawing.Point(172, 233);
			this.LO_sec.Name = "LO_sec";
			this.LO_sec.Size = new System.Drawing.Size(47, 21);
			this.LO_sec.TabIndex = 8;
			// 
			// LO_min
			// 
			this.LO_min.Location = new System.Drawing.Point(120, 233);
			this.LO_min.Name = "LO_min";
			this.LO_min.Size = new System.Drawing.Size(36, 21);
			this.LO_min.TabIndex = 7;
			// 
			// LO_angle
			// 
			this.LO_angle.Location = new System.Drawing.Point(68, 233);
			this.LO_angle.Name = "LO_angle";
			this.LO_angle.Size = new System.Drawing.Size(36, 21);
			this.LO_angle.TabIndex = 6;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(28, 209);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 17);
			this.label3.Text = "위도";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(28, 237);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 17);
			this.label4.Text = "경도";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(106, 208);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(11, 16);
			this.label5.Text = "º";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(159, 208);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(11, 16);
			this.label6.Text = "'";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(223, 209);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(11, 16);
			this.label7.Text = "''";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(223, 237);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(11, 16);
			this.label8.Text = "''";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(159, 236);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(11, 16);
			this.label9.Text = "'";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(106, 236);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(11, 16);
			this.label10.Text = "º";
			// 
			// WayPoint_Name
			// 
			this.WayPoint_Name.Location = new System.Drawing.Point(82, 22);
			this.WayPoint_Name.Name = "WayPoint_Name";
			this.WayPoint_Name.Size = new System.Drawing.Size(136, 21);
			this.WayPoint_Name.TabIndex = 0;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(13, 25);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 20);
			this.label11.Text = "목적지 명";
			// 
			// Coordinate_Modify
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label11);
			this.Controls.Add(this.WayPoint_Name);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.LO_sec);
			this.Controls.Add(this.LO_min);
			this.Controls.Add(this.LO_angle);
			this.Controls.Add(this.LA_sec);
			this.Controls.Add(this.LA_min);
			this.Controls.Add(this.RD_LATLON);
			this.Controls.Add(this.RD_XYSearch);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LA_angle);
			this.Controls.Add(this.TB_Y);
			this.Controls.Add(this.TB_X);
			this.Menu = this.mainMenu1;
			this.Name = "Coordinate_Modify";
			this.Text = "좌표 검색";
			this.ResumeLayout(false);
		}
		#endregion

		#region 속성
		public string WAYPOINTNAME
		{
			get { return WayPoint_Name.Text; }
			set { WayPoint_Name.Text =value;}
		
		}


		public string WAYSELECT
		{
			// Returns "True" or "False" from bool.ToString.
			get  {return PutDataMethod.ToString(); }

		}
		public bool WAYSELECTED
		{
			get{return PutDataMethod;}
			// The value is stored first, and then the radio buttons' Checked is set; setting
			// Checked raises their CheckedChanged handlers, which also write PutDataMethod.
			set
			{
				PutDataMethod=value;
				if(PutDataMethod==true)
				{
					this.RD_XYSearch.Checked=true;
					this.RD_LATLON.Checked=false;
				}
				else
				{				
					// Any false value checks the latitude/longitude button and clears the X/Y one.
					if(PutDataMethod==false)
					{
						this.RD_LATLON.Checked=true;
						this.RD_XYSearch.Checked=false;
					}
				}
			}
		}
		public string COORX
		{
			get{return TB_X.Text;}
			set{TB_X.Text = value;}

		}

		public string COORY
		{
			get{return TB_Y.Text;}
			set{TB_Y.Text = value;}

		}

		public string LATDO
		{
			get{return LA_angle.Text;}
			set{LA_angle.Text = value;}

		}
		public string LATBUN
		{
			get{return LA_min.Text;}
			set{LA_min.Text = value;}

		}
		public string LATCHO
		{
			get{return LA_sec.Text;}
			set{LA_sec.Text = value;}

		}
		public string LONDO
		{
			get{return LO_angle.Text;}
			set{LO_angle.Text = value;}

		}
		public string LONBUN
		{
			get{return LO_min.Text;}
			set{LO_min.Text = value;}

		}
		public string LONCHO
		{
			get{return LO_sec.Text;}
			set{LO_sec.Text = value;}

		}
		#endregion

		/// <summary>
		/// False until a confirm passes validation; the caller reads it through CHECKSTATE after
		/// the form closes.
		/// </summary>
		private bool OkOrNot=false;
		public bool CHECKSTATE
		{
			get {return OkOrNot;}
		}

		private void Search_Start_Click(object sender, System.EventArgs e)
		{
			double temp;
			// Rejects only an empty name; spaces count as a name.
			if(WayPoint_Name.Text=="")//목적지 명이 없다면
			{
				MessageBox.Show("목적지 명이 없습니다. 목적지명이 필요합니다. ");
				WayPoint_Name.Focus();
				return;
			}
			if(RD_LATLON.Checked==true)//라디오 버튼이 선택되어 있다면
			{
				// Empty text or a single space counts as missing; any other text goes on to the
				// number check.
				if(this.LA_angle.Text==""||this.LA_angle.Text==" ")//위도를 입력하지 않았다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				if(this.LA_min.Text==""||this.LA_min.Text==" ")//위도를 입력하지 않았다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				if(this.LA_sec.Text==""||this.LA_sec.Text==" ")//위도를 입력하지 않았다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				
				if(this.LO_angle.Text==""||this.LO_angle.Text==" ")//경도가 입력되어 있지 않다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				if(this.LO_min.Text==""||this.LO_min.Text==" ")//경도가 입력되어 있지 않다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				if(this.LO_sec.Text==""||this.LO_sec.Text==" ")//경도가 입력되어 있지 않다면
				{
					MessageBox.Show("위도/ 경도를 입력해 주세요");
					return;
				}
				////////////절대로 ERROR 발생하지 말아라.!!////// 
				try
				{
					temp = Convert.ToDouble(LA_angle.Text);
					temp = Convert.ToDouble(LA_min.Text);
					temp = Convert.ToDouble(LA_sec.Text);
					temp = Convert.ToDouble(LO_angle.Text);
					temp = Convert.ToDouble(LO_min.Text);
					temp = Convert.ToDouble(LO_sec.Text);
				}
				catch
				{
					MessageBox.Show("문자는 입력 하실 수 없습니다");
					return ;
				}
				
				
			}
			else//라디오버튼이 선택되어 있다면
			{
				// Only the chosen mode's fields are validated; the other mode's text is returned
				// unchanged through its properties.
				if(this.TB_X.Text==""||this.TB_X.Text==" ")//X / Y좌표가 입력되어 있지 않다면
				{
					MessageBox.Show("X/ Y를 입력해 주세요");
					return;
				}
				if(this.TB_Y.Text==""||this.TB_Y.Text==" ")//X / Y좌표가 입력되어 있지 않다면
				{
					MessageBox.Show("X/ Y를 입력해 주세요");
					return;
				}
				////////////절대로 ERROR 발생하지 말아라.!!////// 
				try
				{
					temp = Convert.ToDouble(TB_X.Text);
					temp = Convert.ToDouble(TB_Y.Text);
				}
				catch
				{
					MessageBox.Show("문자는 입력 하실 수 없습니다");
					return ;
				}
			}
			// Every failing check above returns before this line, so the flag is true only for
			// validated input.
			OkOrNot=true;//지도 검색을 실행합니다.
			Close();
			
		}

		private void State_XY(object sender, System.EventArgs e)
		{
			// Runs on every CheckedChanged of RD_XYSearch, whether the button became checked or
			// was cleared, and sets the flag without reading Checked.
			PutDataMethod=true;
		}

		private void State_AttLatt(object sender, System.EventArgs e)
		{
			 // Likewise runs on each CheckedChanged of RD_LATLON and always sets the flag to
			 // false.
			 PutDataMethod=false;
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			// Clears the flag so a cancelled edit reads as not confirmed.
			OkOrNot=false;
			Close();
		}
	}
}
