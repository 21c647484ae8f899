/*
 * Builds the receiver's settings dialogs on one shared base form. Each subclass constructor reads
 * the current values from a GPSSettings store, with defaults, and stacks its inputs from the top
 * through Row and Line. Choosing OK calls the subclass's Accept. Accept checks the inputs, writes
 * them back under the same keys with Set, and returns true so the dialog closes with
 * DialogResult.OK. Cancel closes without writing. Every Accept runs all its checks before its
 * first Set, so a rejected entry leaves the store unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;

namespace geoGPS
{
    /// <summary>
    /// Common frame of the receiver's settings dialogs: 240×268, menu 확인 (OK) / 취소 (Cancel),
    /// rows of caption + input placed from the top.
    /// </summary>
    internal class SettingForm : Form
    {
        private MainMenu mainMenu1;
        private MenuItem OK;
        private MenuItem CANCEL;
        /// <summary>
        /// Top y, in pixels, of the next row. It starts at 8 and each Row or Line call adds 25, so
        /// the third control added sits at y = 58. Controls must therefore be added in the order
        /// they should appear.
        /// </summary>
        private int row = 8;

        public SettingForm(string title)
        {
            this.mainMenu1 = new MainMenu();
            this.OK = new MenuItem();
            this.CANCEL = new MenuItem();
            this.mainMenu1.MenuItems.Add(this.OK);
            this.mainMenu1.MenuItems.Add(this.CANCEL);
            this.OK.Text = "확인";
            this.OK.Click += new EventHandler(this.OK_Click);
            this.CANCEL.Text = "취소";
            this.CANCEL.Click += new EventHandler(this.CANCEL_Click);
            // Layout numbers in this file are written for 96 DPI; Dpi scaling stretches them on
            // screens with other densities.
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            // Lets the form scroll if the stacked rows run past the 268-pixel client height.
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.Menu = this.mainMenu1;
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Checks and takes the inputs; false keeps the dialog open.</summary>
        protected virtual bool Accept()
        {
            return true;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            if (!Accept())
                return;
            // Setting DialogResult before Close lets the ShowDialog caller tell OK from Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CANCEL_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected T Row<T>(string caption, T input) where T : Control
        {
            Label l = new Label();
            // The caption drops 3 pixels so its 17-pixel label sits nearer the middle of the
            // 21-pixel input beside it.
            l.Location = new Point(8, row + 3);
            l.Size = new Size(95, 17);
            l.Text = caption;
            input.Location = new Point(105, row);
            input.Size = new Size(127, 21);
            Controls.Add(l);
            Controls.Add(input);
            row += 25;
            return input;
        }

        /// <summary>
        /// Places one control across the full 224-pixel width with no separate label; its Text
        /// serves as the caption, which suits check boxes and radio buttons.
        /// </summary>
        protected T Line<T>(string text, T input) where T : Control
        {
            input.Location = new Point(8, row);
            input.Size = new Size(224, 21);
            input.Text = text;
            Controls.Add(input);
            row += 25;
            return input;
        }

        protected static ComboBox List(params string[] items)
        {
            ComboBox c = new ComboBox();
            // DropDownList stops free typing, so the choice is always one of the given items. A
            // fresh box starts at SelectedIndex -1 and stays there if SelectedItem is set to a
            // value not in the list, which is why callers fall back to index 0.
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            return c;
        }

        protected static TextBox Box(object value)
        {
            TextBox t = new TextBox();
            // Convert.ToString formats a double in the current culture, matching the
            // CurrentCulture parse in Number. For example, 4.5 shows as "4,5" in a comma-decimal
            // locale and reads back as the same value.
            t.Text = Convert.ToString(value);
            return t;
        }

        /// <summary>Reads a number typed in the local format; shows a message on a bad entry.</summary>
        protected static bool Number(TextBox t, out double v)
        {
            // NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
            // spaces, but no group separators, so "1,234" is rejected under an en-US culture.
            if (double.TryParse(t.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                return true;
            MessageBox.Show("숫자를 입력해 주세요");
            // Focus returns to the bad box so the user can correct it while the dialog stays open.
            t.Focus();
            return false;
        }
    }

    /// <summary>GPS 설정: device, serial port, speed, time sentence, VRS, HDOP mask.</summary>
    internal class SetGPSForm : SettingForm
    {
        readonly GPSSettings s;
        readonly ComboBox device, baud, time;
        readonly ComboBox port;
        readonly TextBox mask;
        readonly CheckBox vrs;

        public SetGPSForm(GPSSettings s) : base("GPS 설정")
        {
            this.s = s;
            device = Row("장비", List("NMEA"));
            device.SelectedItem = s.Get("Device", "NMEA");
            if (device.SelectedIndex < 0)
                device.SelectedIndex = 0;
            port = Row("포트", new ComboBox());
            // The port box is an editable combo. It lists the ports SerialPort.GetPortNames finds
            // but still accepts a typed name, such as the default, that may not be among them.
            port.Items.AddRange(SerialPort.GetPortNames());
            // Text is set rather than SelectedItem, so a saved port name missing from the list
            // still shows as typed.
            port.Text = s.Get("Port", "/tmp/gps0");
            baud = Row("속도", List("4800", "9600", "19200", "38400", "57600", "115200"));
            // The stored speed is turned into text because the list items are strings; a value not
            // in the list leaves the index at -1 and falls back to 4800.
            baud.SelectedItem = s.Get("Baud", 4800).ToString();
            if (baud.SelectedIndex < 0)
                baud.SelectedIndex = 0;
            time = Row("시간", List("GGA (한국시간)", "RMC (UTC)"));
            // Any stored value other than 0 selects the RMC entry; Accept writes back the index,
            // so only 0 or 1 is stored afterwards.
            time.SelectedIndex = s.Get("TimeSentence", 0) == 0 ? 0 : 1;
            mask = Row("HDOP 마스크", Box(s.Get("HDOPMask", 4.0)));
            vrs = Line("VRS 사용", new CheckBox());
            vrs.Checked = s.Get("UseVRS", false);
        }

        protected override bool Accept()
        {
            double m;
            // A blank or all-space port is refused before the HDOP mask is parsed, and nothing is
            // saved.
            if (port.Text.Trim() == "")
            {
                MessageBox.Show("포트를 입력해 주세요");
                return false;
            }
            if (!Number(mask, out m))
                return false;
            s.Set("Device", device.SelectedItem);
            s.Set("Port", port.Text.Trim());
            s.Set("Baud", baud.SelectedItem);
            s.Set("TimeSentence", time.SelectedIndex);
            s.Set("HDOPMask", m);
            s.Set("UseVRS", vrs.Checked);
            return true;
        }
    }

    /// <summary>좌표계: latitude/longitude (WGS84) or a Korean TM grid (datum and origin belt).</summary>
    internal class SetCoordinateForm : SettingForm
    {
        readonly GPSSettings s;
        readonly ComboBox system, zone;

        public SetCoordinateForm(GPSSettings s) : base("좌표계 설정")
        {
            this.s = s;
            system = Row("좌표계", List("Latitude/Longitude (WGS84)", "GRS80 (Korea 2000)", "Bessel (Korean 1985)"));
            zone = Row("원점", List("중부원점", "서부원점", "동부원점", "동해원점"));
            // CoordSelect packs both lists into one number: -1 means latitude/longitude; otherwise
            // it is (system - 1) * 4 + zone. For example, 5 gives system 1 + 5 / 4 = 2 (the Bessel
            // entry) and zone 5 % 4 = 1 (the second origin).
            int sel = s.Get("CoordSelect", 0);
            system.SelectedIndex = sel < 0 ? 0 : 1 + sel / 4;
            zone.SelectedIndex = sel < 0 ? 0 : sel % 4;
            system.SelectedIndexChanged += new EventHandler(system_SelectedIndexChanged);
            // The origin only applies to the grid systems, so it is disabled while
            // latitude/longitude is chosen; the SelectedIndexChanged handler keeps this in step
            // afterwards.
            zone.Enabled = system.SelectedIndex > 0;
        }

        private void system_SelectedIndexChanged(object sender, EventArgs e)
        {
            zone.Enabled = system.SelectedIndex > 0;
        }

        protected override bool Accept()
        {
            // Inverse of the constructor's decoding. The Bessel entry with the second origin
            // stores (2 - 1) * 4 + 1 = 5; with latitude/longitude the zone is ignored and -1 is
            // stored.
            s.Set("CoordSelect", system.SelectedIndex == 0 ? -1 : (system.SelectedIndex - 1) * 4 + zone.SelectedIndex);
            return true;
        }
    }

    /// <summary>Offset 설정: on/off, laser or manual; point offset (azimuth, horizontal, vertical); line offset (side, horizontal, vertical).</summary>
    internal class OffsetForm : SettingForm
    {
        readonly GPSSettings s;
        readonly CheckBox use;
        readonly RadioButton laser, manual, right, left;
        readonly TextBox az, h, v, lh, lv;

        public OffsetForm(GPSSettings s) : base("Offset 설정")
        {
            this.s = s;
            use = Line("Offset 사용", new CheckBox());
            use.Checked = s.Get("Offset.Use", false);
            laser = Line("레이저 거리계", new RadioButton());
            manual = Line("수동 입력", new RadioButton());
            laser.Checked = s.Get("Offset.Laser", false);
            // Laser and manual are both direct children of the form and therefore one radio group;
            // this line gives the group a definite choice whatever was saved.
            manual.Checked = !laser.Checked;
            az = Row("점 방위각(º)", Box(s.Get("Offset.Azimuth", 0.0)));
            h = Row("점 수평(H) m", Box(s.Get("Offset.Horizontal", 0.0)));
            v = Row("점 수직(V) m", Box(s.Get("Offset.Vertical", 0.0)));
            // The left/right buttons sit in their own Panel so they form a radio group separate
            // from laser/manual. Without it, checking one side would clear the laser/manual
            // choice. Their locations are relative to the panel.
            Panel side = new Panel();
            right = new RadioButton();
            right.Text = "오른쪽";
            right.Location = new Point(0, 0);
            right.Size = new Size(100, 21);
            left = new RadioButton();
            left.Text = "왼쪽";
            left.Location = new Point(105, 0);
            left.Size = new Size(100, 21);
            side.Controls.Add(right);
            side.Controls.Add(left);
            // Line gives the panel the next full-width row and sets its Text to the empty caption.
            Line("", side);
            right.Checked = s.Get("Offset.Right", true);
            left.Checked = !right.Checked;
            lh = Row("선 수평(H) m", Box(s.Get("Offset.LineHorizontal", 0.0)));
            lv = Row("선 수직(V) m", Box(s.Get("Offset.LineVertical", 0.0)));
        }

        protected override bool Accept()
        {
            double a, hh, vv, lhh, lvv;
            // The || chain stops at the first box that fails to parse, leaving the focus there; no
            // value is saved unless all five parse.
            if (!Number(az, out a) || !Number(h, out hh) || !Number(v, out vv) || !Number(lh, out lhh) || !Number(lv, out lvv))
                return false;
            s.Set("Offset.Use", use.Checked);
            s.Set("Offset.Laser", laser.Checked);
            s.Set("Offset.Right", right.Checked);
            s.Set("Offset.Azimuth", a);
            s.Set("Offset.Horizontal", hh);
            s.Set("Offset.Vertical", vv);
            s.Set("Offset.LineHorizontal", lhh);
            s.Set("Offset.LineVertical", lvv);
            return true;
        }
    }

    /// <summary>안테나 설정: antenna height above the surveyed point.</summary>
    internal class AntennaForm : SettingForm
    {
        readonly GPSSettings s;
        readonly TextBox height;

        public AntennaForm(GPSSettings s) : base("안테나 설정")
        {
            this.s = s;
            height = Row("안테나 높이 m", Box(s.Get("AntennaHeight", 0.0)));
        }

        protected override bool Accept()
        {
            double h;
            // Fails and keeps the dialog open unless the height parses in the current culture.
            if (!Number(height, out h))
                return false;
            s.Set("AntennaHeight", h);
            return true;
        }
    }

    /// <summary>RTK / VRS 설정: NTRIP caster, port, mount point, user, password and on/off (keys prefix "RTK." or "VRS.").</summary>
    internal class NtripForm : SettingForm
    {
        readonly GPSSettings s;
        readonly string p;
        readonly CheckBox use;
        readonly TextBox host, port, mount, user, password;

        public NtripForm(GPSSettings s, string prefix, string title) : base(title)
        {
            this.s = s;
            // The same form serves both correction sources. With prefix "RTK" the keys become
            // "RTK.Use", "RTK.Host" and so on, so each source keeps its own values.
            p = prefix + ".";
            use = Line(prefix + " 보정 사용", new CheckBox());
            use.Checked = s.Get(p + "Use", false);
            host = Row("서버", Box(s.Get(p + "Host", "")));
            port = Row("포트", Box(s.Get(p + "Port", 2101)));
            mount = Row("마운트포인트", Box(s.Get(p + "Mount", "")));
            user = Row("사용자", Box(s.Get(p + "User", "")));
            password = Row("비밀번호", Box(s.Get(p + "Password", "")));
            // The password is masked only on screen; it is read and stored as typed.
            password.PasswordChar = '*';
        }

        protected override bool Accept()
        {
            int n;
            // The port must parse as a whole number; "2101.5" or an empty box keeps the dialog
            // open.
            if (!int.TryParse(port.Text, out n))
            {
                MessageBox.Show("숫자를 입력해 주세요");
                return false;
            }
            s.Set(p + "Use", use.Checked);
            s.Set(p + "Host", host.Text.Trim());
            s.Set(p + "Port", n);
            s.Set(p + "Mount", mount.Text.Trim());
            // The user name and password are stored untrimmed, while host and mount point are
            // trimmed, so any spaces in them are kept.
            s.Set(p + "User", user.Text);
            s.Set(p + "Password", password.Text);
            return true;
        }
    }
}
