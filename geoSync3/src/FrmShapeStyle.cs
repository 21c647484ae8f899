/*
 * Collects the settings for starting a survey: the layer name, the shape type (point, line,
 * polygon, or the point option under line), the feature name and memo, and the new-layer and
 * immediate-logging flags. Either constructor fills in defaults and numbers the feature name from
 * Form1's counts. When no loaded layer looks like a quick point layer, it also warns if a matching
 * quick point shapefile already exists in the project folder. The shape radio handlers write
 * Form1.shpstyle and Form1.linestyle at once and keep shape_type, the name suffix later used to
 * build shapefile names. YES_Click checks the layer name against the map's layers and the folder,
 * then copies the flags to Form1 and closes with OK; the Load handler locks the name unless "새로운
 * 레이어 생성" is checked.
 */
using System;
using System.Windows.Forms;
using NorteZa.MapControls;
using NorteZa.Carto;
using System.IO;

namespace geoSync3
{
    /// <summary>
    /// Setup dialog for a survey session. On OK it writes the chosen layer, shape style and logging
    /// flags into Form1's static fields, and featurename and featurememo hold the feature text.
    /// </summary>
    public class FrmShapeStyle : System.Windows.Forms.Form
    {
        private MainMenu mainMenu1;
        private RadioButton ShpStyle_Point;

        /// <summary>
        /// Set to true only by the constructors, when the quick point shapefile check finds a file;
        /// this class never reads it.
        /// </summary>
        public bool CheckSameL;

        /// <summary>
        /// Set to true by the first constructor and by YES_Click, and never read within this class.
        /// </summary>
        public bool strongOrRow;



        private RadioButton ShpStyle_PolyLine;
        private RadioButton ShpStyle_Polygon;
        private Panel panel1;
        private MenuItem YES;
        private MenuItem cancel;
        private Label label1;
        private TextBox Layer_Name;
        public TextBox memo;
        private Label label3;
        private Label label2;
        private TextBox Feature_Name;  
        private Label offset_point;
        private Label Offset_linegon;
        private Label Offset_View;
        private System.ComponentModel.IContainer components = null;
        private CheckBox Create_NewLayer;
        private CheckBox loging_start;
        private RadioButton RB_LINE;
        private RadioButton RB_POINT;
        private Panel panel2;
        private MapControl mapcontrols;
        /// <summary>
        /// Project path passed to the constructor; every shape selection resets Layer_Name to this
        /// value.
        /// </summary>
        private string _projectpath;

        /// <summary>
        /// 다른 폼에서 레이어 이름.projectpath을 보내 주기 위한 변수
        /// </summary>
        public string layerafter = null;  

        /// <summary>
        /// 필터 체크
        /// </summary>
        public int filtercheck = 0;  
        
        /// <summary>
        /// featurename and featurememo are refreshed on each shape pick and again on OK, so after
        /// OK they hold the final texts of the two boxes.
        /// </summary>
        public string featurename;
        public string featurememo;
        private bool _mode;
        /// <summary>
        /// Suffix "_point", "_polyline" or "_polygon". YES_Click appends it and an extension to the
        /// layer name to test for existing shapefile parts, e.g. "Road" + "_polygon" + ".shx".
        /// </summary>
        private string shape_type;
        /// <summary>
        /// Releases the designer's component container only when managed resources are being
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public FrmShapeStyle(MapControl mapcontrol, string projectpath, bool mode)
        {
            InitializeComponent();
            // Setting this fires RB_LINE_CheckedChanged before _projectpath is assigned. The lines
            // below overwrite its shape_type, shpstyle and feature name, so only Form1.linestyle =
            // false remains from it.
            RB_LINE.Checked = true;
            // None of these three public fields is read within this class.
            CheckSameL = false;
            strongOrRow = true;
            filtercheck = 1;

            featurename = "점";
            featurememo = "";
            shape_type = "_point";
            Form1.shpstyle = 0;
            // Numbering follows the existing count. For example, feat_point_count 4 gives "점5".
            int n = Form1.feat_point_count + 1;
            Feature_Name.Text = "점" + n.ToString();
            _projectpath = projectpath;
            // The layer name starts as the project path, and the Load handler later records this
            // value in layerafter.
            Layer_Name.Text = _projectpath;
            _mode = mode;
            
            // With mode false, the layer name and shape type are locked to their defaults.
            if (!mode)
            {
                Layer_Name.Enabled = false;
                ShpStyle_Point.Enabled = false;
                ShpStyle_PolyLine.Enabled = false;
                ShpStyle_Polygon.Enabled = false;
            }
            // When MAPR is set, point capture is unavailable, and no shape button in panel1 starts
            // checked.
            if (Form1.MAPR == true)
            {
                ShpStyle_Point.Checked = false;
                ShpStyle_Point.Enabled = false;
            
            }
            else 
            {
                ShpStyle_Point.Checked = true;
                ShpStyle_Point.Enabled = true;
            }
            mapcontrols = mapcontrol;
            int pointef = 0;
            IFeatureLayer fl = null;
            // Each layer is fetched twice, once cast to IFeatureLayer for its name and once for
            // its Type; fl is used only after the Type test.
            for (int i = 0; i < mapcontrols.Map.LayerCount; ++i)
            {
                fl = mapcontrols.Map.GetLayer(i) as IFeatureLayer;
                if (mapcontrols.Map.GetLayer(i).Type == LayerType.FeatureLayer)
                {
                    // Matching is by substring and the loop does not stop at a hit, so one or many
                    // quick point layers give the same pointef of 1.
                    if (fl.Name.IndexOf("_point(Quick)") > -1)
                    {
                        pointef = 1;

                    }
                }
            }
            // The startup file check runs only when no loaded layer name contains "_point(Quick)".
            // It sets CheckSameL and warns when the opening dialog opens.
            if (pointef == 0)
            {
                // The file name is the layer name plus "_point(Quick).shp"; for a project path
                // "Site" the test is for "Site_point(Quick).shp" in the project folder.
                if (File.Exists(@"\My Documents\\My Project\\" + Layer_Name.Text + "_point(Quick).shp"))
                {
                    CheckSameL = true;
                    MessageBox.Show("장비안에 동일한 이름의 레이어가 있습니다. '새로운 레이어 생성'으로 레이어를 추가해 주세요");
                }
            }
        }
        /// <summary>
        /// This overload also shows the offset texts. It leaves RB_LINE unset, strongOrRow false
        /// and filtercheck 0, and CheckSameL starts false.
        /// </summary>
        public FrmShapeStyle(MapControl mapcontrol, string projectpath, bool mode,string offset_pointvalue,string offset_linegonvalue)
        {
            InitializeComponent();
            featurename = "점";
            featurememo = "";
            shape_type = "_point";
            Form1.shpstyle = 0;
            int n = Form1.feat_point_count + 1;
            Feature_Name.Text = "점" + n.ToString();
            _projectpath = projectpath;
            Layer_Name.Text = _projectpath;
            // Only this overload fills the offset labels; with the first constructor they stay
            // blank.
            Offset_View.Text = "Offset 값 확인";
            offset_point.Text = offset_pointvalue;
            Offset_linegon.Text = offset_linegonvalue;
            _mode = mode;
            if (!mode)
            {
                Layer_Name.Enabled = false;
                ShpStyle_Point.Enabled = false;
                ShpStyle_PolyLine.Enabled = false;
                ShpStyle_Polygon.Enabled = false;
            }
            // As in the first constructor, unchecking the point button that the designer checked
            // raises Select_ShpStylePoint here.
            if (Form1.MAPR == true)
            {
                ShpStyle_Point.Checked = false;
                ShpStyle_Point.Enabled = false;

            }
            else
            {
                ShpStyle_Point.Checked = true;
                ShpStyle_Point.Enabled = true;
            }
            mapcontrols = mapcontrol;
            int pointef = 0;
            IFeatureLayer fl = null;
            for (int i = 0; i < mapcontrols.Map.LayerCount; ++i)
            {
                fl = mapcontrols.Map.GetLayer(i) as IFeatureLayer;
                if (mapcontrols.Map.GetLayer(i).Type == LayerType.FeatureLayer)
                {
                    if (fl.Name.IndexOf("_point(Quick)") > -1)
                    {
                        pointef = 1;

                    }
                }
            }
            // Same quick point file check as in the first constructor, setting CheckSameL on a
            // hit.
            if (pointef == 0)
            {
                if (File.Exists(@"\My Documents\\My Project\\"+Layer_Name.Text+"_point(Quick).shp"))
                {
                    CheckSameL = true;
                    MessageBox.Show("장비안에 동일한 이름의 레이어가 있습니다. '새로운 레이어 생성'으로 레이어를 추가해 주세요");
                }
            }
            
           
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The three ShpStyle buttons share panel1 and so form one radio group, while RB_LINE and
        /// RB_POINT sit directly on the form as a second group and start hidden. ShpStyle_Point
        /// starts checked, which is why the constructors' MAPR branch raises its handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.YES = new System.Windows.Forms.MenuItem();
            this.cancel = new System.Windows.Forms.MenuItem();
            this.ShpStyle_Point = new System.Windows.Forms.RadioButton();
            this.ShpStyle_PolyLine = new System.Windows.Forms.RadioButton();
            this.ShpStyle_Polygon = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.Layer_Name = new System.Windows.Forms.TextBox();
            this.memo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Feature_Name = new System.Windows.Forms.TextBox();
            this.offset_point = new System.Windows.Forms.Label();
            this.Offset_linegon = new System.Windows.Forms.Label();
            this.Offset_View = new System.Windows.Forms.Label();
            this.Create_NewLayer = new System.Windows.Forms.CheckBox();
            this.loging_start = new System.Windows.Forms.CheckBox();
            this.RB_LINE = new System.Windows.Forms.RadioButton();
            this.RB_POINT = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.YES);
            this.mainMenu1.MenuItems.Add(this.cancel);
            // 
            // YES
            // 
            this.YES.Text = "확인";
            this.YES.Click += new System.EventHandler(this.YES_Click);
            // 
            // cancel
            // 
            this.cancel.Text = "취소";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ShpStyle_Point
            // 
            this.ShpStyle_Point.Checked = true;
            this.ShpStyle_Point.Location = new System.Drawing.Point(18, 1);
            this.ShpStyle_Point.Name = "ShpStyle_Point";
            this.ShpStyle_Point.Size = new System.Drawing.Size(39, 18);
            this.ShpStyle_Point.TabIndex = 0;
            this.ShpStyle_Point.Text = "점";
            this.ShpStyle_Point.CheckedChanged += new System.EventHandler(this.Select_ShpStylePoint);
            // 
            // ShpStyle_PolyLine
            // 
            this.ShpStyle_PolyLine.Location = new System.Drawing.Point(89, 1);
            this.ShpStyle_PolyLine.Name = "ShpStyle_PolyLine";
            this.ShpStyle_PolyLine.Size = new System.Drawing.Size(39, 18);
            this.ShpStyle_PolyLine.TabIndex = 1;
            this.ShpStyle_PolyLine.TabStop = false;
            this.ShpStyle_PolyLine.Text = "선";
            this.ShpStyle_PolyLine.CheckedChanged += new System.EventHandler(this.Select_ShpStyleLine);
            // 
            // ShpStyle_Polygon
            // 
            this.ShpStyle_Polygon.Location = new System.Drawing.Point(161, 1);
            this.ShpStyle_Polygon.Name = "ShpStyle_Polygon";
            this.ShpStyle_Polygon.Size = new System.Drawing.Size(39, 18);
            this.ShpStyle_Polygon.TabIndex = 2;
            this.ShpStyle_Polygon.TabStop = false;
            this.ShpStyle_Polygon.Text = "면";
            this.ShpStyle_Polygon.CheckedChanged += new System.EventHandler(this.Select_ShpStylePolygon);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ShpStyle_Polygon);
            this.panel1.Controls.Add(this.ShpStyle_PolyLine);
            this.panel1.Controls.Add(this.ShpStyle_Point);
            this.panel1.Location = new System.Drawing.Point(10, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(213, 20);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 20);
            this.label1.Text = "레이어 명 :";
            // 
            // Layer_Name
            // 
            this.Layer_Name.Location = new System.Drawing.Point(100, 4);
            this.Layer_Name.Name = "Layer_Name";
            this.Layer_Name.Size = new System.Drawing.Size(123, 21);
            this.Layer_Name.TabIndex = 7;
            // 
            // memo
            // 
            this.memo.Location = new System.Drawing.Point(98, 100);
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.Size = new System.Drawing.Size(125, 34);
            this.memo.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 21);
            this.label3.Text = "메      모";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 21);
            this.label2.Text = "피쳐이름";
            // 
            // Feature_Name
            // 
            this.Feature_Name.Location = new System.Drawing.Point(98, 74);
            this.Feature_Name.Name = "Feature_Name";
            this.Feature_Name.Size = new System.Drawing.Size(126, 21);
            this.Feature_Name.TabIndex = 16;
            // 
            // offset_point
            // 
            this.offset_point.Location = new System.Drawing.Point(0, 163);
            this.offset_point.Name = "offset_point";
            this.offset_point.Size = new System.Drawing.Size(239, 15);
            // 
            // Offset_linegon
            // 
            this.Offset_linegon.Location = new System.Drawing.Point(0, 186);
            this.Offset_linegon.Name = "Offset_linegon";
            this.Offset_linegon.Size = new System.Drawing.Size(239, 16);
            // 
            // Offset_View
            // 
            this.Offset_View.Location = new System.Drawing.Point(0, 140);
            this.Offset_View.Name = "Offset_View";
            this.Offset_View.Size = new System.Drawing.Size(138, 15);
            // 
            // Create_NewLayer
            // 
            this.Create_NewLayer.Location = new System.Drawing.Point(4, 246);
            this.Create_NewLayer.Name = "Create_NewLayer";
            this.Create_NewLayer.Size = new System.Drawing.Size(149, 16);
            this.Create_NewLayer.TabIndex = 22;
            this.Create_NewLayer.Text = "새로운 레이어 생성";
            this.Create_NewLayer.CheckStateChanged += new System.EventHandler(this.Create_NewLayer_CheckStateChanged);
            // 
            // loging_start
            // 
            this.loging_start.Location = new System.Drawing.Point(4, 224);
            this.loging_start.Name = "loging_start";
            this.loging_start.Size = new System.Drawing.Size(123, 22);
            this.loging_start.TabIndex = 30;
            this.loging_start.Text = "로깅 바로 시작";
            // 
            // RB_LINE
            // 
            this.RB_LINE.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RB_LINE.Location = new System.Drawing.Point(99, 50);
            this.RB_LINE.Name = "RB_LINE";
            this.RB_LINE.Size = new System.Drawing.Size(39, 19);
            this.RB_LINE.TabIndex = 38;
            this.RB_LINE.Text = "선";
            this.RB_LINE.Visible = false;
            this.RB_LINE.CheckedChanged += new System.EventHandler(this.RB_LINE_CheckedChanged);
            // 
            // RB_POINT
            // 
            this.RB_POINT.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RB_POINT.Location = new System.Drawing.Point(144, 50);
            this.RB_POINT.Name = "RB_POINT";
            this.RB_POINT.Size = new System.Drawing.Size(39, 19);
            this.RB_POINT.TabIndex = 39;
            this.RB_POINT.Text = "점";
            this.RB_POINT.Visible = false;
            this.RB_POINT.CheckedChanged += new System.EventHandler(this.RB_POINT_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(90, 47);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 24);
            // 
            // FrmShapeStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.RB_POINT);
            this.Controls.Add(this.RB_LINE);
            this.Controls.Add(this.loging_start);
            this.Controls.Add(this.Create_NewLayer);
            this.Controls.Add(this.Offset_View);
            this.Controls.Add(this.Offset_linegon);
            this.Controls.Add(this.offset_point);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Feature_Name);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Layer_Name);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Menu = this.mainMenu1;
            this.Name = "FrmShapeStyle";
            this.Text = "측량시작";
            this.Load += new System.EventHandler(this.FrmShapeStyle_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion




        private void OK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This handler runs on unchecking as well as checking, because it never reads Checked.
        /// When the shape changes, whichever handler runs last decides shpstyle and shape_type.
        /// </summary>
        private void Select_ShpStylePoint(object sender, System.EventArgs e)
        {
            Form1.shpstyle = 0;
            Form1.linestyle = false;
            shape_type = "_point";
            // For example, feat_point_count 0 yields "점1"; the count itself is not changed here.
            int n = Form1.feat_point_count + 1;
            

            
            Feature_Name.Text = "점" + n.ToString();
            // Both fields take the current texts now, and YES_Click reads both boxes again on OK.
            featurename = Feature_Name.Text;
            featurememo = memo.Text;
            // Switching shape resets the layer name to the project path, which discards any name
            // typed under "새로운 레이어 생성".
            Layer_Name.Text = _projectpath;

            LineVisableManager(false);
        }

        /// <summary>
        /// Like the point handler, this also runs when the button is unchecked. It leaves
        /// Form1.linestyle as it was and shows the line sub-choice.
        /// </summary>
        private void Select_ShpStyleLine(object sender, System.EventArgs e)
        {
            Form1.shpstyle = 1;
            shape_type = "_polyline";
            int n = Form1.feat_polyline_count + 1;
            Feature_Name.Text = "선" + n.ToString();
            featurename = Feature_Name.Text;
            featurememo = memo.Text;
            Layer_Name.Text =_projectpath;

            // With the first constructor, RB_LINE is already checked, so clicking it again raises
            // no CheckedChanged, and the sub-choice stays shown until RB_POINT or another shape is
            // picked.
            LineVisableManager(true);
        }

        private void Select_ShpStylePolygon(object sender, System.EventArgs e)
        {
            // Polygon sets shpstyle 2 and hides the sub-choice, but, as with the line handler,
            // linestyle keeps its previous value.
            Form1.shpstyle = 2;
            shape_type = "_polygon";
            int n = Form1.feat_polygon_count + 1;
            Feature_Name.Text = "면" + n.ToString();
            featurename = Feature_Name.Text;
            featurememo = memo.Text;
            Layer_Name.Text = _projectpath;

            LineVisableManager(false);
        }

        /// <summary>
        /// Shows or hides the line sub-choice (RB_LINE/RB_POINT), which sits outside panel1 and
        /// forms its own radio group.
        /// </summary>
        private void LineVisableManager(bool state)
        {
            // Only visibility changes; the sub-group's checked state is kept, so showing it again
            // shows the last pick.
            if (state == true)
            {
                RB_LINE.Visible = true;
                RB_POINT.Visible = true;
            }
            else
            {
                RB_LINE.Visible = false;
                RB_POINT.Visible = false;
            }
        }

        private void RB_LINE_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking is ignored, so only the button newly chosen in the sub-choice acts.
            if (RB_LINE.Checked == true)
            {
                Form1.shpstyle = 1;
                // Clearing linestyle undoes what RB_POINT sets, so this choice means plain
                // polyline capture.
                Form1.linestyle = false;
                shape_type = "_polyline";
                int n = Form1.feat_polyline_count + 1;
                Feature_Name.Text = "선" + n.ToString();
                featurename = Feature_Name.Text;
                featurememo = memo.Text;
                Layer_Name.Text = _projectpath;

                // Once line is chosen, the sub-choice is hidden again.
                LineVisableManager(false);
            }

        }
        private void RB_POINT_CheckedChanged(object sender, EventArgs e)
        {
        
            if (RB_POINT.Checked == true)
            {
                Form1.shpstyle = 0;
                // shpstyle stays 0 as for plain point, and linestyle true is what separates this
                // choice. Select_ShpStylePoint resets linestyle to false.
                Form1.linestyle = true;
                // The point suffix makes YES_Click test point shapefile names. Unlike RB_LINE,
                // this handler leaves the sub-choice visible.
                shape_type = "_point";
                int n = Form1.feat_point_count + 1;
                Feature_Name.Text = "점" + n.ToString();
                featurename = Feature_Name.Text;
                featurememo = memo.Text;
                Layer_Name.Text = _projectpath;
            }
        }

        private void YES_Click(object sender, EventArgs e)
        {
            // This loop is only a breakable block: every path ends in break, so it runs once. A
            // break before DialogResult is set leaves the dialog open so the user can correct the
            // input.
            while (true)
            {
                if (Layer_Name.Text == null || Layer_Name.Text == "")
                {
                    MessageBox.Show("레이어명은 꼭 입력 해야 합니다.");
                    break;
                }
                else
                {
                    string s= Layer_Name.Text;
                    // isnum becomes true on any character that is not a letter or digit; e.g.
                    // "Road-2" fails at the hyphen.
                    bool isnum = false;

                    // Char.IsLetterOrDigit accepts Hangul, so Korean names pass, but an
                    // underscore, space or dot is rejected. A name of only spaces therefore gets
                    // the special-character message, not the empty one.
                    foreach (char c in s)
                    {
                        if (!Char.IsLetterOrDigit(c))
                        {
                            isnum = true; // in case, you found char which is not number. 
                        }
                    }
                    if (isnum)
                    {
                        MessageBox.Show("레이어명에 특수 문자는 입력할 수 없습니다");
                        break;
                    }



                    // Set again on every pass that gets past the name check, whether or not the
                    // dialog then closes.
                    strongOrRow = true;

                    #region 기존에 동일한 이름으로 된 레이어가 있는지 체크 구간
                    #region / CHECK DEVICE 혹시나 제품내에 존재하는 동일 레이어를 체크 하여 체크 값 반환
                    // pointef records the kind of layer that matched: 1 point, 2 polyline, 3
                    // polygon. Only its zero test below uses it. For example, the name "Road" with
                    // "Road_polyline" loaded gives 2, so the file test is skipped.
                    int pointef = 0;
                    IFeatureLayer fl = null;
                    for (int i = 0; i < mapcontrols.Map.LayerCount; ++i)
                    {
                        fl = mapcontrols.Map.GetLayer(i) as IFeatureLayer;
                        if (mapcontrols.Map.GetLayer(i).Type == LayerType.FeatureLayer)
                        {
                            // Names containing "_point(Quick)" are skipped. Matching is by
                            // substring, so a layer "AB_point" also matches the name "A", and when
                            // several layers match, the last one decides pointef.
                            if (fl.Name.IndexOf("_point(Quick)") > -1)
                            {

                            }
                            else if (fl.Name.IndexOf(Layer_Name.Text+"_point") > -1)
                            {
                                pointef = 1;
                            }
                            else if (fl.Name.IndexOf(Layer_Name.Text + "_polyline") > -1)
                            {
                                pointef = 2;
                            }
                            else if (fl.Name.IndexOf(Layer_Name.Text + "_polygon") > -1)
                            {
                                pointef = 3;
                            }
                        }
                    }
                    // The file on disk is checked only when no loaded layer matched, so a name
                    // whose layer is already on the map passes without the file test.
                    if (pointef == 0)
                    {
                        // Only the file for the current shape is tested, e.g. "Road_polyline.shp"
                        // when line is chosen, so an existing point file with the same base name
                        // does not block a line layer.
                        if (File.Exists(@"\My Documents\\My Project\\" + Layer_Name.Text + shape_type + ".shp"))
                        {
                            MessageBox.Show("장비안에 동일한 이름의 레이어가 있습니다. '새로운 레이어 생성'으로 레이어를 추가해 주세요");
                            break;
                        }
                    }
                    #endregion
                    #endregion

                    #region 체크박스를 체크 했을 때 새로운 레이어를 생성하고 폼을 닫는다 또는 기존 레이러로 생성
                    // All three shapefile parts (.shp, .shx, .dbf) are tested. The first one that
                    // exists aborts the confirm before create_new_layer is set.
                    if (Create_NewLayer.Checked == true)
                    {
                        //여기서 체크를 한번 더 하여 새로운 레이러를 또 만들지 체크를 한다.
                        if (File.Exists(@"\My Documents\\My Project\\" + Layer_Name.Text + shape_type + ".shp"))
                        {
                            MessageBox.Show("동일 레이어(.shp)이 존재 합니다.");
                            break;
                        }
                        else if (File.Exists(@"\My Documents\\My Project\\" + Layer_Name.Text + shape_type + ".shx"))
                        {
                            MessageBox.Show("동일 레이어(.shx)이 존재 합니다.");
                            break;
                        }
                        else if (File.Exists(@"\My Documents\\My Project\\" + Layer_Name.Text + shape_type + ".dbf"))
                        {
                            MessageBox.Show("동일 레이어(.dbf)이 존재 합니다.");
                            break;
                        }

                        // Reached only when none of the three parts exists. When no map layer
                        // matched, an existing .shp has already caused a break above, so the .shp
                        // test here can stop only a name whose layer is loaded.
                        Form1.create_new_layer = true;

                    }
                    else if (Create_NewLayer.Checked == false)
                    {
                        // This else-if covers every remaining case, so create_new_layer is always
                        // written on this path.
                        Form1.create_new_layer = false;
                    }
                    #endregion

                    #region 여기서 로깅 바로 시작을 해준다.
                    if (loging_start.Checked == true)
                    {
                        // Copies the checkbox into Form1.loging_start; the Load handler sets the
                        // box to checked by default.
                        Form1.loging_start = true;

                    }
                    else if (loging_start.Checked == false)
                    {
                        Form1.loging_start = false;
                    }
                    #endregion

                    // Feature name and memo are read again here, so edits made after picking a
                    // shape are kept.
                    Form1.projectpath = Layer_Name.Text;
                    featurename = Feature_Name.Text;
                    featurememo = memo.Text;
                    // Setting DialogResult before Close lets ShowDialog's caller tell OK apart
                    // from cancel.
                    DialogResult = DialogResult.OK;
                    Close();

                    break;
                }
            }

        }

        private void cancel_Click(object sender, EventArgs e)
        {
            
            // Values the shape handlers have already written to Form1.shpstyle and Form1.linestyle
            // are not undone on cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }     

        private void FrmShapeStyle_Load(object sender, EventArgs e)
        {
            // Under the same flag, either constructor has already unchecked this button, so this
            // assignment raises no event.
            if (Form1.MAPR == true)
            {
                ShpStyle_Point.Checked = false;
            }
            
         
            // Any exception in this block is swallowed, and the form still loads.
            try
            {
                // This keeps the name shown at load so that unchecking "새로운 레이어 생성" can restore
                // it. The layer name is editable only while that box is checked.
                layerafter = Layer_Name.Text;
                // The designer leaves this box unchecked, so this assignment raises no
                // CheckStateChanged and layerafter keeps the value just stored.
                this.Create_NewLayer.Checked = false;
                this.Layer_Name.ReadOnly = true;
                // Logging starts immediately by default.
                this.loging_start.Checked = true;
              

            }
            catch
            {
              
            }
        }

        private void Create_NewLayer_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.Create_NewLayer.Checked == true)
            {
                // With mode false the text box is also disabled, so checking this still leaves the
                // name untypeable.
                this.Layer_Name.ReadOnly = false;
            }
            else 
                {
                    // Unchecking discards the typed name and goes back to the name captured at
                    // load.
                    this.Layer_Name.Text = layerafter;
                    this.Layer_Name.ReadOnly = true;  
                }
        }
    }
}
