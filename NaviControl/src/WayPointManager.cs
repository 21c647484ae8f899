/*
 * Lets a user keep a list of waypoints, each stored as one comma-separated string, and pick one
 * for navigation. The strings live in wayPoint, and the list box shows only their names, at the
 * same index. ExtractData splits a string and fills both WayPointName and the shared edit dialog.
 * The add, edit and delete handlers change wayPoint and the list box together. On OK or cancel,
 * the chosen string, the navigation checkbox and the display style are left in fields for the
 * caller to read through the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NaviControl
{
    public class WayPointManager : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        public bool CheckOK = false;
        private bool UseNavigation = false;
              
        /// <summary>
        /// The constructors replace this with the caller's list itself, so adds, edits and deletes
        /// change the caller's list directly.
        /// </summary>
        List<string> wayPoint = new List<string>();
        /// <summary>
        /// Both dialogs are created once per form and reused for every add or edit, so the handlers
        /// blank their fields before each ShowDialog.
        /// </summary>
        Coordinate_Modify modify = new Coordinate_Modify();
        Coordinate_Add CoorAdd = new Coordinate_Add();

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem IDOK;
        private System.Windows.Forms.MenuItem IDCANCEL;
        private System.Windows.Forms.ListBox listBoxWayPointManager;
        private System.Windows.Forms.CheckBox checkBoxNavi;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.RadioButton radioBtnAbsCoor;
        private System.Windows.Forms.RadioButton radioBtnHeadUp;

        int numberItemSelected;
        string data;
        string WayPointName;

        /// <summary>
        /// Holds the full waypoint string picked on OK while navigation is on. DATA returns it.
        /// </summary>
        string ReceivedData;
        bool naviState;
        public  bool CheckNavi = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.IDOK = new System.Windows.Forms.MenuItem();
            this.IDCANCEL = new System.Windows.Forms.MenuItem();
            this.listBoxWayPointManager = new System.Windows.Forms.ListBox();
            this.checkBoxNavi = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.radioBtnAbsCoor = new System.Windows.Forms.RadioButton();
            this.radioBtnHeadUp = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.IDOK);
            this.mainMenu1.MenuItems.Add(this.IDCANCEL);
            // 
            // IDOK
            // 
            this.IDOK.Text = "확인";
            this.IDOK.Click += new System.EventHandler(this.IDOK_Click);
            // 
            // IDCANCEL
            // 
            this.IDCANCEL.Text = "취소";
            this.IDCANCEL.Click += new System.EventHandler(this.IDCANCEL_Click_1);
            // 
            // listBoxWayPointManager
            // 
            this.listBoxWayPointManager.Location = new System.Drawing.Point(10, 10);
            this.listBoxWayPointManager.Name = "listBoxWayPointManager";
            this.listBoxWayPointManager.Size = new System.Drawing.Size(216, 184);
            this.listBoxWayPointManager.TabIndex = 0;
            // 
            // checkBoxNavi
            // 
            this.checkBoxNavi.Location = new System.Drawing.Point(9, 226);
            this.checkBoxNavi.Name = "checkBoxNavi";
            this.checkBoxNavi.Size = new System.Drawing.Size(127, 23);
            this.checkBoxNavi.TabIndex = 1;
            this.checkBoxNavi.Text = "네비게이션 사용";
            this.checkBoxNavi.CheckedChanged += new System.EventHandler(this.checkBoxNavi_CheckStateChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(12, 257);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(63, 22);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "추가";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(86, 257);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(63, 22);
            this.buttonEdit.TabIndex = 3;
            this.buttonEdit.Text = "수정";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(163, 257);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(63, 22);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "삭제";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // radioBtnAbsCoor
            // 
            this.radioBtnAbsCoor.Checked = true;
            this.radioBtnAbsCoor.Location = new System.Drawing.Point(10, 204);
            this.radioBtnAbsCoor.Name = "radioBtnAbsCoor";
            this.radioBtnAbsCoor.Size = new System.Drawing.Size(113, 20);
            this.radioBtnAbsCoor.TabIndex = 5;
            this.radioBtnAbsCoor.Text = "절대 좌표 사용";
            this.radioBtnAbsCoor.CheckedChanged += new System.EventHandler(this.radioBtnAbsCoor_CheckedChanged);
            // 
            // radioBtnHeadUp
            // 
            this.radioBtnHeadUp.Location = new System.Drawing.Point(131, 205);
            this.radioBtnHeadUp.Name = "radioBtnHeadUp";
            this.radioBtnHeadUp.Size = new System.Drawing.Size(100, 20);
            this.radioBtnHeadUp.TabIndex = 6;
            this.radioBtnHeadUp.TabStop = false;
            this.radioBtnHeadUp.Text = "헤드업 방식";
            this.radioBtnHeadUp.CheckedChanged += new System.EventHandler(this.radioBtnHeadUp_CheckedChanged);
            // 
            // WayPointManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.radioBtnHeadUp);
            this.Controls.Add(this.radioBtnAbsCoor);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.checkBoxNavi);
            this.Controls.Add(this.listBoxWayPointManager);
            this.Menu = this.mainMenu1;
            this.Name = "WayPointManager";
            this.Text = "목적지 관리";
            this.Load += new System.EventHandler(this.WayPointManager_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the list box by taking the name field of each stored string.
        /// </summary>
        public WayPointManager( List<string> listStr)
        {
            InitializeComponent();

            UseNavigation = false;

            radioBtnAbsCoor.Checked = true;

            wayPoint = listStr;
            foreach (string data in wayPoint)
            {
                ExtractData(data);
                listBoxWayPointManager.Items.Add(WayPointName);

            }
        }

        /// <summary>
        /// Appends str to the caller's list as well as to the list box, so the new waypoint appears
        /// last in both.
        /// </summary>
        public WayPointManager(List<string> listStr,string str)
        {

            InitializeComponent();

            wayPoint = listStr;
            foreach (string data in wayPoint)
            {
                ExtractData(data);
                listBoxWayPointManager.Items.Add(WayPointName);                
            }

            wayPoint.Add(str);
            ExtractData(str);
            listBoxWayPointManager.Items.Add(WayPointName);  
            
        }
        private void checkBoxNavi_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxNavi.Checked == true)
            {
                UseNavigation = true;
            }
            else
            {
                UseNavigation = false;
            }
        }

        /// <summary>
        /// A new entry is added only when the dialog reports CHECKSTATE true. The string gets four
        /// fields for x/y input or eight fields for latitude/longitude input.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            CoorAdd.WAYPOINTNAME = "";
            CoorAdd.COORX = "";
            CoorAdd.COORY = "";
            CoorAdd.LATDO = "";
            CoorAdd.LATBUN = "";
            CoorAdd.LATCHO = "";
            CoorAdd.LONDO = "";
            CoorAdd.LONBUN = "";
            CoorAdd.LONCHO = "";
            CoorAdd.ShowDialog();

            if (CoorAdd.CHECKSTATE == true)
            {
                if (CoorAdd.CHOOSE == true) //절대 좌표 값
                {
                    // For example, name Home, a second field of True, x 100 and y 200 become
                    // "Home,True,100,200". ExtractData later maps buffer[2] and buffer[3] back to
                    // COORX and COORY.
                    data = CoorAdd.WAYPOINTNAME +","+ CoorAdd.WAYSELECT +"," +      //웨이포인트 이름
                                             CoorAdd.COORX              +"," +      //x 좌표 
                                             CoorAdd.COORY;                         //y 좌표 
                }
                
                else if (CoorAdd.CHOOSE == false)
                {
                    // For example, "Port,False,35,10,20,129,5,30" holds degrees, minutes and
                    // seconds for latitude and then for longitude, which is fields 2 to 7 in
                    // ExtractData.
                    data = CoorAdd.WAYPOINTNAME +","+ CoorAdd.WAYSELECT +"," +      //웨이포인트 이름
                                             CoorAdd.LATDO              +"," +      //위도
                                             CoorAdd.LATBUN             +"," +      //위도
                                             CoorAdd.LATCHO             +"," +      //위도
                                             CoorAdd.LONDO              +"," +      //경도
                                             CoorAdd.LONBUN             +"," +      //경도
                                             CoorAdd.LONCHO;                        //경도
                    
                }
                // The string and its name are appended to the ends of wayPoint and the list box,
                // which keeps the two at matching indexes.
                wayPoint.Add(data);
                listBoxWayPointManager.Items.Add(CoorAdd.WAYPOINTNAME);
            }

        }

        /// <summary>
        /// Editing is blocked while the navigation checkbox is on. Otherwise the selected string is
        /// parsed into the modify dialog so that the dialog opens with its current values.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (UseNavigation == true)
            {
                MessageBox.Show("네비게이션 기능 사용 중에는 이 기능을 사용할 수 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                if (listBoxWayPointManager.SelectedIndex == -1)
                {
                    MessageBox.Show("수정할 웨이포인트를 선택해 주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    modify.WAYPOINTNAME = "";
                    modify.COORX = "";
                    modify.COORY = "";
                    modify.LATDO = "";
                    modify.LATBUN = "";
                    modify.LATCHO = "";
                    modify.LONDO = "";
                    modify.LONBUN = "";
                    modify.LONCHO = "";

                    numberItemSelected = listBoxWayPointManager.SelectedIndex;

                    // 선택한 Row를 읽어온다
                    string s = wayPoint[numberItemSelected];
                    // ExtractData writes straight into modify's properties, so it must run after
                    // the fields are blanked and before ShowDialog.
                    ExtractData(s);

                    modify.ShowDialog();

                    if (modify.CHECKSTATE == true)
                    {
                        if (modify.WAYSELECTED == true) //절대 좌표 값
                        {
                            data = modify.WAYPOINTNAME + "," + modify.WAYSELECT + ","      //웨이포인트 이름
                                                       + modify.COORX          + ","      //x 좌표 
                                                       + modify.COORY;                    //y 좌표 
                        }
                        else if (modify.WAYSELECTED == false)
                        {
                            data = modify.WAYPOINTNAME + "," + modify.WAYSELECT + ","      //웨이포인트 이름
                                                       + modify.LATDO          + ","      //위도
                                                       + modify.LATBUN         + ","      //위도
                                                       + modify.LATCHO         + ","      //위도
                                                       + modify.LONDO          + ","      //경도
                                                       + modify.LONBUN         + ","      //경도
                                                       + modify.LONCHO;                   //경도
                        }


                        // The entry is replaced at the same index in both the list box and
                        // wayPoint, so a later selection still maps to the right string.
                        listBoxWayPointManager.Items.RemoveAt(numberItemSelected);
                        listBoxWayPointManager.Items.Insert(numberItemSelected, modify.WAYPOINTNAME);

                        wayPoint.RemoveAt(numberItemSelected);
                        wayPoint.Insert(numberItemSelected, data);
                        
                    }
                }
            }
        }

        /// <summary>
        /// The name is field 0 and the text in field 1 picks the layout. "True" means x and y
        /// follow, and "False" means six latitude and longitude parts follow. A name that contains
        /// a comma would shift every later field.
        /// </summary>
        private void ExtractData(string data)
        {
            char[] splitter = {','};
            string[] buffer = data.Split(splitter);

            // When field 1 is neither "True" nor "False", nothing is assigned here.
            if (buffer[1] == "True")
            {
                modify.WAYPOINTNAME = buffer[0];
                WayPointName = buffer[0];
                modify.WAYSELECTED  = true;
                modify.COORX        = buffer[2];
                modify.COORY        = buffer[3];
            }
            else if (buffer[1] == "False")
            {
                modify.WAYPOINTNAME = buffer[0];
                WayPointName = buffer[0];
                modify.WAYSELECTED  = false;
                modify.LATDO        = buffer[2];
                modify.LATBUN       = buffer[3];
                modify.LATCHO       = buffer[4];
                modify.LONDO        = buffer[5];
                modify.LONBUN       = buffer[6];
                modify.LONCHO       = buffer[7];

            }
        }

        /// <summary>
        /// Like editing, deleting is refused while navigation is on or when nothing is selected.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (UseNavigation == true)
            {
                MessageBox.Show("네비게이션 기능 사용 중에는 이 기능을 사용할 수 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                if (listBoxWayPointManager.SelectedIndex == -1)
                {
                    MessageBox.Show("삭제할 웨이포인트를 선택해 주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // wayPoint is trimmed first, using SelectedIndex, because removing the list
                    // box item afterwards changes the selection.
                    wayPoint.RemoveAt(listBoxWayPointManager.SelectedIndex);
                    listBoxWayPointManager.Items.Remove(listBoxWayPointManager.SelectedItem);
                }
            }
        }

        /// <summary>
        /// The setter replaces the backing list but leaves the list box as it is.
        /// </summary>
        public List<string> LISTSAVE
        {
            get
            {
                return wayPoint;
            }
            set
            {
                wayPoint = value;
            }
        }

        public string DATA
        {
            get
            {
                return (ReceivedData);
            }
        }

        public bool USENAVI
        {
            get
            {
                return (UseNavigation);
            }
        }

        /// <summary>
        /// With navigation on, a selection is required before the form can close. The raw string at
        /// that index becomes DATA. The checkbox and radio states are then copied into CheckNavi
        /// and naviState, and CheckOK tells the caller that OK was pressed.
        /// </summary>
        private void IDOK_Click(object sender, EventArgs e)
        {
            if (UseNavigation == true)
            {
                if (listBoxWayPointManager.SelectedIndex == -1)
                {
                    MessageBox.Show("선택한 목적지가 없습니다. 목적지를 선택해 주십시요.");
                    return;
                }
                else
                {
                    ReceivedData = wayPoint[listBoxWayPointManager.SelectedIndex];
                }
            }
            if (checkBoxNavi.Checked == true)
            {
                CheckNavi = true;
            }
            else
            {
                CheckNavi = false;
            }

            // naviState is recomputed here from radioBtnAbsCoor, so CHECKNAVIGATION matches the
            // radio buttons after OK no matter which CheckedChanged handler ran last.
            if (radioBtnAbsCoor.Checked == true)
            {
                naviState = true;
            }
            else
            {
                naviState = false;
            }
            CheckOK = true;

            Close();
        }

        private void IDCANCEL_Click(object sender, EventArgs e)
        {
            Close();
        }

        public bool CHECKNAVIGATION
        {
            get
            {
                return (naviState);
            }
        }

        public bool CHECKNAVI
        {
            get
            {
                return (CheckNavi);
            }
            set
            {
                CheckNavi = value;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so each radio handler sets naviState
        /// whenever its button changes.
        /// </summary>
        private void radioBtnAbsCoor_CheckedChanged(object sender, EventArgs e)
        {
            naviState = true;
        }

        private void radioBtnHeadUp_CheckedChanged(object sender, EventArgs e)
        {
            naviState = false;
        }

        /// <summary>
        /// This is the handler wired to the cancel menu item. It still records the checkbox state
        /// in CheckNavi, but it sets CheckOK to false so the caller can tell a cancel from an OK.
        /// </summary>
        private void IDCANCEL_Click_1(object sender, EventArgs e)
        {
            if (checkBoxNavi.Checked == true)
            {
                CheckNavi = true;
            }
            else
            {
                CheckNavi = false;
            }
            
            CheckOK = false;

            Close();

        }

        /// <summary>
        /// Only the list box is cleared, and wayPoint keeps its entries. Any exception from Clear
        /// is swallowed.
        /// </summary>
        public void itemClear()
        {
            try
            {
                listBoxWayPointManager.Items.Clear();
            }
            catch
            {}
        }

        /// <summary>
        /// The checkbox is restored from CheckNavi, so a caller must set CHECKNAVI before showing
        /// the form. Setting Checked raises CheckedChanged, which brings UseNavigation into line
        /// with it.
        /// </summary>
        private void WayPointManager_Load(object sender, EventArgs e)
        {
            if (CheckNavi == true)
            {
                checkBoxNavi.Checked = true;
            }
            else
            {
                checkBoxNavi.Checked = false;
            }
        }
    }
}
