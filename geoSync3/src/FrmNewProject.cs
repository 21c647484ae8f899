/*
 * Modal dialog that proposes a timestamp project name, validates what the user types and exposes
 * it through the public projectname field. The caller reads DialogResult to learn whether the name
 * was accepted. projectname is set both on OK, even when validation fails, and on Cancel, so it
 * must be read together with the result.
 */
using System;
using System.Windows.Forms;

namespace geoSync3
{
	/// <summary>
	/// Dialog for entering the name of a new project.
	/// </summary>
	public class FrmNewProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox InputProjectName;
		private System.Windows.Forms.MenuItem OK;
		private System.Windows.Forms.MenuItem CANCEL;
		public string projectname;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.OK = new System.Windows.Forms.MenuItem();
            this.CANCEL = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.InputProjectName = new System.Windows.Forms.TextBox();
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
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 17);
            this.label1.Text = "프로젝트 명";
            // 
            // InputProjectName
            // 
            this.InputProjectName.Location = new System.Drawing.Point(10, 35);
            this.InputProjectName.Name = "InputProjectName";
            this.InputProjectName.Size = new System.Drawing.Size(220, 21);
            this.InputProjectName.TabIndex = 1;
            // 
            // FrmNewProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.InputProjectName);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmNewProject";
            this.Text = "새 프로젝트";
            this.ResumeLayout(false);

        }
		#endregion

		public FrmNewProject()
		{
			InitializeComponent();
			// The default name is the current time as twelve digits (year, month, day, hour,
			// minute), which passes the letter-or-digit check in OK_Click.
			System.DateTime CurTime = System.DateTime.Now;
			string CurDate = CurTime.ToString("yyyyMMddHHmm");
			this.InputProjectName.Text = CurDate;
		}
		#region Event Handlers
		public void OK_Click (Object sender, System.EventArgs e)
		{
			this.projectname = this.InputProjectName.Text;
			if( projectname == "")
			{
				System.Windows.Forms.MessageBox.Show("프로젝트명을 입력해 주세요");
				return;
			
			}

			string inputText = this.InputProjectName.Text;
			bool check = false;
			// Any character that is not a letter or digit, such as a space, underscore or period,
			// rejects the name. Letters from any script, Korean included, are accepted.
			for (int fName = 0; fName < inputText.Length; fName++)
			{
				if (!Char.IsLetterOrDigit(inputText[fName]))
				{
					check = true;
				}
			}
			if(check)
			{
				System.Windows.Forms.MessageBox.Show("프로젝트명에 특수 문자는 입력할 수 없습니다");
				return;
			}

			// A name whose .gsp file already exists in the project folder is refused, so an
			// existing project file is not reused.
			bool exitproject = System.IO.File.Exists("\\My Documents\\\\My Project\\\\"+this.projectname+".gsp");
			if(exitproject)
			{
				System.Windows.Forms.MessageBox.Show("동일 프로젝트명이 존재 합니다.");
				return;
			}
			
			this.DialogResult = DialogResult.OK;
			this.Close();

		}
		private void CANCEL_Click(object sender, System.EventArgs e)
		{
			this.projectname = this.InputProjectName.Text;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion
	}
}
