/*
 * A map tool for attaching a short text memo to a feature in the selected layer, stored in the
 * feature's field at index 2. The constructor builds a hidden edit panel on the host form. A map
 * click searches the layer around the click point, keeps the first feature found in feat and shows
 * the panel with that feature's current memo. Saving writes the text back in an edit session,
 * optionally makes field 2 the layer's label, and hides the panel. With no layer, or a layer whose
 * name marks no collected data, the click switches the map back to a NormalPointer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorteZa.MapControls.Tools;
using System.Drawing;
using NorteZa.Geometry;
using NorteZa.Carto;
using NorteZa.MapControls;
using geoGPS;

namespace geoSync3
{
    public class Memo : ToolClass
    {
        /// <summary>
        /// Layer whose features get memos; null means nothing was selected, which OnMouseDown
        /// checks on every click.
        /// </summary>
        IFeatureLayer _layer = null;
        public Memo(Form frm, IFeatureLayer layer, MapControl mapcontrol, GPSConnection gpsConnect, DatWnd datwnd)
        {
            // _frm must be set before Create_Window runs, because Create_Window adds the panel to
            // this form.
            _frm = frm;
            list = new List<IFeature>();
            _layer = layer;
            Create_Window();
            _mapcontrol = mapcontrol;
            _datwnd = datwnd;
            _gpsConnect = gpsConnect;
        }
        protected int StaX, StaY;


        MapControl _mapcontrol;
        private DatWnd _datwnd;
        private GPSConnection _gpsConnect;


        internal List<IFeature> list;
        /// <summary>
        /// Feature found by the last click; Btn3Click writes the memo into it.
        /// </summary>
        IFeature feat = null;
        protected PictureBox picSd;
        protected bool isMouseDown;

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            

            IPoint pnt = new PointClass();
            pnt.X = e.X;
            pnt.Y = e.Y;
            IEnvelope env = this.Map.Map.Envelope;
            ISpatialFilter filter = new SpatialFilterClass();
            filter.Geometry = pnt;
            // Widens the search by 20 around the click point, so a click near a feature, not only
            // exactly on it, still finds it.
            filter.Buffer = 20;
            IFeatureCursor cur = null;
            IFeatureClass fc = null;
            IFeatureLayer flayer = null;
            list = new List<IFeature>();
            // Without a layer the tool warns the user and hands the map over to a NormalPointer,
            // ending memo mode.
            if (_layer == null)
            {
                MessageBox.Show("선택된 레이어가 없습니다.");
                ITool pointer = new NormalPointer(_mapcontrol, _gpsConnect, _datwnd);
                pointer.OnCreate(_mapcontrol);
                _mapcontrol.CurTool = pointer;
            }
            else
            {
                flayer = _layer;
                string text = flayer.Name;

                string layer_name = _layer.Name;
                // Only layer names containing _point, _polyline or _polygon accept memos. For
                // example, "roads_polyline" passes, while a name with none of these is treated as
                // a background map and rejected.
                if (layer_name.IndexOf("_point") == -1 && layer_name.IndexOf("_polyline") == -1 && layer_name.IndexOf("_polygon") == -1)
                {
                    MessageBox.Show("배경도면의 객체에는 메모할수 없습니다\n취득한 데이터가 있는 레이어의 객체에만 메모 가능 합니다.");
                    ITool pointer = new NormalPointer(_mapcontrol, _gpsConnect, _datwnd);
                    pointer.OnCreate(_mapcontrol);
                    _mapcontrol.CurTool = pointer;
                }
                else
                {
                    fc = (IFeatureClass)flayer.Class;
                    cur = fc.Search(filter);
                    cur.Flush();
                    // Only the first feature the cursor returns is used; any others within the
                    // buffer are ignored.
                    feat = cur.Next();
                    if (feat == null)
                    {
                        _pl.Visible = false;
                        MessageBox.Show("선택된 객체가 없습니다.");
                    }
                    else
                    {
                        _pl.Visible = true;
                        // Prefills the text box with the memo already in field 2, the same field
                        // Btn3Click writes to.
                        _txtb.Text = feat.GetValue(2).ToString();
                    }
                }
            }
        }
        protected virtual void Btn3Click(object sender, EventArgs e)
        {
            // The panel is shown only after a click has found a feature, so feat is set when this
            // runs.
            IFeatureClass fc = (IFeatureClass)_layer.Class;
            // The write happens inside an edit session: set the field, save the feature, commit
            // the edits, then compress the class.
            fc.BeginEdit();
            feat.SetValue(2, _txtb.Text);
            feat.Save();
            fc.SaveEdit();
            fc.Compress();

            DialogResult dlgresult = MessageBox.Show("메모한 내용을 표시하겠습니까?", "확인", MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            // Yes makes field 2 the label field so memos appear on the map. No sets the index to
            // -1, ignores any exception from that, and points the user to the map management menu.
            if (dlgresult == DialogResult.Yes)
            {
                _layer.LableFieldIndex = 2;
            }
            else
            {

                try
                {
                    _layer.LableFieldIndex = -1;
                }
                catch
                {

                }
                MessageBox.Show("이후에 메모를 표시하시려면 도면관리 메뉴를 이용하세요");
            }
            this.Map.MapRefresh();
            _pl.Visible = false;
            this.BtnExitClick(null, null);
        }

        protected Panel _pl;
        protected Button _bt3;
        protected Button _btExit;
        protected Form _frm;

        protected TextBox _txtb;
        protected Label _lab;
        protected MapControl _Map;
        /// <summary>
        /// The panel is 480 by 160 and starts hidden. Setting its child index to 0 puts it on top
        /// of the form's other controls. The text box holds at most 20 characters.
        /// </summary>
        protected void Create_Window()
        {
            _pl = new Panel();
            _bt3 = new Button();
            _btExit = new Button();
            _txtb = new TextBox();
            _lab = new Label();
            _pl.Width = 480;
            _pl.Height = 160;
            _pl.BackColor = Color.FromArgb(192, 192, 192);
            _pl.Visible = false;
            _frm.Controls.Add(_pl);
            _frm.Controls.SetChildIndex(_pl, 0);
            _lab.Location = new Point(6, 6);
            _lab.Width = 300;
            _lab.Height = 40;
            _lab.Text = "메모를 입력하세요.";
            _pl.Controls.Add(_lab);
            _txtb.Location = new Point(6, 46);
            _txtb.Width = 470;
            _txtb.Height = 44;
            _txtb.MaxLength = 20;
            _pl.Controls.Add(_txtb);
            _bt3.Text = "저장";
            _bt3.Location = new Point(280, 100);
            _bt3.Width = 94;
            _bt3.Height = 40;
            _bt3.Click += new EventHandler(Btn3Click);
            _pl.Controls.Add(_bt3);

            _btExit.Text = "취소";
            _btExit.Location = new Point(380, 100);
            _btExit.Width = 94;
            _btExit.Height = 40;
            _btExit.Click += new EventHandler(BtnExitClick);
            _pl.Controls.Add(_btExit);
        }

        /// <summary>
        /// When the tool changes, the panel is taken off the form and the shared close path
        /// refreshes the map and hides it.
        /// </summary>
        protected override void OnToolUpdated(object sender, EventArgs e)
        {
            _frm.Controls.Remove(_bt3);
            _frm.Controls.Remove(_btExit);
            _frm.Controls.Remove(_txtb);
            _frm.Controls.Remove(_lab);
            _frm.Controls.Remove(_pl);

            this.BtnExitClick(null, null);
        }
        /// <summary>
        /// Shared by the cancel button, Btn3Click and OnToolUpdated, which call it with null
        /// arguments; it only refreshes the map and hides the panel.
        /// </summary>
        protected virtual void BtnExitClick(object sender, EventArgs e)
        {
            Map.MapRefresh();
            _pl.Visible = false;
        }
    }
}
