/*
 * A Windows Forms dialog that lists the .gsp project files in a fixed project folder and deletes
 * the one the user picks, together with the files that project names. The constructor builds the
 * controls, fills the list, then stores the name of the project currently being worked on. When
 * the user asks to delete, the chosen .gsp is read line by line and the shapefile and .jpg paths
 * it names are deleted. The .gsp itself and its matching .ssf file are deleted last, and then the
 * list is rebuilt. The open project can never be removed this way.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace geoSync3
{
    public class Project_Remove : System.Windows.Forms.Form
    {
        /// <summary>
        /// Name of the current working project, without the .gsp extension; the click handler
        /// refuses to delete a list entry with this name.
        /// </summary>
        private string m_remove_project_name;

        /// <summary>
        /// Full paths from the last folder scan, including files that are not projects.
        /// </summary>
        private string[] project_files;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ListView Project_List;
        private System.Windows.Forms.Button Select_Remove;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.ComponentModel.IContainer components = null;

        public Project_Remove(string remove_project_name)
        {
            // Must run before Read_ProjectFile, because Project_List is created here.
            InitializeComponent();

            Read_ProjectFile();

            m_remove_project_name = remove_project_name;
        }

        private void Read_ProjectFile()
        {
            Project_List.Items.Clear();

            // The folder is fixed; if it is missing, GetFiles throws out of the constructor.
            project_files = Directory.GetFiles("\\My Documents\\\\My Project\\\\");

            for (int i = 0; i < project_files.Length; i++)
            {
                // The test matches ".gsp" anywhere in the path, so a name such as "a.gsp.bak" is
                // listed as well. Only the file name is shown, so the folder is added back on
                // deletion.
                if (project_files[i].IndexOf(".gsp") > -1)
                {
                    string filename = Path.GetFileName(project_files[i]);

                    ListViewItem item = new ListViewItem(filename);

                    Project_List.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Checks in order: a current project name must be set, the user must confirm, and an item
        /// must be focused that is not the current project. Only after that is the .gsp opened.
        /// </summary>
        private void Select_Remove_Click(object sender, EventArgs e)
        {
            if (m_remove_project_name == "" || m_remove_project_name == null)
            {
                MessageBox.Show("선택된 프로젝트가 없습니다");
                return;
            }

            //삭제
            DialogResult result;

            // Pressing No leaves through the else branch, so the list is not reloaded.
            result = MessageBox.Show("삭제 하시겠습니까?", "확인", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                if (Project_List.FocusedItem == null)
                {
                    MessageBox.Show("삭제할 프로젝트를 선택해 주세요.");
                    return;
                }

                //삭제프로젝트와 현재 선택된 프로젝트가 같으면 삭제 불가능
                if (m_remove_project_name == Project_List.FocusedItem.Text.Replace(".gsp", ""))
                {
                    MessageBox.Show("현재 작업중인 프로젝트는 삭제할수 없습니다.");
                    return;
                }

                //삭제할 프로젝트
                string remove_gsp = "";  //등록정보파일 읽기

                try
                {
                    remove_gsp = "\\My Documents\\\\My Project\\\\" + Project_List.FocusedItem.Text;
                }
                catch(Exception)
                {
                    MessageBox.Show("삭제할 프로젝트를 선택해 주세요.");
                    return;
                }

                FileStream fs_gsp;
               StreamReader sr_gsp;

                try
                {
                    // If the .gsp cannot be opened, nothing is deleted at all.
                    fs_gsp = new FileStream(remove_gsp, FileMode.Open, FileAccess.Read);
                    sr_gsp = new StreamReader(fs_gsp, Encoding.Default);
                }
                catch (Exception)
                {
                    MessageBox.Show("불안전한 프로젝트 입니다. 프로젝트에서 제거 할수 없습니다.");
                    return;
                }

                // Each non-empty line of the .gsp is treated as a file path; only lines naming a
                // _polygon/_polyline/_point, "(Quick)" or grid shapefile or a .jpg are acted on.
                sr_gsp.BaseStream.Seek(0, SeekOrigin.Begin);

                // Peek returns -1 at end of stream, which ends the loop.
                while (sr_gsp.Peek() > -1)
                {
                    string linedata = sr_gsp.ReadLine();

                    if (linedata == "")
                    {
                        continue;
                    }
                    //shp와 jpg만 삭제
                    else if (linedata.IndexOf("_polygon.shp") > -1 || linedata.IndexOf("_polyline.shp") > -1 || linedata.IndexOf("_point.shp") > -1 || linedata.IndexOf("(Quick).shp") > -1 || linedata.IndexOf("_GridPolyline.shp") > -1 || linedata.IndexOf(".jpg") > -1)
                    {
                        // Each ".shp" in the path is swapped for the sidecar extensions, and for
                        // the "~" variants. If any delete throws, the remaining deletes for that
                        // line are skipped and the loop moves to the next line.
                        try
                        {
                            File.Delete(linedata);

                            File.Delete(linedata.Replace(".shp", ".shx"));
                            File.Delete(linedata.Replace(".shp", ".dbf"));

                            File.Delete(linedata.Replace(".shp", "~.shp"));
                            File.Delete(linedata.Replace(".shp", "~.shx"));
                            File.Delete(linedata.Replace(".shp", "~.dbf"));
                        }
                        catch (Exception) { }
                    }
                }

                // The stream must be closed before the .gsp itself can be deleted.
                fs_gsp.Close();
                sr_gsp.Close();

                File.Delete(remove_gsp);
                // Deletes the .ssf file that has the same base name as the .gsp.
                File.Delete(remove_gsp.Replace(".gsp", ".ssf"));
            }
            else
            {
                return;
            }


            
            //리스트 다시불러오기
            Project_List.Clear();
            // Rescans the folder so the deleted project drops out of the list.
            Read_ProjectFile();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the designer container, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the list is docked to the top in List view, and the Click handlers of
        /// the delete button and the menu item are wired up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.Project_List = new System.Windows.Forms.ListView();
            this.Select_Remove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "나가기";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // Project_List
            // 
            this.Project_List.Dock = System.Windows.Forms.DockStyle.Top;
            this.Project_List.Location = new System.Drawing.Point(0, 0);
            this.Project_List.Name = "Project_List";
            this.Project_List.Size = new System.Drawing.Size(240, 238);
            this.Project_List.TabIndex = 0;
            this.Project_List.View = System.Windows.Forms.View.List;
            // 
            // Select_Remove
            // 
            this.Select_Remove.Location = new System.Drawing.Point(157, 244);
            this.Select_Remove.Name = "Select_Remove";
            this.Select_Remove.Size = new System.Drawing.Size(83, 21);
            this.Select_Remove.TabIndex = 1;
            this.Select_Remove.Text = "선택삭제";
            this.Select_Remove.Click += new System.EventHandler(this.Select_Remove_Click);
            // 
            // Project_Remove
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.Select_Remove);
            this.Controls.Add(this.Project_List);
            this.Menu = this.mainMenu1;
            this.Name = "Project_Remove";
            this.Text = "프로젝트 삭제";
            this.ResumeLayout(false);

        }
    }
}
