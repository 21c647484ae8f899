using System;
using System.Drawing;
using System.Windows.Forms;

namespace geoGPS
{
    /// <summary>
    /// The main form's status panel: eight labels under the status bar (the form adds them to
    /// its Controls and writes their Text page by page), and a one-line readout for the status
    /// bar (datwnd_smallmode). Laid out for the 240-pixel-wide main form: the title (label) and
    /// label1..label3 in the left column, label4..label7 in the right column.
    /// </summary>
    public class DatWnd
    {
        public Label label;
        public Label label1;
        public Label label2;
        public Label label3;
        public Label label4;
        public Label label5;
        public Label label6;
        public Label label7;
        public Label datwnd_smallmode;

        public DatWnd()
        {
            label = NewLabel(0, 201);
            label1 = NewLabel(0, 218);
            label2 = NewLabel(0, 235);
            label3 = NewLabel(0, 252);
            label4 = NewLabel(120, 201);
            label5 = NewLabel(120, 218);
            label6 = NewLabel(120, 235);
            label7 = NewLabel(120, 252);
            label.Font = new Font("Tahoma", 8F, FontStyle.Bold);

            datwnd_smallmode = new Label();
            datwnd_smallmode.Location = new Point(16, 185);
            datwnd_smallmode.Size = new Size(112, 15);
            datwnd_smallmode.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            datwnd_smallmode.Name = "datwnd_smallmode";
        }

        private static Label NewLabel(int x, int y)
        {
            Label l = new Label();
            l.Location = new Point(x, y);
            l.Size = new Size(120, 17);
            l.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            l.BackColor = SystemColors.Window;
            return l;
        }

        /// <summary>
        /// Puts the captions of the GPS information page (page 1) on the labels, before any
        /// receiver data has arrived.
        /// </summary>
        public void DatWnd_GPSInformation()
        {
            label.Text = "GPS 연결 안됨";
            label1.Text = "PDOP: ";
            label2.Text = "위성수: ";
            label3.Text = "수평오차: ";
            label4.Text = "";
            label5.Text = "실시간 보정: ";
            label6.Text = "Interval: ";
            label7.Text = "";
        }
    }
}
