using System;
using System.Drawing;
using System.Windows.Forms;

namespace geoHelp
{
    /// <summary>
    /// The program's activation dialog, shown by Form1's constructor while the copy is not
    /// confirmed. No key, code, file or setting confirms it: CONFIRMATION stays false, and
    /// closing the dialog lets the start go on as Form1 is written.
    /// </summary>
    public class Activation : Form
    {
        private Label label1 = new Label();
        private TextBox textKey = new TextBox();
        private Button buttonOk = new Button();
        private Button buttonClose = new Button();

        public Activation()
        {
            this.Text = "geoSync3 인증";
            this.ClientSize = new Size(240, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            label1.Text = "인증되지 않은 제품입니다. 인증키를 입력하세요.";
            label1.Location = new Point(5, 5);
            label1.Size = new Size(230, 30);
            textKey.Location = new Point(5, 40);
            textKey.Size = new Size(230, 20);
            buttonOk.Text = "인증";
            buttonOk.Location = new Point(60, 75);
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonClose.Text = "닫기";
            buttonClose.Location = new Point(150, 75);
            buttonClose.DialogResult = DialogResult.Cancel;

            this.Controls.Add(label1);
            this.Controls.Add(textKey);
            this.Controls.Add(buttonOk);
            this.Controls.Add(buttonClose);
            this.AcceptButton = buttonOk;
            this.CancelButton = buttonClose;
        }

        /// <summary>
        /// True once the copy is activated; nothing in this port sets it.
        /// </summary>
        public bool CONFIRMATION
        {
            get { return false; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            MessageBox.Show("인증에 실패했습니다.");
        }
    }
}
