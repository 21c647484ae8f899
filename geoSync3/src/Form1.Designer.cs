using System;
using System.Windows.Forms;

using NorteZa.MapControls;


namespace geoSync3
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.Create_Project = new System.Windows.Forms.MenuItem();
			this.Project_Load = new System.Windows.Forms.MenuItem();
			this.ProjectRemove = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.BackMapOpen = new System.Windows.Forms.MenuItem();
			this.Layer_Remove = new System.Windows.Forms.MenuItem();
			this.Layer_Setting = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.Program_Quit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.continue_feature = new System.Windows.Forms.MenuItem();
			this.Survey_Start = new System.Windows.Forms.MenuItem();
			this.Survey_Pause = new System.Windows.Forms.MenuItem();
			this.Offset_Set = new System.Windows.Forms.MenuItem();
			this.Survey_Stop = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.Shape_Select = new System.Windows.Forms.MenuItem();
			this.select_cancel = new System.Windows.Forms.MenuItem();
			this.Shape_Edit = new System.Windows.Forms.MenuItem();
			this.Shape_Del = new System.Windows.Forms.MenuItem();
			this.Draw_Object = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.VIEW_CENTER_GPS = new System.Windows.Forms.MenuItem();
			this.VIEW_CENTER_USER = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.View_ZoomIn = new System.Windows.Forms.MenuItem();
			this.View_ZoomOut = new System.Windows.Forms.MenuItem();
			this.Full_ZoomIn = new System.Windows.Forms.MenuItem();
			this.Full_ZoomOut = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.Distance = new System.Windows.Forms.MenuItem();
			this.Area_Calculator = new System.Windows.Forms.MenuItem();
			this.Select_Feature_Information_M = new System.Windows.Forms.MenuItem();
			this.Navigation = new System.Windows.Forms.MenuItem();
			this.Map_Search = new System.Windows.Forms.MenuItem();
			this.Attribute_Search = new System.Windows.Forms.MenuItem();
			this.Coordinate_Search = new System.Windows.Forms.MenuItem();
			this.SearchPoint_Manger = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem33 = new System.Windows.Forms.MenuItem();
			this.Information_WGS84 = new System.Windows.Forms.MenuItem();
			this.Information_TM = new System.Windows.Forms.MenuItem();
			this.Information_GPS = new System.Windows.Forms.MenuItem();
			this.Information_Feature = new System.Windows.Forms.MenuItem();
			this.Information_OffSet = new System.Windows.Forms.MenuItem();
			this.Information_Navigation = new System.Windows.Forms.MenuItem();
			this.Information_Machine = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.Information_ViewSW = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.Sky_Plot = new System.Windows.Forms.MenuItem();
			this.Setting = new System.Windows.Forms.MenuItem();
			this.GPSSET = new System.Windows.Forms.MenuItem();
			this.coordinate = new System.Windows.Forms.MenuItem();
			this.Antenna_Hight = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.Gps_Connect = new System.Windows.Forms.MenuItem();
			this.GPS_DisConnect = new System.Windows.Forms.MenuItem();
			this.Take_Picture = new System.Windows.Forms.MenuItem();
			this.GridView = new System.Windows.Forms.MenuItem();
			this.MapRotation = new System.Windows.Forms.MenuItem();
			this.MapClear = new System.Windows.Forms.MenuItem();
			this.mainMenu2 = new System.Windows.Forms.MainMenu();
			this.mainMenu3 = new System.Windows.Forms.MainMenu();
			this.DatWnd_Next1 = new System.Windows.Forms.PictureBox();
			this.DatWnd_PreView = new System.Windows.Forms.PictureBox();
			this.Sattellite = new System.Windows.Forms.PictureBox();
			this.Quick_Start_Survey = new System.Windows.Forms.PictureBox();
			this.Quick_Pause_Survey = new System.Windows.Forms.PictureBox();
			this.Quick_Stop_Survey = new System.Windows.Forms.PictureBox();
			this.Quick_Continue_Start = new System.Windows.Forms.PictureBox();
			this.Quick_quick_mark = new System.Windows.Forms.PictureBox();
			this.Quick_Memo = new System.Windows.Forms.PictureBox();
			this.Zoom_In_Quick = new System.Windows.Forms.PictureBox();
			this.Zoom_Out_Quick = new System.Windows.Forms.PictureBox();
			this.View_Move = new System.Windows.Forms.PictureBox();
			this.Normal_Pointer = new System.Windows.Forms.PictureBox();
			this.Quick_Cam = new System.Windows.Forms.PictureBox();
			this.Main_Line = new System.Windows.Forms.PictureBox();
			this.Main_Line1 = new System.Windows.Forms.PictureBox();
			this.Quick_Line_Top = new System.Windows.Forms.PictureBox();
			this.Quick_Line_bottom = new System.Windows.Forms.PictureBox();
			this.scale = new System.Windows.Forms.Label();
			this.Sattellite_Num = new System.Windows.Forms.Label();
			this.Sattllite_DatWnd = new System.Windows.Forms.PictureBox();
			this.DatWnd_Pic = new System.Windows.Forms.PictureBox();
			this.Battery_Rev = new System.Windows.Forms.PictureBox();
			this.Battery_PDA = new System.Windows.Forms.PictureBox();
			this.Offset = new System.Windows.Forms.PictureBox();
			this.Survey_State = new System.Windows.Forms.PictureBox();
			this.mouse_state = new System.Windows.Forms.PictureBox();
			this.P_Show_Hide = new System.Windows.Forms.PictureBox();
			this.Right_Line_Show_Hide = new System.Windows.Forms.PictureBox();
			this.Left_Line_Show_Hide = new System.Windows.Forms.PictureBox();
			this.Area = new System.Windows.Forms.Label();
			this.navigation1 = new NaviControl.Navigation();
			this.naviCompass1 = new NaviControl.NaviCompass();
			this.mapControl1 = new NorteZa.MapControls.MapControl();
			this.layerControlForCombox1 = new NorteZa.MapControls.LayerControlForCombox();

			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.menuItem3);
			this.mainMenu1.MenuItems.Add(this.menuItem4);
			this.mainMenu1.MenuItems.Add(this.menuItem5);
			this.mainMenu1.MenuItems.Add(this.menuItem6);
			this.mainMenu1.MenuItems.Add(this.menuItem7);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.Create_Project);
			this.menuItem1.MenuItems.Add(this.Project_Load);
			this.menuItem1.MenuItems.Add(this.ProjectRemove);
			this.menuItem1.MenuItems.Add(this.menuItem14);
			this.menuItem1.MenuItems.Add(this.BackMapOpen);
			this.menuItem1.MenuItems.Add(this.Layer_Remove);
			this.menuItem1.MenuItems.Add(this.Layer_Setting);
			this.menuItem1.MenuItems.Add(this.menuItem15);
			this.menuItem1.MenuItems.Add(this.Program_Quit);
			this.menuItem1.Text = "파일";
			// 
			// Create_Project
			// 
			this.Create_Project.Text = "새프로젝트";
			this.Create_Project.Click += new System.EventHandler(this.Create_Project_Click);
			// 
			// Project_Load
			// 
			this.Project_Load.Text = "프로젝트열기";
			this.Project_Load.Click += new System.EventHandler(this.Project_Load_Click);
			// 
			// ProjectRemove
			// 
			this.ProjectRemove.Text = "프로젝트삭제";
			this.ProjectRemove.Click += new System.EventHandler(this.ProjectRemove_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Text = "-";
			// 
			// BackMapOpen
			// 
			this.BackMapOpen.Enabled = false;
			this.BackMapOpen.Text = "도면추가";
			this.BackMapOpen.Click += new System.EventHandler(this.BackMapOpen_Click);
			// 
			// Layer_Remove
			// 
			this.Layer_Remove.Enabled = false;
			this.Layer_Remove.Text = "도면제거";
			this.Layer_Remove.Click += new System.EventHandler(this.Layer_Remove_Click);
			// 
			// Layer_Setting
			// 
			this.Layer_Setting.Enabled = false;
			this.Layer_Setting.Text = "도면관리";
			this.Layer_Setting.Click += new System.EventHandler(this.Layer_Setting_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Text = "-";
			// 
			// Program_Quit
			// 
			this.Program_Quit.Text = "종료";
			this.Program_Quit.Click += new System.EventHandler(this.Program_Quit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.continue_feature);
			this.menuItem2.MenuItems.Add(this.Survey_Start);
			this.menuItem2.MenuItems.Add(this.Survey_Pause);
			this.menuItem2.MenuItems.Add(this.Offset_Set);
			this.menuItem2.MenuItems.Add(this.Survey_Stop);
			this.menuItem2.Text = "측량";
			// 
			// continue_feature
			// 
			this.continue_feature.Checked = true;
			this.continue_feature.Text = "기존 피쳐에 추가";
			this.continue_feature.Click += new System.EventHandler(this.continue_feature_Click);
			// 
			// Survey_Start
			// 
			this.Survey_Start.Enabled = false;
			this.Survey_Start.Text = "시작";
			this.Survey_Start.Click += new System.EventHandler(this.Survey_Start_Click);
			// 
			// Survey_Pause
			// 
			this.Survey_Pause.Enabled = false;
			this.Survey_Pause.Text = "일시정지";
			this.Survey_Pause.Click += new System.EventHandler(this.Survey_Pause_Click);
			// 
			// Offset_Set
			// 
			this.Offset_Set.Enabled = false;
			this.Offset_Set.Text = "Offset 설정";
			this.Offset_Set.Click += new System.EventHandler(this.Offset_Set_Click);
			// 
			// Survey_Stop
			// 
			this.Survey_Stop.Enabled = false;
			this.Survey_Stop.Text = "저장";
			this.Survey_Stop.Click += new System.EventHandler(this.Survey_Stop_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.MenuItems.Add(this.Shape_Select);
			this.menuItem3.MenuItems.Add(this.select_cancel);
			this.menuItem3.MenuItems.Add(this.Shape_Edit);
			this.menuItem3.MenuItems.Add(this.Shape_Del);
			this.menuItem3.MenuItems.Add(this.Draw_Object);
			this.menuItem3.Text = "편집";
			// 
			// Shape_Select
			// 
			this.Shape_Select.Text = "도형 편집모드/선택";
			this.Shape_Select.Click += new System.EventHandler(this.Shape_Select_Click);
			// 
			// select_cancel
			// 
			this.select_cancel.Enabled = false;
			this.select_cancel.Text = "도형 편집모드/취소";
			this.select_cancel.Click += new System.EventHandler(this.select_cancel_Click);
			// 
			// Shape_Edit
			// 
			this.Shape_Edit.Enabled = false;
			this.Shape_Edit.Text = "도형 편집";
			this.Shape_Edit.Click += new System.EventHandler(this.Shape_Edit_Click);
			// 
			// Shape_Del
			// 
			this.Shape_Del.Enabled = false;
			this.Shape_Del.Text = "도형 삭제";
			this.Shape_Del.Click += new System.EventHandler(this.Shape_Del_Click);
			// 
			// Draw_Object
			// 
			this.Draw_Object.Enabled = false;
			this.Draw_Object.Text = "도형 그리기";
			this.Draw_Object.Click += new System.EventHandler(this.Draw_Object_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.VIEW_CENTER_GPS);
			this.menuItem4.MenuItems.Add(this.VIEW_CENTER_USER);
			this.menuItem4.MenuItems.Add(this.menuItem8);
			this.menuItem4.MenuItems.Add(this.View_ZoomIn);
			this.menuItem4.MenuItems.Add(this.View_ZoomOut);
			this.menuItem4.MenuItems.Add(this.Full_ZoomIn);
			this.menuItem4.MenuItems.Add(this.Full_ZoomOut);
			this.menuItem4.Text = "화면";
			// 
			// VIEW_CENTER_GPS
			// 
			this.VIEW_CENTER_GPS.Enabled = false;
			this.VIEW_CENTER_GPS.Text = "GPS 위치로 이동";
			this.VIEW_CENTER_GPS.Click += new System.EventHandler(this.VIEW_CENTER_GPS_Click);
			// 
			// VIEW_CENTER_USER
			// 
			this.VIEW_CENTER_USER.Enabled = false;
			this.VIEW_CENTER_USER.Text = "선택지점으로 이동";
			this.VIEW_CENTER_USER.Click += new System.EventHandler(this.VIEW_CENTER_USER_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = false;
			this.menuItem8.Text = "-";
			// 
			// View_ZoomIn
			// 
			this.View_ZoomIn.Enabled = false;
			this.View_ZoomIn.Text = "선택 화면 확대";
			this.View_ZoomIn.Click += new System.EventHandler(this.View_ZoomIn_Click);
			// 
			// View_ZoomOut
			// 
			this.View_ZoomOut.Enabled = false;
			this.View_ZoomOut.Text = "선택 화면 축소";
			this.View_ZoomOut.Click += new System.EventHandler(this.View_ZoomOut_Click);
			// 
			// Full_ZoomIn
			// 
			this.Full_ZoomIn.Enabled = false;
			this.Full_ZoomIn.Text = "전체 화면 확대";
			this.Full_ZoomIn.Click += new System.EventHandler(this.Full_ZoomIn_Click);
			// 
			// Full_ZoomOut
			// 
			this.Full_ZoomOut.Enabled = false;
			this.Full_ZoomOut.Text = "전체 화면 축소";
			this.Full_ZoomOut.Click += new System.EventHandler(this.Full_ZoomOut_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.MenuItems.Add(this.Distance);
			this.menuItem5.MenuItems.Add(this.Area_Calculator);
			this.menuItem5.MenuItems.Add(this.Select_Feature_Information_M);
			this.menuItem5.MenuItems.Add(this.Navigation);
			this.menuItem5.Text = "도구";
			// 
			// Distance
			// 
			this.Distance.Enabled = false;
			this.Distance.Text = "거리 계산";
			this.Distance.Click += new System.EventHandler(this.Distance_Click);
			// 
			// Area_Calculator
			// 
			this.Area_Calculator.Enabled = false;
			this.Area_Calculator.Text = "면적 계산";
			this.Area_Calculator.Click += new System.EventHandler(this.Area_Calculator_Click);
			// 
			// Select_Feature_Information_M
			// 
			this.Select_Feature_Information_M.Enabled = false;
			this.Select_Feature_Information_M.Text = "속성 정보";
			this.Select_Feature_Information_M.Click += new System.EventHandler(this.Select_Feature_Information_M_Click);
			// 
			// Navigation
			// 
			this.Navigation.Enabled = false;
			this.Navigation.MenuItems.Add(this.Map_Search);
			this.Navigation.MenuItems.Add(this.Attribute_Search);
			this.Navigation.MenuItems.Add(this.Coordinate_Search);
			this.Navigation.MenuItems.Add(this.SearchPoint_Manger);
			this.Navigation.Text = "목적지 찾기";
			// 
			// Map_Search
			// 
			this.Map_Search.Text = "지도에서 검색/등록";
			this.Map_Search.Click += new System.EventHandler(this.Map_Search_Click);
			// 
			// Attribute_Search
			// 
			this.Attribute_Search.Text = "속성에서 검색/등록";
			this.Attribute_Search.Click += new System.EventHandler(this.Attribute_Search_Click);
			// 
			// Coordinate_Search
			// 
			this.Coordinate_Search.Text = "좌표 검색/등록";
			this.Coordinate_Search.Click += new System.EventHandler(this.Coordinate_Search_Click_1);
			// 
			// SearchPoint_Manger
			// 
			this.SearchPoint_Manger.Text = "목적지 관리";
			this.SearchPoint_Manger.Click+=new EventHandler(this.SearchPoint_Manger_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.MenuItems.Add(this.menuItem33);
			this.menuItem6.MenuItems.Add(this.Information_GPS);
			this.menuItem6.MenuItems.Add(this.Information_Feature);
			this.menuItem6.MenuItems.Add(this.Information_OffSet);
			this.menuItem6.MenuItems.Add(this.Information_Navigation);
			this.menuItem6.MenuItems.Add(this.Information_Machine);
			this.menuItem6.MenuItems.Add(this.menuItem9);
			this.menuItem6.MenuItems.Add(this.Information_ViewSW);
			this.menuItem6.MenuItems.Add(this.menuItem10);
			this.menuItem6.MenuItems.Add(this.menuItem11);
			this.menuItem6.Text = "정보";
			// 
			// menuItem33
			// 
			this.menuItem33.MenuItems.Add(this.Information_WGS84);
			this.menuItem33.MenuItems.Add(this.Information_TM);
			this.menuItem33.Text = "좌표정보";
			// 
			// Information_WGS84
			// 
			this.Information_WGS84.Text = "WGS84 좌표";
			this.Information_WGS84.Click += new System.EventHandler(this.Information_WGS84_Click);
			// 
			// Information_TM
			// 
			this.Information_TM.Text = "TM 좌표";
			this.Information_TM.Click += new System.EventHandler(this.Information_TM_Click);
			// 
			// Information_GPS
			// 
			this.Information_GPS.Text = "GPS 정보";
			this.Information_GPS.Click += new System.EventHandler(this.Information_GPS_Click);
			// 
			// Information_Feature
			// 
			this.Information_Feature.Text = "Feature 정보";
			this.Information_Feature.Click += new System.EventHandler(this.Attribute_Information_Click);
			// 
			// Information_OffSet
			// 
			this.Information_OffSet.Text = "Offset 정보";
			this.Information_OffSet.Click += new System.EventHandler(this.Information_OffSet_Click);
			// 
			// Information_Navigation
			// 
			this.Information_Navigation.Text = "목적지찾기 정보";
			this.Information_Navigation.Click += new System.EventHandler(this.Information_Navigation_Click);
			// 
			// Information_Machine
			// 
			this.Information_Machine.Text = "장비 구동 현황";
			this.Information_Machine.Click += new System.EventHandler(this.Information_Machine_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "-";
			// 
			// Information_ViewSW
			// 
			this.Information_ViewSW.Text = "정보창 열기/숨기기";
			this.Information_ViewSW.Click += new System.EventHandler(this.Information_ViewSW_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "-";
			// 
			// menuItem11
			// 
			this.menuItem11.Text = "프로그램 정보";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.MenuItems.Add(this.Sky_Plot);
			this.menuItem7.MenuItems.Add(this.Setting);
			this.menuItem7.MenuItems.Add(this.Gps_Connect);
			this.menuItem7.MenuItems.Add(this.GPS_DisConnect);
			this.menuItem7.Text = "GPS";
			// 
			// Sky_Plot
			// 
			this.Sky_Plot.Enabled = false;
			this.Sky_Plot.Text = "Sky Plot";
			this.Sky_Plot.Click += new System.EventHandler(this.Sky_Plot_Click);
			// 
			// Setting
			// 
			this.Setting.MenuItems.Add(this.GPSSET);
			this.Setting.MenuItems.Add(this.coordinate);
			this.Setting.MenuItems.Add(this.Antenna_Hight);
			this.Setting.MenuItems.Add(this.menuItem12);
			this.Setting.Text = "설정";
			// 
			// GPSSET
			// 
			this.GPSSET.Text = "GPS 설정";
			this.GPSSET.Click += new System.EventHandler(this.GPSSET_Click);
			// 
			// coordinate
			// 
			this.coordinate.Text = "좌표계";
			this.coordinate.Click += new System.EventHandler(this.coordinate_Click);
			// 
			// Antenna_Hight
			// 
			this.Antenna_Hight.Text = "안테나 설정";
			this.Antenna_Hight.Click += new System.EventHandler(this.Antenna_Hight_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Text = "VRS 설정";
			this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click_1);
			// 
			// Gps_Connect
			// 
			this.Gps_Connect.Text = "GPS 연결";
			this.Gps_Connect.Click += new System.EventHandler(this.Gps_Connect_Click);
			// 
			// GPS_DisConnect
			// 
			this.GPS_DisConnect.Enabled = false;
			this.GPS_DisConnect.Text = "GPS 연결 끊기";
			this.GPS_DisConnect.Click += new System.EventHandler(this.GPS_DisConnect_Click);
			// 
			// Take_Picture
			// 
			this.Take_Picture.Text = "";
			// 
			// GridView
			// 
			this.GridView.Text = "";
			// 
			// MapRotation
			// 
			this.MapRotation.Text = "";
			// 
			// MapClear
			// 
			this.MapClear.Text = "";
			// 
			// DatWnd_Next1
			// 
			this.DatWnd_Next1.Image = ((System.Drawing.Image)(resources.GetObject("DatWnd_Next1.Image")));
			this.DatWnd_Next1.Location = new System.Drawing.Point(222, 185);
			this.DatWnd_Next1.Name = "DatWnd_Next1";
			this.DatWnd_Next1.Size = new System.Drawing.Size(15, 15);
			this.DatWnd_Next1.Click += new System.EventHandler(this.DatWnd_Next1_Click);
			this.DatWnd_Next1.MouseDown += new MouseEventHandler(DatWnd_Nex_Down);
			this.DatWnd_Next1.MouseUp += new MouseEventHandler(DatWnd_Nex_Up);
			// 
			// DatWnd_PreView
			// 
			this.DatWnd_PreView.Image = ((System.Drawing.Image)(resources.GetObject("DatWnd_PreView.Image")));
			this.DatWnd_PreView.Location = new System.Drawing.Point(188, 185);
			this.DatWnd_PreView.Name = "DatWnd_PreView";
			this.DatWnd_PreView.Size = new System.Drawing.Size(15, 15);
			this.DatWnd_PreView.Click += new System.EventHandler(this.DatWnd_PreView_Click);
			this.DatWnd_PreView.MouseDown+=new MouseEventHandler(DatWnd_Pre_Down);
			this.DatWnd_PreView.MouseUp+=new MouseEventHandler(DatWnd_Pre_Up);
			// 
			// Sattellite
			// 
			this.Sattellite.Image = ((System.Drawing.Image)(resources.GetObject("Sattellite.Image")));
			this.Sattellite.Location = new System.Drawing.Point(0, 163);
			this.Sattellite.Name = "Sattellite";
			this.Sattellite.Size = new System.Drawing.Size(20, 20);
			this.Sattellite.Click += new System.EventHandler(this.Sattellite_Click);
			this.Sattellite.MouseDown += new MouseEventHandler(sattellite_down);
			// 
			// Quick_Start_Survey
			// 
			this.Quick_Start_Survey.Enabled = false;
			this.Quick_Start_Survey.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Start_Survey.Image")));
			this.Quick_Start_Survey.Location = new System.Drawing.Point(20, 163);
			this.Quick_Start_Survey.Name = "Quick_Start_Survey";
			this.Quick_Start_Survey.Size = new System.Drawing.Size(20, 20);
			this.Quick_Start_Survey.Click += new System.EventHandler(this.Quick_Start_Survey_Click);
			this.Quick_Start_Survey.MouseDown += new MouseEventHandler(Quick_Start_Survey_MouseDown);
			this.Quick_Start_Survey.MouseUp += new MouseEventHandler(Quick_Start_Survey_MouseUp);
			// 
			// Quick_Pause_Survey
			// 
			this.Quick_Pause_Survey.Enabled = false;
			this.Quick_Pause_Survey.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Pause_Survey.Image")));
			this.Quick_Pause_Survey.Location = new System.Drawing.Point(40, 163);
			this.Quick_Pause_Survey.Name = "Quick_Pause_Survey";
			this.Quick_Pause_Survey.Size = new System.Drawing.Size(20, 20);
			this.Quick_Pause_Survey.Click += new System.EventHandler(this.Quick_Pause_Survey_Click);
			// 
			// Quick_Stop_Survey
			// 
			this.Quick_Stop_Survey.Enabled = false;
			this.Quick_Stop_Survey.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Stop_Survey.Image")));
			this.Quick_Stop_Survey.Location = new System.Drawing.Point(60, 163);
			this.Quick_Stop_Survey.Name = "Quick_Stop_Survey";
			this.Quick_Stop_Survey.Size = new System.Drawing.Size(20, 20);
			this.Quick_Stop_Survey.Click += new System.EventHandler(this.Quick_Stop_Survey_Click);
			this.Quick_Stop_Survey.MouseDown += new MouseEventHandler(Stop_Down);
			// 
			// Quick_Continue_Start
			// 
			this.Quick_Continue_Start.Enabled = false;
			this.Quick_Continue_Start.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Continue_Start.Image")));
			this.Quick_Continue_Start.Location = new System.Drawing.Point(80, 163);
			this.Quick_Continue_Start.Name = "Quick_Continue_Start";
			this.Quick_Continue_Start.Size = new System.Drawing.Size(20, 20);
			this.Quick_Continue_Start.Click += new System.EventHandler(this.Quick_Continue_Start_Click);
			// 
			// Quick_quick_mark
			// 
			this.Quick_quick_mark.Enabled = false;
			this.Quick_quick_mark.Image = ((System.Drawing.Image)(resources.GetObject("Quick_quick_mark.Image")));
			this.Quick_quick_mark.Location = new System.Drawing.Point(100, 163);
			this.Quick_quick_mark.Name = "Quick_quick_mark";
			this.Quick_quick_mark.Size = new System.Drawing.Size(20, 20);
			this.Quick_quick_mark.Click += new System.EventHandler(this.Quick_quick_mark_Click);
			// 
			// Quick_Memo
			// 
			this.Quick_Memo.Enabled = false;
			this.Quick_Memo.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Memo.Image")));
			this.Quick_Memo.Location = new System.Drawing.Point(120, 163);
			this.Quick_Memo.Name = "Quick_Memo";
			this.Quick_Memo.Size = new System.Drawing.Size(20, 20);
			this.Quick_Memo.Click += new System.EventHandler(this.Quick_Memo_Click);
			this.Quick_Memo.MouseDown += new MouseEventHandler(Memo_Down);
			// 
			// Zoom_In_Quick
			// 
			this.Zoom_In_Quick.Enabled = false;
			this.Zoom_In_Quick.Image = ((System.Drawing.Image)(resources.GetObject("Zoom_In_Quick.Image")));
			this.Zoom_In_Quick.Location = new System.Drawing.Point(140, 163);
			this.Zoom_In_Quick.Name = "Zoom_In_Quick";
			this.Zoom_In_Quick.Size = new System.Drawing.Size(20, 20);
			this.Zoom_In_Quick.Click += new System.EventHandler(this.Zoom_In_Quick_Click);
			// 
			// Zoom_Out_Quick
			// 
			this.Zoom_Out_Quick.Enabled = false;
			this.Zoom_Out_Quick.Image = ((System.Drawing.Image)(resources.GetObject("Zoom_Out_Quick.Image")));
			this.Zoom_Out_Quick.Location = new System.Drawing.Point(160, 163);
			this.Zoom_Out_Quick.Name = "Zoom_Out_Quick";
			this.Zoom_Out_Quick.Size = new System.Drawing.Size(20, 20);
			this.Zoom_Out_Quick.Click += new System.EventHandler(this.Zoom_Out_Quick_Click);
			this.Zoom_Out_Quick.MouseDown += new MouseEventHandler(ZoomOut_Down);
			this.Zoom_Out_Quick.MouseUp += new MouseEventHandler(ZoomOut_Up);
			// 
			// View_Move
			// 
			this.View_Move.Enabled = false;
			this.View_Move.Image = ((System.Drawing.Image)(resources.GetObject("View_Move.Image")));
			this.View_Move.Location = new System.Drawing.Point(180, 163);
			this.View_Move.Name = "View_Move";
			this.View_Move.Size = new System.Drawing.Size(20, 20);
			this.View_Move.Click += new System.EventHandler(this.View_Move_Click);
			// 
			// Normal_Pointer
			// 
			this.Normal_Pointer.Enabled = false;
			this.Normal_Pointer.Image = ((System.Drawing.Image)(resources.GetObject("Normal_Pointer.Image")));
			this.Normal_Pointer.Location = new System.Drawing.Point(200, 163);
			this.Normal_Pointer.Name = "Normal_Pointer";
			this.Normal_Pointer.Size = new System.Drawing.Size(20, 20);
			this.Normal_Pointer.Click += new System.EventHandler(this.Normal_Pointer_Click);
			// 
			// Quick_Cam
			// 
			this.Quick_Cam.Enabled = false;
			this.Quick_Cam.Image = ((System.Drawing.Image)(resources.GetObject("Quick_Cam.Image")));
			this.Quick_Cam.Location = new System.Drawing.Point(220, 163);
			this.Quick_Cam.Name = "Quick_Cam";
			this.Quick_Cam.Size = new System.Drawing.Size(20, 20);
			this.Quick_Cam.Click += new System.EventHandler(this.Quick_Cam_Click);
			// 
			// Main_Line
			// 
			this.Main_Line.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Main_Line.Location = new System.Drawing.Point(0, 200);
			this.Main_Line.Name = "Main_Line";
			this.Main_Line.Size = new System.Drawing.Size(240, 1);
			// 
			// Main_Line1
			// 
			this.Main_Line1.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Main_Line1.Location = new System.Drawing.Point(120, 200);
			this.Main_Line1.Name = "Main_Line1";
			this.Main_Line1.Size = new System.Drawing.Size(1, 68);
			// 
			// Quick_Line_Top
			// 
			this.Quick_Line_Top.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Quick_Line_Top.Location = new System.Drawing.Point(0, 163);
			this.Quick_Line_Top.Name = "Quick_Line_Top";
			this.Quick_Line_Top.Size = new System.Drawing.Size(225, 1);
			// 
			// Quick_Line_bottom
			// 
			this.Quick_Line_bottom.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Quick_Line_bottom.Location = new System.Drawing.Point(0, 183);
			this.Quick_Line_bottom.Name = "Quick_Line_bottom";
			this.Quick_Line_bottom.Size = new System.Drawing.Size(240, 1);
			// 
			// scale
			// 
			this.scale.Location = new System.Drawing.Point(131, 185);
			this.scale.Name = "scale";
			this.scale.Size = new System.Drawing.Size(52, 15);
			this.scale.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Sattellite_Num
			// 
			this.Sattellite_Num.Location = new System.Drawing.Point(17, 185);
			this.Sattellite_Num.Name = "Sattellite_Num";
			this.Sattellite_Num.Size = new System.Drawing.Size(16, 13);
			// 
			// Sattllite_DatWnd
			// 
			this.Sattllite_DatWnd.Image = ((System.Drawing.Image)(resources.GetObject("Sattllite_DatWnd.Image")));
			this.Sattllite_DatWnd.Location = new System.Drawing.Point(0, 185);
			this.Sattllite_DatWnd.Name = "Sattllite_DatWnd";
			this.Sattllite_DatWnd.Size = new System.Drawing.Size(15, 15);
			// 
			// DatWnd_Pic
			// 
			this.DatWnd_Pic.Image = ((System.Drawing.Image)(resources.GetObject("DatWnd_Pic.Image")));
			this.DatWnd_Pic.Location = new System.Drawing.Point(205, 185);
			this.DatWnd_Pic.Name = "DatWnd_Pic";
			this.DatWnd_Pic.Size = new System.Drawing.Size(15, 15);
			// 
			// Battery_Rev
			// 
			this.Battery_Rev.Location = new System.Drawing.Point(66, 185);
			this.Battery_Rev.Name = "Battery_Rev";
			this.Battery_Rev.Size = new System.Drawing.Size(15, 15);
			// 
			// Battery_PDA
			// 
			this.Battery_PDA.Location = new System.Drawing.Point(82, 185);
			this.Battery_PDA.Name = "Battery_PDA";
			this.Battery_PDA.Size = new System.Drawing.Size(15, 15);
			// 
			// Offset
			// 
			this.Offset.Location = new System.Drawing.Point(98, 185);
			this.Offset.Name = "Offset";
			this.Offset.Size = new System.Drawing.Size(30, 15);
			// 
			// Survey_State
			// 
			this.Survey_State.Image = ((System.Drawing.Image)(resources.GetObject("Survey_State.Image")));
			this.Survey_State.Location = new System.Drawing.Point(34, 185);
			this.Survey_State.Name = "Survey_State";
			this.Survey_State.Size = new System.Drawing.Size(15, 15);
			// 
			// mouse_state
			// 
			this.mouse_state.Location = new System.Drawing.Point(50, 185);
			this.mouse_state.Name = "mouse_state";
			this.mouse_state.Size = new System.Drawing.Size(15, 15);
			// 
			// P_Show_Hide
			// 
			this.P_Show_Hide.Image = ((System.Drawing.Image)(resources.GetObject("P_Show_Hide.Image")));
			this.P_Show_Hide.Location = new System.Drawing.Point(225, 153);
			this.P_Show_Hide.Name = "P_Show_Hide";
			this.P_Show_Hide.Size = new System.Drawing.Size(15, 10);
			this.P_Show_Hide.Click += new System.EventHandler(this.P_Show_Hide_Click);
			this.P_Show_Hide.MouseDown += new MouseEventHandler(InformationWnd_Down);
			this.P_Show_Hide.MouseUp += new MouseEventHandler(InformationWnd_Up);
			// 
			// Right_Line_Show_Hide
			// 
			this.Right_Line_Show_Hide.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Right_Line_Show_Hide.Location = new System.Drawing.Point(225, 153);
			this.Right_Line_Show_Hide.Name = "Right_Line_Show_Hide";
			this.Right_Line_Show_Hide.Size = new System.Drawing.Size(15, 1);
			// 
			// Left_Line_Show_Hide
			// 
			this.Left_Line_Show_Hide.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Left_Line_Show_Hide.Location = new System.Drawing.Point(225, 153);
			this.Left_Line_Show_Hide.Name = "Left_Line_Show_Hide";
			this.Left_Line_Show_Hide.Size = new System.Drawing.Size(1, 10);
			// 
			// Area
			// 
			this.Area.Location = new System.Drawing.Point(0, 144);
			this.Area.Name = "Area";
			this.Area.Size = new System.Drawing.Size(222, 18);
			this.Area.Text = "label1";
			// 
			// navigation1
			// 
			this.navigation1.BackColor = System.Drawing.SystemColors.Window;
			this.navigation1.Location = new System.Drawing.Point(0, 0);
			this.navigation1.Name = "navigation1";
			this.navigation1.Size = new System.Drawing.Size(100, 100);
			this.navigation1.TabIndex = 0;
			// 
			// naviCompass1
			// 
			this.naviCompass1.BackColor = System.Drawing.SystemColors.Window;
			this.naviCompass1.Location = new System.Drawing.Point(0, 0);
			this.naviCompass1.Name = "naviCompass1";
			this.naviCompass1.Size = new System.Drawing.Size(100, 100);
			this.naviCompass1.TabIndex = 0;
			// 
			// mapControl1
			// 
			this.mapControl1.Location = new System.Drawing.Point(0, 16);
			this.mapControl1.Name = "mapControl1";
			this.mapControl1.Size = new System.Drawing.Size(240, 147);
			this.mapControl1.TabIndex = 262;
			this.mapControl1.AfterMapRefresh += new MapControl.AfterMapRefreshEvent(this.mapControl1_AfterMapRefresh_5);

			// 
			// layerControlForCombox1
			// 
			this.layerControlForCombox1.Location = new System.Drawing.Point(0, 0);
			this.layerControlForCombox1.Name = "layerControlForCombox1";
			this.layerControlForCombox1.Size = new System.Drawing.Size(240, 17);
			this.layerControlForCombox1.TabIndex = 263;
			this.layerControlForCombox1.LayerControlEvent += new NorteZa.MapControls.LayerControlEventHandler(this.layerControlForCombox1_LayerControlEvent_1);

			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.layerControlForCombox1);
			this.Controls.Add(this.mouse_state);
			this.Controls.Add(this.Left_Line_Show_Hide);
			this.Controls.Add(this.Right_Line_Show_Hide);
			this.Controls.Add(this.P_Show_Hide);
			this.Controls.Add(this.Survey_State);
			this.Controls.Add(this.Offset);
			this.Controls.Add(this.Battery_PDA);
			this.Controls.Add(this.Battery_Rev);
			this.Controls.Add(this.DatWnd_Pic);
			this.Controls.Add(this.Sattllite_DatWnd);
			this.Controls.Add(this.Sattellite_Num);
			this.Controls.Add(this.scale);
			this.Controls.Add(this.Quick_Line_bottom);
			this.Controls.Add(this.Quick_Line_Top);
			this.Controls.Add(this.Main_Line1);
			this.Controls.Add(this.Main_Line);
			this.Controls.Add(this.Quick_Cam);
			this.Controls.Add(this.Normal_Pointer);
			this.Controls.Add(this.View_Move);
			this.Controls.Add(this.Zoom_Out_Quick);
			this.Controls.Add(this.Zoom_In_Quick);
			this.Controls.Add(this.Quick_Memo);
			this.Controls.Add(this.Quick_quick_mark);
			this.Controls.Add(this.Quick_Continue_Start);
			this.Controls.Add(this.Quick_Stop_Survey);
			this.Controls.Add(this.Quick_Pause_Survey);
			this.Controls.Add(this.Quick_Start_Survey);
			this.Controls.Add(this.Sattellite);
			this.Controls.Add(this.DatWnd_PreView);
			this.Controls.Add(this.DatWnd_Next1);
			this.Controls.Add(this.mapControl1);
			this.Controls.Add(this.Area);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "geoSync3";
			this.Load += new System.EventHandler(this.Form_Load);
			this.KeyDown += new KeyEventHandler(Form1_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem Create_Project;
		private System.Windows.Forms.MenuItem Project_Load;
		private System.Windows.Forms.MenuItem ProjectRemove;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem BackMapOpen;
		private System.Windows.Forms.MenuItem Layer_Remove;
		private System.Windows.Forms.MenuItem Layer_Setting;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem Program_Quit;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem continue_feature;
		private System.Windows.Forms.MenuItem Survey_Start;
		private System.Windows.Forms.MenuItem Survey_Pause;
		private System.Windows.Forms.MenuItem Offset_Set;
		private System.Windows.Forms.MenuItem Survey_Stop;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem Shape_Select;
		private System.Windows.Forms.MenuItem select_cancel;
		private System.Windows.Forms.MenuItem Shape_Edit;
		private System.Windows.Forms.MenuItem Shape_Del;
		private System.Windows.Forms.MenuItem Draw_Object;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem VIEW_CENTER_GPS;
		private System.Windows.Forms.MenuItem VIEW_CENTER_USER;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem View_ZoomIn;
		private System.Windows.Forms.MenuItem View_ZoomOut;
		private System.Windows.Forms.MenuItem Full_ZoomIn;
		private System.Windows.Forms.MenuItem Full_ZoomOut;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem Distance;
		private System.Windows.Forms.MenuItem Area_Calculator;
		private System.Windows.Forms.MenuItem Select_Feature_Information_M;
		private System.Windows.Forms.MenuItem Navigation;
		private System.Windows.Forms.MenuItem Map_Search;
		private System.Windows.Forms.MenuItem Attribute_Search;
		private System.Windows.Forms.MenuItem Coordinate_Search;
		private System.Windows.Forms.MenuItem SearchPoint_Manger;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem33;
		private System.Windows.Forms.MenuItem Information_WGS84;
		private System.Windows.Forms.MenuItem Information_TM;
		private System.Windows.Forms.MenuItem Information_GPS;
		private System.Windows.Forms.MenuItem Information_Feature;
		private System.Windows.Forms.MenuItem Information_OffSet;
		private System.Windows.Forms.MenuItem Information_Navigation;
		private System.Windows.Forms.MenuItem Information_Machine;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem Information_ViewSW;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem Sky_Plot;
		private System.Windows.Forms.MenuItem Setting;
		private System.Windows.Forms.MenuItem GPSSET;
		private System.Windows.Forms.MenuItem coordinate;
		private System.Windows.Forms.MenuItem Antenna_Hight;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem Gps_Connect;
		private System.Windows.Forms.MenuItem GPS_DisConnect;
		private System.Windows.Forms.MenuItem Take_Picture;
		private System.Windows.Forms.MenuItem GridView;
		private System.Windows.Forms.MenuItem MapRotation;
		private System.Windows.Forms.MenuItem MapClear;
		private System.Windows.Forms.MainMenu mainMenu2;
		private System.Windows.Forms.MainMenu mainMenu3;
		private System.Windows.Forms.PictureBox DatWnd_Next1;
		private System.Windows.Forms.PictureBox DatWnd_PreView;
		private System.Windows.Forms.PictureBox Sattellite;
		private System.Windows.Forms.PictureBox Quick_Start_Survey;
		private System.Windows.Forms.PictureBox Quick_Pause_Survey;
		private System.Windows.Forms.PictureBox Quick_Stop_Survey;
		private System.Windows.Forms.PictureBox Quick_Continue_Start;
		private System.Windows.Forms.PictureBox Quick_quick_mark;
		private System.Windows.Forms.PictureBox Quick_Memo;
		private System.Windows.Forms.PictureBox Zoom_In_Quick;
		private System.Windows.Forms.PictureBox Zoom_Out_Quick;
		private System.Windows.Forms.PictureBox View_Move;
		private System.Windows.Forms.PictureBox Normal_Pointer;
		private System.Windows.Forms.PictureBox Quick_Cam;
		private System.Windows.Forms.PictureBox Main_Line;
		private System.Windows.Forms.PictureBox Main_Line1;
		private System.Windows.Forms.PictureBox Quick_Line_Top;
		private System.Windows.Forms.PictureBox Quick_Line_bottom;
		private System.Windows.Forms.Label scale;
		private System.Windows.Forms.Label Sattellite_Num;
		private System.Windows.Forms.PictureBox Sattllite_DatWnd;
		private System.Windows.Forms.PictureBox DatWnd_Pic;
		private System.Windows.Forms.PictureBox Battery_Rev;
		private System.Windows.Forms.PictureBox Battery_PDA;
		private System.Windows.Forms.PictureBox Offset;
		private System.Windows.Forms.PictureBox Survey_State;
		private System.Windows.Forms.PictureBox mouse_state;
		private System.Windows.Forms.PictureBox P_Show_Hide;
		private System.Windows.Forms.PictureBox Right_Line_Show_Hide;
		private System.Windows.Forms.PictureBox Left_Line_Show_Hide;
		private System.Windows.Forms.Label Area;
		private NaviControl.Navigation navigation1;
		private NaviControl.NaviCompass naviCompass1;
		private NorteZa.MapControls.MapControl mapControl1;
		private NorteZa.MapControls.LayerControlForCombox layerControlForCombox1;
	}
}
