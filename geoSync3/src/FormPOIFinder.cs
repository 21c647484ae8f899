/*
 * Lets the user find a feature on the map's feature layers, either by prefix-matching a chosen
 * attribute field or by building a PNU prefix from cascading address combo boxes filled from
 * per-region CSV files. Both searches fill listViewPOIs with one item per match and keep the
 * IFeature in the item's Tag. menuItem1_Click reads that Tag to copy the shape into an in-memory
 * feature class, center and scale the map on its bounding box and draw a highlight. pnu_filename
 * links the address handlers: Select_Cido sets it, and Select_CiGunGu, Select_UbMD and
 * BT_ADDSEARCH_Click reopen that CSV. The outcome goes back through DialogResult and Form1's
 * static fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Drawing;
using System.Windows.Forms;


using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;

using NorteZa.Carto.Render;

namespace geoSync3
{
    /// <summary>
    /// Summary description for FormPOIFinder.
    /// </summary>
    public class FormPOIFinder : Form
    {
        private TextBox textBoxKeyword;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label3;
        private ListView listViewPOIs;
        private ColumnHeader columnHeader1;
        private Label label1;
        private ComboBox CB_FieldList;

        private System.ComponentModel.IContainer components = null;
        private Panel panel2;
        private Button btn_StartSearch;
        /// <summary>
        /// Map whose layers are searched and whose view is moved. Only the MapControl constructor
        /// assigns it, so with the parameterless constructor it stays null while the layer-walking
        /// handlers dereference it.
        /// </summary>
        public MapControl _mapControl = null;
        /// <summary>
        /// Set to true by RB_Direct_Search and to false by RB_Search_Search.
        /// </summary>
        bool search_style = true;

        private ComboBox CB_SiDo;
        private ComboBox CB_UbMD;
        private ComboBox CB_SiGunGu;
        private CheckBox CK_Mountain;
        private ComboBox CB_Ri;
        private Button BT_ADDSEARCH;
        private TextBox TB_JIBearn_S;
        private Label label4;
        private TextBox TB_JIBearn_F;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private RadioButton JibearnSearch;
        private RadioButton AttributeSearch;
        /// <summary>
        /// Base name of the region CSV picked through CB_SiDo, set by Select_Cido. It stays empty
        /// until a region is chosen, and BT_ADDSEARCH_Click checks for that before opening the
        /// file.
        /// </summary>
        string pnu_filename = "";
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;

        /// <summary>
        /// Builds the controls and sets Form1.xysearch_sw, but leaves _mapControl null and CB_SiDo
        /// empty.
        /// </summary>
        public FormPOIFinder()
        {
            InitializeComponent();

            Form1.xysearch_sw = true;

        }
        /// <summary>
        /// Starts the form in address mode: the address controls are enabled, the attribute
        /// controls are disabled, and CB_SiDo is filled.
        /// </summary>
        public FormPOIFinder(MapControl mapControl)
        {
            InitializeComponent();

            _mapControl = mapControl;

            CB_SiDo.Enabled = true;
            CB_SiGunGu.Enabled = true;
            CB_UbMD.Enabled = true;
            CB_Ri.Enabled = true;
            CK_Mountain.Enabled = true;
            TB_JIBearn_F.Enabled = true;
            TB_JIBearn_S.Enabled = true;
            BT_ADDSEARCH.Enabled = true;
            label5.Enabled = true;
            label6.Enabled = true;
            label7.Enabled = true;
            label8.Enabled = true;
            label4.Enabled = true;

            CB_FieldList.Enabled = false;
            textBoxKeyword.Enabled = false;

            btn_StartSearch.Enabled = false;
            listViewPOIs.Enabled = true;
            label1.Enabled = false;
            label3.Enabled = false;

            // This runs after _mapControl is assigned because setting Checked raises
            // CheckedChanged, and Select_AddSearch then walks _mapControl's layers and may switch
            // the form to attribute search.
            this.JibearnSearch.Checked = true;

            // Fills CB_SiDo from the CSV file names. Picking an entry then cascades through
            // Select_Cido, Select_CiGunGu and Select_UbMD.
            InitComboBox();
        }

        /// <summary>
        /// Appends every field name of every feature layer to CB_FieldList, in layer order and then
        /// field order. btn_StartSearch_Click later skips the layers that lack the chosen name.
        /// </summary>
        public void GetFieldList()
        {
            //Get POI feature class
            IFeatureClass poiFeatureClass;

            for (int i = 0; i < _mapControl.Map.LayerCount; i++)
            {
                if (_mapControl.Map.GetLayer(i).Type == NorteZa.Carto.LayerType.FeatureLayer)
                {
                    IFeatureLayer thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(i);

                    poiFeatureClass = (IFeatureClass)thePOILayer.Class;

                    //Add POI field names to select component
                    int fieldCount = poiFeatureClass.Fields.FieldCount;
                    for (int j = 0; j < fieldCount; j++)
                    {
                        CB_FieldList.Items.Add(poiFeatureClass.Fields.GetField(j).Name);

                    }
                }
            }


        }

        private void textBoxKeyword_TextChanged(object sender, EventArgs e)
        {

        }

        private void Start_Search_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the selected search result on the map and asks whether to register it as the
        /// destination. The feature comes from the Tag that the two search handlers stored on the
        /// list item.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Does nothing, and the form stays open, unless the list has items and one is
            // selected.
            if (listViewPOIs.Items.Count > 0 && listViewPOIs.SelectedIndices.Count > 0)
            {
                Map _memoryMap = _mapControl.Map;

                    // Removes every layer named "POI". Walking from the top index down means
                    // removing layer i does not shift the indices still to be visited.
                    for (int i = _memoryMap.LayerCount - 1; i >= 0; i--)
                    {
                        if (_memoryMap.GetLayer(i).Name == "POI")
                        {
                            _memoryMap.RemoveAtLayer(i);
                        }
                    }

                    //Setup memory feature class
                    List<MemoryFeatureClassField> fields = new List<MemoryFeatureClassField>();

                    MemoryFeatureClassField field = new MemoryFeatureClassField();
                    field.FieldName = "id";
                    field.FieldType = MemoryFeatureClassFieldType.Int;
                    field.FieldLength = 4;
                    field.FieldDecimals = 0;
                    fields.Add(field);

                    field = new MemoryFeatureClassField();
                    field.FieldName = "name";
                    field.FieldType = MemoryFeatureClassFieldType.String;
                    field.FieldLength = 50;
                    field.FieldDecimals = 0;
                    fields.Add(field);

                    // The new in-memory class takes its geometry type from the selected feature's
                    // shape, so the copied shape and the centre point added later share that type.
                    IFeatureClass featureClass = new MemoryFeatureClassClass("POI", 10, ((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape.Type, fields);

                    IFeatureLayer theLayer = new FeatureLayerClass(featureClass);

                    IFeatureLayerSimpleRender theGeometricEffectRender = (IFeatureLayerSimpleRender)theLayer.Render;
                
                    // Index 1 is the "name" field defined above, so labels show the list item's
                    // text.
                    theLayer.LableFieldIndex = 1;

                    // These hold the bounding box of the selected shape. nav_x and nav_y are its
                    // minimum corner, and nav_x2 and nav_y2 are its maximum corner.
                    double nav_x = 0, nav_y = 0, nav_x2 = 0, nav_y2 = 0;

                    IFeature memFeature = null;

                    // The first memory feature gets id 1, the list text as its name, and a copy of
                    // the selected shape.
                    memFeature = featureClass.CreateFeature();
                    memFeature.SetValue(0, 1);
                    memFeature.SetValue(1, listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text);

                    IPoint[] points = null;
                    switch (((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape.Type)
                    {
                        case GeometryType.Polyline:

                            IPolyline theLine = (IPolyline)((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape;

                            memFeature.Shape = theLine;
                            memFeature.Save();

                            points = new PointClass[theLine.PointCount];

                            for (int i = 0; i < theLine.PointCount; i++)
                            {
                                IPoint thePoint = theLine.GetPoint(i);
                                points[i] = theLine.GetPoint(i);

                                // The first vertex seeds both corners, and later vertices only
                                // widen the box. For example, vertices (2,5), (8,1) and (4,9) give
                                // a minimum of (2,1) and a maximum of (8,9).
                                if (i == 0)
                                {
                                    nav_x = thePoint.X;
                                    nav_y = thePoint.Y;

                                    nav_x2 = thePoint.X;
                                    nav_y2 = thePoint.Y;
                                }
                                else
                                {
                                    if (thePoint.X < nav_x)
                                        nav_x = thePoint.X;
                                    if (thePoint.X > nav_x2)
                                        nav_x2 = thePoint.X;

                                    if (thePoint.Y < nav_y)
                                        nav_y = thePoint.Y;
                                    if (thePoint.Y > nav_y2)
                                        nav_y2 = thePoint.Y;
                                }
                            }
                            break;
                        case GeometryType.Polygon:
                            // Polygons are handled the same way as polylines: the vertices are
                            // copied into points for drawing, and the bounding box is widened
                            // vertex by vertex.
                            IPolygon thePoly = (IPolygon)((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape;

                            memFeature.Shape = thePoly;
                            memFeature.Save();

                            points = new PointClass[thePoly.PointCount];

                            for (int i = 0; i < thePoly.PointCount; i++)
                            {
                                IPoint thePoint = thePoly.GetPoint(i);
                                points[i] = thePoly.GetPoint(i);


                                if (i == 0)
                                {
                                    nav_x = thePoint.X;
                                    nav_y = thePoint.Y;

                                    nav_x2 = thePoint.X;
                                    nav_y2 = thePoint.Y;
                                }
                                else
                                {
                                    if (thePoint.X < nav_x)
                                        nav_x = thePoint.X;
                                    if (thePoint.X > nav_x2)
                                        nav_x2 = thePoint.X;

                                    if (thePoint.Y < nav_y)
                                        nav_y = thePoint.Y;
                                    if (thePoint.Y > nav_y2)
                                        nav_y2 = thePoint.Y;
                                }

                            }

                            break;
                        // For a point the box shrinks to that point, so both corners are equal.
                        case GeometryType.Point:
                            IPoint thePoint1 = (IPoint)((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape;
                            memFeature.Shape = thePoint1;
                            memFeature.Save();

                            nav_x = thePoint1.X;
                            nav_y = thePoint1.Y;
                            nav_x2 = thePoint1.X;
                            nav_y2 = thePoint1.Y;
                            break;
                        // Any other geometry type is cast to IPoint and handled like a point.
                        default:
                            IPoint thePoint2 = (IPoint)((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape;
                            memFeature.Shape = thePoint2;
                            memFeature.Save();
                            nav_x = thePoint2.X;
                            nav_y = thePoint2.Y;
                            nav_x2 = thePoint2.X;
                            nav_y2 = thePoint2.Y;
                            break;
                    }

                    // Form1.stop_sw is set here, before the user is asked anything, so it is set
                    // whichever answer is given.
                    Form1.stop_sw = true;

                    // The centre of the box is used both as the view centre and as the
                    // destination. For the box (2,1) to (8,9) it is (5,5).
                    IPoint cPoint = new PointClass();
                    cPoint.X = (nav_x2 + nav_x) / 2;
                    cPoint.Y = (nav_y2 + nav_y) / 2;


                    // A second memory feature, with id "0", marks the centre point under the same
                    // name.
                    memFeature = featureClass.CreateFeature();
                    memFeature.SetValue(0, "0");
                    memFeature.SetValue(1, listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text);
                    memFeature.Shape = cPoint;
                    memFeature.Save();

                    double rate = 1;

                    // A point gives a zero-size box, so rate stays 1 and the map scale is
                    // unchanged.
                    if (nav_x2 != nav_x || nav_y2 != nav_y)
                    {
                        // The longer side of the box decides the scale factor, so the whole shape
                        // fits on that axis.
                        if (Math.Abs(nav_x2 - nav_x) > Math.Abs(nav_y2 - nav_y))
                        {
                            // The shape's width plus the map width of 64 screen pixels, divided by
                            // Map.Envelope's width. For example, a shape 1000 units wide, 64
                            // pixels equal to 200 units and an envelope 12000 units wide give 1200
                            // / 12000 = 0.1, so MapScale is multiplied by 0.1.
                            rate = (nav_x2 - nav_x + Math.Abs(_mapControl.PointToMapPoint(64, 0).X - _mapControl.PointToMapPoint(0, 0).X))
                                    / (_mapControl.Map.Envelope.MaxX - _mapControl.Map.Envelope.MinX); //배경지도가 검색대상 라인에 좀 더 가까이 보이도록
                        }
                        else
                        {
                            rate = (nav_y2 - nav_y + Math.Abs(_mapControl.PointToMapPoint(0, 64).Y - _mapControl.PointToMapPoint(0, 0).Y))
                                    / (_mapControl.Map.Envelope.MaxY - _mapControl.Map.Envelope.MinY);//배경지도가 검색대상 라인에 좀 더 가까이 보이도록
                        }
                    }

                    // The centre is set before the scale change and the refresh, so that
                    // MapToScreen below uses the new view.
                    _mapControl.Map.CenterAt = cPoint;
                    _mapControl.Map.MapScale *= rate;//배경지도가 검색대상 라인에 좀 더 가까이 보이도록

                    _mapControl.MapRefresh();

                    // Screen position of the centre point in the refreshed view. The caption text
                    // is drawn from here.
                    Point sPoint = _mapControl.MapToScreen(cPoint.X, cPoint.Y);


                    Brush brush = new SolidBrush(Color.Red);
                    Pen pen = new Pen(Color.Red, 8);

                    // The overlay is drawn after MapRefresh. Lines and polygons reuse the vertices
                    // collected in points. Other geometry types get no overlay.
                    switch (((IFeature)(listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Tag)).Shape.Type)
                    {
                        case GeometryType.Polyline:
                            _mapControl.DrawLine(pen, points);
                            _mapControl.DrawString("←이곳이 " + listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text + " 입니다.", new Font(FontFamily.GenericSerif, 6, System.Drawing.FontStyle.Bold), new SolidBrush(Color.Blue), sPoint.X, sPoint.Y);
                            break;
                        case GeometryType.Point:
                            _mapControl.DrawPoint(pen, brush, nav_x, nav_y, 8);
                            _mapControl.DrawString("←이곳이 " + listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text + " 입니다.", new Font(FontFamily.GenericSerif, 6, System.Drawing.FontStyle.Bold), new SolidBrush(Color.Blue), sPoint.X, sPoint.Y);
                            break;
                        case GeometryType.Polygon:

                            _mapControl.DrawPolygon(pen, brush, points);
                            _mapControl.DrawString("←이곳이 " + listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text + " 입니다.", new Font(FontFamily.GenericSerif, 6, System.Drawing.FontStyle.Bold), new SolidBrush(Color.Blue), sPoint.X, sPoint.Y);

                            break;
                    }

                // The answer decides whether Form1's destination fields are filled.
                DialogResult result = MessageBox.Show("목적지로 등록 하시겠습니까?", "목적지 등록", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);


                if (result == DialogResult.Yes)
                {
                    // The destination is the centre point computed above, not the shape itself.
                    Form1.nav_X = cPoint.X;
                    Form1.nav_Y = cPoint.Y;
                    Form1.way_point_name = listViewPOIs.Items[listViewPOIs.SelectedIndices[0]].Text;
                    Form1.nav_style_XY = true;

                    Form1.nav_sw = true;
                }
                else
                {
                    Form1.nav_sw = false;
                }

                // OK is returned for both answers. Callers tell them apart through Form1.nav_sw.
                this.DialogResult = DialogResult.OK;


                Close();
            }
        }

        /// <summary>
        /// Leaves without touching Form1's fields and returns Cancel to the caller.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;

            Close();
        }

        private void RB_Direct_Search(object sender, EventArgs e)
        {
            search_style = true;
        }

        private void RB_Search_Search(object sender, EventArgs e)
        {
            search_style = false;
        }

        /// <summary>
        /// Attribute search: lists distinct values of the selected field that start with the
        /// keyword, across every feature layer that has that field.
        /// </summary>
        private void btn_StartSearch_Click(object sender, EventArgs e)
        {

            //결과값이 보이도록
            listViewPOIs.View = View.List;

            // An exception at any step ends the search and leaves the items already added in the
            // list.
            try
            {
                // The length check alone also rejects an empty string, because any text shorter
                // than two characters fails it.
                if (textBoxKeyword.Text.Length < 2 || textBoxKeyword.Text == "")
                {
                    MessageBox.Show("2 글자 이상 입력해야 합니다.");
                    return;
                }
                if (textBoxKeyword.Text != "")
                {
                    // The list is cleared once before the layer loop, so results from all layers
                    // build up in one list.
                    listViewPOIs.Items.Clear();
                    IFeature pFeature = null;
                    IFeatureCursor pCursor = null;
                    for (int c = 0; c < _mapControl.Map.LayerCount; c++)
                    {
                        if (_mapControl.Map.GetLayer(c).Type == NorteZa.Carto.LayerType.FeatureLayer)
                        {
                            IFeatureLayer thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(c);
                            thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(c);
                            IFeatureClass poiFeatureClass = (IFeatureClass)thePOILayer.Class;



                            //Field index if user does not select a field, then value = -1
                            int fieldIndex = CB_FieldList.SelectedIndex;

                            // This check sits inside the loop, so the prompt only appears once a
                            // feature layer is reached. With no feature layers, nothing happens at
                            // all.
                            if (fieldIndex == -1)
                            {
                                MessageBox.Show("필드를 선택해 주세요.");
                
                                return;
                            }

                            //Get selected field name
                            string selectedFieldName = CB_FieldList.SelectedItem.ToString();

                            // Layers that do not have the chosen field are skipped.
                            if (poiFeatureClass.Fields.FindField(selectedFieldName) == -1)
                            {
                                continue;
                            }

                            //Build search SQL
                            string strSQL = "";

                            // This is a prefix match with single quotes doubled. For example, the
                            // keyword O'Ne with field NAME gives: NAME like 'O''Ne%'.
                            strSQL = selectedFieldName + " like '" + textBoxKeyword.Text.Replace("'", "''") + "%'";

                            //Get features
                            pCursor = CSearch.GetFeatureCursor(_mapControl, c, strSQL);

                    

                            pFeature = pCursor.Next();

                            if (pFeature != null)
                            {
                                while (pFeature != null)
                                {
                                    bool sw = false;

                                    // The text of the list item is the matched field's value,
                                    // turned into a string.
                                    string aa = pFeature.GetValue(poiFeatureClass.Fields.FindField(selectedFieldName)).ToString();

                                    // This scans the list for the same text. Only the first
                                    // feature seen with a given value is listed, so a later
                                    // layer's match with that text is dropped.
                                    for (int i = 0; i < listViewPOIs.Items.Count; i++)
                                    {

                                        if (listViewPOIs.Items[i].Text == aa)
                                        {
                                            sw = true;
                                            break;
                                        }

                                    }

                                    if (!sw)
                                    {//필드가 많을경우 대응하기 위해

                                        //Add to ListView
                                        ListViewItem aItem = new ListViewItem(aa);
                                        // menuItem1_Click reads this Tag to get the feature's
                                        // shape.
                                        aItem.Tag = pFeature;

                                        listViewPOIs.Items.Add(aItem);
                                    }

                                    pFeature = pCursor.Next();

                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
 
        /// <summary>
        /// Switches the form to attribute search and reloads CB_FieldList. It is wired to
        /// CheckedChanged, which fires when Checked turns false as well as true.
        /// </summary>
        private void Select_AttributeSearch(object sender, EventArgs e)
        {
            GetFieldList();

            CB_SiDo.Enabled = false;
            CB_SiGunGu.Enabled = false;
            CB_UbMD.Enabled = false;
            CB_Ri.Enabled = false;
            CK_Mountain.Enabled = false;
            TB_JIBearn_F.Enabled = false;
            TB_JIBearn_S.Enabled = false;
            BT_ADDSEARCH.Enabled = false;
            label5.Enabled = false;
            label6.Enabled = false;
            label7.Enabled = false;
            label8.Enabled = false;
            label4.Enabled = false;

            CB_FieldList.Enabled = true;
            textBoxKeyword.Enabled = true;

            btn_StartSearch.Enabled = true;
            listViewPOIs.Enabled = true;
            label1.Enabled = true;
            label3.Enabled = true;

        }

        /// <summary>
        /// Switches the form to address search if some feature layer has a field named exactly
        /// "PNU". Otherwise it falls back to attribute search. This is also wired to
        /// CheckedChanged.
        /// </summary>
        private void Select_AddSearch(object sender, EventArgs e)
        {
            int fieldCount = 0;
            IFeatureClass poiFeatureClass;
            int j = 0;
            bool pnucheck = false;

            for (int i = 0; i < _mapControl.Map.LayerCount; i++)
            {
                if (_mapControl.Map.GetLayer(i).Type == NorteZa.Carto.LayerType.FeatureLayer)
                {
                    IFeatureLayer thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(i);

                    poiFeatureClass = (IFeatureClass)thePOILayer.Class;


                    fieldCount = poiFeatureClass.Fields.FieldCount;

                    // j is declared outside the loop so that the check after the loops can tell
                    // whether the search broke out early.
                    for (j = 0; j < fieldCount; j++)
                    {
                        if (poiFeatureClass.Fields.GetField(j).Name == "PNU")
                        {
                            pnucheck = true;
                            break;
                        }
                    }
                    // This leaves the layer loop at the first layer with PNU, and j keeps that
                    // field's index, which is less than fieldCount.
                    if (pnucheck)
                    {
                        break;
                    }
                }
            }
            // This is true only if no break happened. For example, if the last feature layer has 3
            // fields and none is PNU, j ends at 3, which equals 3. With no feature layers at all,
            // both values are 0.
            if (j == fieldCount)
            {
                MessageBox.Show("주소로 찾을 수 있는 레이어가 없습니다. 속성으로 검색을 이용해 주세요");

                // Setting this raises CheckedChanged on AttributeSearch, and on JibearnSearch as
                // it unchecks, so the mode handlers run again.
                this.AttributeSearch.Checked = true;
                GetFieldList();
                CB_SiDo.Enabled = false;
                CB_SiGunGu.Enabled = false;
                CB_UbMD.Enabled = false;
                CB_Ri.Enabled = false;
                CK_Mountain.Enabled = false;
                TB_JIBearn_F.Enabled = false;
                TB_JIBearn_S.Enabled = false;
                BT_ADDSEARCH.Enabled = false;
                label5.Enabled = false;
                label6.Enabled = false;
                label7.Enabled = false;
                label8.Enabled = false;
                label4.Enabled = false;

                CB_FieldList.Enabled = true;
                textBoxKeyword.Enabled = true;

                btn_StartSearch.Enabled = true;
                listViewPOIs.Enabled = true;
                label1.Enabled = true;
                label3.Enabled = true;
            }
            else
            {
                // A PNU layer exists, so the address controls stay active and the attribute
                // controls stay disabled.
                CB_SiDo.Enabled = true;
                CB_SiGunGu.Enabled = true;
                CB_UbMD.Enabled = true;
                CB_Ri.Enabled = true;
                CK_Mountain.Enabled = true;
                TB_JIBearn_F.Enabled = true;
                TB_JIBearn_S.Enabled = true;
                BT_ADDSEARCH.Enabled = true;
                label5.Enabled = true;
                label6.Enabled = true;
                label7.Enabled = true;
                label8.Enabled = true;
                label4.Enabled = true;

                CB_FieldList.Enabled = false;
                textBoxKeyword.Enabled = false;

                btn_StartSearch.Enabled = false;
                listViewPOIs.Enabled = true;
                label1.Enabled = false;
                label3.Enabled = false;


            }

        }

        /// <summary>
        /// Adds one CB_SiDo entry for each file in the hard-coded PNU directory, in the order
        /// Directory.GetFiles returns them.
        /// </summary>
        private void InitComboBox()
        {
            
            string[] filePointArray = Directory.GetFiles("\\Program Files\\\\geoSync3\\\\system\\\\PNU");

            for (int i = 0; i < filePointArray.Length; i++)
            {
                string str = filePointArray[i];


                string filename = Path.GetFileNameWithoutExtension(str);

                string pah = "";

                // This mapping must match the reverse mapping in Select_Cido. A file name not
                // listed here adds an empty item.
                switch (filename)
                {
                    case "CHUNGCHUNGBOOKDO":
                        pah = "충청북도";
                        break;
                    case "CHUNGCHUNGNAMDO":
                        pah = "충청남도";
                        break;
                    case "DAEGU":
                        pah = "대구광역시";
                        break;
                    case "DAEJUN":
                        pah = "대전광역시";
                        break;
                    case "INCHON":
                        pah = "인천광역시";
                        break;
                    case "JEJU":
                        pah = "제주특별자치도";
                        break;
                    case "JUNLABUKDO":
                        pah = "전라북도";
                        break;
                    case "JUNLANAMDO":
                        pah = "전라남도";
                        break;
                    case "KANGWON":
                        pah = "강원도";
                        break;
                    case "KWANGJU":
                        pah = "광주광역시";
                        break;
                    case "KYUNGKI":
                        pah = "경기도";
                        break;
                    case "KYUNGSANGBOOKDO":
                        pah = "경상북도";
                        break;
                    case "KYUNGSANGNAMDO":
                        pah = "경상남도";
                        break;
                    case "PUSAN":
                        pah = "부산광역시";
                        break;
                    case "SEOUL":
                        pah = "서울특별시";
                        break;
                    case "ULSAN":
                        pah = "울산광역시";
                        break;

                }

                CB_SiDo.Items.Add(pah);
            }
        }

        /// <summary>
        /// Records the region's CSV name in pnu_filename and lists the distinct column-2 values of
        /// that file in CB_SiGunGu.
        /// </summary>
        private void Select_Cido(object sender, EventArgs e)
        {
            // Only CB_SiGunGu is cleared here. CB_UbMD and CB_Ri keep their items until their own
            // parent combo changes.
            CB_SiGunGu.Items.Clear();

            // A display name not listed here leaves pnu_filename at its previous value.
            switch (CB_SiDo.SelectedItem.ToString())
            {
                case "충청북도":
                    pnu_filename = "CHUNGCHUNGBOOKDO";
                    break;
                case "충청남도":
                    pnu_filename = "CHUNGCHUNGNAMDO";
                    break;
                case "대구광역시":
                    pnu_filename = "DAEGU";
                    break;
                case "대전광역시":
                    pnu_filename = "DAEJUN";
                    break;
                case "인천광역시":
                    pnu_filename = "INCHON";
                    break;
                case "제주특별자치도":
                    pnu_filename = "JEJU";
                    break;
                case "전라북도":
                    pnu_filename = "JUNLABUKDO";
                    break;
                case "전라남도":
                    pnu_filename = "JUNLANAMDO";
                    break;
                case "강원도":
                    pnu_filename = "KANGWON";
                    break;
                case "광주광역시":
                    pnu_filename = "KWANGJU";
                    break;
                case "경기도":
                    pnu_filename = "KYUNGKI";
                    break;
                case "경상북도":
                    pnu_filename = "KYUNGSANGBOOKDO";
                    break;
                case "경상남도":
                    pnu_filename = "KYUNGSANGNAMDO";
                    break;
                case "부산광역시":
                    pnu_filename = "PUSAN";
                    break;
                case "서울특별시":
                    pnu_filename = "SEOUL";
                    break;
                case "울산광역시":
                    pnu_filename = "ULSAN";
                    break;

            }

            FileStream fs = new FileStream("\\Program Files\\\\geoSync3\\\\system\\\\PNU\\\\" + pnu_filename + ".csv", FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs, Encoding.Default);

            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            string line = "";
            string SIDO, SIGNGU;
            string SIGNGU_Before = "";
            while (reader.Peek() > -1)
            {
                line = reader.ReadLine();

                //"충청북도,10,충청북도,"
                string[] Sino = line.Split(',');

                // Each line needs at least three comma-separated columns, and column 2 is the
                // value listed in CB_SiGunGu.
                SIGNGU = Sino[2];

                // Repeats are only dropped when they are adjacent. Column-2 values A, A, B, A add
                // A, B, A, so the file must be grouped by this column.
                if (SIGNGU == SIGNGU_Before)
                {
                    continue;
                }

                CB_SiGunGu.Items.Add(SIGNGU);
            
                SIGNGU_Before = SIGNGU;
            }
            // Both the stream and the reader are closed only on this path, after the whole file
            // has been read.
            fs.Close();
            reader.Close();
        }

        /// <summary>
        /// Lists, in CB_UbMD, the column-3 values of the lines whose column 2 equals the selected
        /// CB_SiGunGu item.
        /// </summary>
        private void Select_CiGunGu(object sender, EventArgs e)
        {
            CB_UbMD.Items.Clear();
            FileStream fs = new FileStream("\\Program Files\\\\geoSync3\\\\system\\\\PNU\\\\" + pnu_filename + ".csv", FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs, Encoding.Default);

            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            string line = "";
            string SIDO, SIGNGU, UMD, RI;
            string SIGNGU_Before = "";
            string UMD_Before = "";
            while (reader.Peek() > -1)
            {
                line = reader.ReadLine();

                string[] Sino = line.Split(',');

                SIGNGU = Sino[2];
                UMD = Sino[3];

                // Lines for other column-2 values are skipped and do not reset UMD_Before.
                if (CB_SiGunGu.SelectedItem.ToString() == SIGNGU)
                {

                    // A value is dropped only when it repeats the previous matching line, so each
                    // run of equal values adds one item.
                    if (UMD == UMD_Before)
                    {
                        continue;
                    }
                    else if (UMD != UMD_Before)
                    {
                        CB_UbMD.Items.Add(UMD);
                    }
                    UMD_Before = UMD;
                    SIGNGU_Before = SIGNGU;
                }
            }
            fs.Close();
            reader.Close();
        }

        /// <summary>
        /// Lists, in CB_Ri, the column-4 values of the lines whose column 3 equals the selected
        /// CB_UbMD item. Each line needs at least five columns.
        /// </summary>
        private void Select_UbMD(object sender, EventArgs e)
        {
            CB_Ri.Items.Clear();
            FileStream fs = new FileStream("\\Program Files\\\\geoSync3\\\\system\\\\PNU\\\\" + pnu_filename + ".csv", FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs, Encoding.Default);

            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            string line = "";
            string SIDO, SIGNGU, UMD, RI;
            string SIGNGU_Before = "";
            string UMD_Before = "";
            while (reader.Peek() > -1)
            {
                line = reader.ReadLine();

                //"충청북도,10,충청북도,"
                string[] Sino = line.Split(',');

                UMD = Sino[3];
                RI = Sino[4];

                if (CB_UbMD.SelectedItem.ToString() == UMD)
                {
                    if (RI == UMD_Before)
                    {
                        continue;
                    }
                    else if (RI != UMD_Before)
                    {
                        // An empty column 4 adds nothing, but it still becomes the previous value
                        // used for the next comparison.
                        if (RI == "")
                        {

                        }
                        else
                            CB_Ri.Items.Add(RI);
                    }
                    UMD_Before = RI;
                    SIGNGU_Before = UMD;
                }
            }
            fs.Close();
            reader.Close();
        }

        /// <summary>
        /// Address search: builds a PNU prefix from the selected address line plus the lot numbers,
        /// then lists matching features from the layers that have both PNU and Jibun fields.
        /// </summary>
        private void BT_ADDSEARCH_Click(object sender, EventArgs e)
        {
            Boolean SW = false;
            //결과값이 보이도록
            listViewPOIs.View = View.Details;

            // A combo with no selection becomes an empty string. For example, no CB_Ri choice
            // gives "A,B,C," with a trailing comma. This text is matched as a substring of the CSV
            // lines.
            string findtxt = (CB_SiDo.SelectedItem ?? "").ToString() + "," + (CB_SiGunGu.SelectedItem ?? "").ToString() + "," + (CB_UbMD.SelectedItem ?? "").ToString() + "," + (CB_Ri.SelectedItem ?? "").ToString();

            // pnu_filename is empty until Select_Cido has mapped a region name.
            if (pnu_filename == "")
            {
                MessageBox.Show("시/도를 선택해 주세요.");
                return;
            }

            FileStream fs = new FileStream("\\Program Files\\\\geoSync3\\\\system\\\\PNU\\\\" + pnu_filename + ".csv", FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs, Encoding.Default);

            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            string line = "";
            string SIDO, SIGNGU, UMD, RI;
            string[] xx={""};

            // Every line is read, so the last line containing findtxt wins. If none matches, xx
            // stays {""} and the prefix begins with an empty first column.
            while (reader.Peek() > -1)
            {
                line = reader.ReadLine();

                //"충청북도,10,충청북도,"

                if (-1 != line.IndexOf(findtxt))
                {
                    xx = line.Split(',');
                }
            }

            string mountain;
            // The CK_Mountain checkbox adds one digit to the prefix: "2" when checked and "1"
            // otherwise.
            if (CK_Mountain.Checked)
                mountain = "2";
            else
                mountain = "1";

            // Left-pads each number to four digits. "12" becomes "0012". Text of four or more
            // characters, such as "12345", gets a negative padCount and is left as it is.
            string mainNumber = TB_JIBearn_F.Text;
            int padCount = 4 - mainNumber.Length;
            for (int k = 0; k < padCount; k++)
                mainNumber = "0" + mainNumber;

            string subNumber = TB_JIBearn_S.Text;
            padCount = 4 - subNumber.Length;
            for (int k = 0; k < padCount; k++)
                subNumber = "0" + subNumber;

            // First CSV column, mountain digit, main number, then sub number. For example, 1111,
            // unchecked, 12 and 3 give 1111100120003.
            string pnuPrefix = xx[0] + mountain + mainNumber + subNumber;

            try
            {
                listViewPOIs.Items.Clear();
                IFeature pFeature = null;
                IFeatureCursor pCursor = null;
                for (int c = 0; c < _mapControl.Map.LayerCount; c++)
                {
                    if (_mapControl.Map.GetLayer(c).Type == NorteZa.Carto.LayerType.FeatureLayer)
                    {
                        IFeatureLayer thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(c);
                        thePOILayer = (IFeatureLayer)_mapControl.Map.GetLayer(c);
                        IFeatureClass poiFeatureClass = (IFeatureClass)thePOILayer.Class;

                        string selectedFieldName = "PNU";

                        // Layers without both the PNU and Jibun fields are skipped.
                        if (poiFeatureClass.Fields.FindField(selectedFieldName) == -1 || poiFeatureClass.Fields.FindField("Jibun") == -1)
                        {
                            // Layers missing either field are skipped, because PNU is queried and
                            // Jibun supplies the listed text.
                            continue;
                        }

                        //Build search SQL
                        string strSQL = "";

                        // This is a prefix match on PNU, so every feature whose PNU starts with
                        // pnuPrefix is returned.
                        strSQL = selectedFieldName + " like '" + pnuPrefix.Replace("'", "''") + "%'";

                        //Get features
                        pCursor = CSearch.GetFeatureCursor(_mapControl, c, strSQL);



                        pFeature = pCursor.Next();

                        if (pFeature != null)
                        {
                            // SW becomes true as soon as any layer's cursor returns a feature. It
                            // drives the no-result message below.
                            SW = true;
                            while (pFeature != null)
                            {
                                bool sw = false;

                                string aa = pFeature.GetValue(poiFeatureClass.Fields.FindField("Jibun")).ToString();

                                for (int i = 0; i < listViewPOIs.Items.Count; i++)
                                {

                                    if (listViewPOIs.Items[i].Text == aa)
                                    {
                                        sw = true;
                                        break;
                                    }

                                }

                                if (!sw)
                                {//필드가 많을경우 대응하기 위해
                                    // The list text is the selected address names joined by
                                    // spaces, followed by the feature's Jibun value.
                                    aa = (CB_SiDo.SelectedItem ?? "").ToString() + " " + (CB_SiGunGu.SelectedItem ?? "").ToString() + " " + (CB_UbMD.SelectedItem ?? "").ToString() + " " + (CB_Ri.SelectedItem ?? "").ToString() + " " + aa;
                                    //Add to ListView
                                    ListViewItem aItem = new ListViewItem(aa);
                                    aItem.Tag = pFeature;


                                    listViewPOIs.Items.Add(aItem);
                                }

                                pFeature = pCursor.Next();

                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }

            // This message appears when no layer returned a feature, including when an exception
            // ended the search before the first match.
            if (!SW)
            {
                MessageBox.Show("검색한 주소가 없습니다");

            }
        }

        /// <summary>
        /// Disposes the designer container, if one exists, before the base form releases its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and places all of them in panel2, which fills the form, with
        /// listViewPOIs docked along the bottom. It wires the menus, both search buttons, the
        /// CB_SiDo, CB_SiGunGu and CB_UbMD selection cascade, and both radio buttons'
        /// CheckedChanged. CB_Ri has no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxKeyword = new TextBox();
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.label3 = new Label();
            this.panel2 = new Panel();
            this.btn_StartSearch = new Button();
            this.label1 = new Label();
            this.CB_FieldList = new ComboBox();
            this.listViewPOIs = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.CB_SiDo = new ComboBox();
            this.CB_SiGunGu = new ComboBox();
            this.CB_UbMD = new ComboBox();
            this.CB_Ri = new ComboBox();
            this.CK_Mountain = new CheckBox();
            this.TB_JIBearn_F = new TextBox();
            this.label4 = new Label();
            this.TB_JIBearn_S = new TextBox();
            this.BT_ADDSEARCH = new Button();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.AttributeSearch = new RadioButton();
            this.JibearnSearch = new RadioButton();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxKeyword
            // 
            this.textBoxKeyword.Location = new System.Drawing.Point(75, 50);
            this.textBoxKeyword.Name = "textBoxKeyword";
            this.textBoxKeyword.Size = new System.Drawing.Size(109, 21);
            this.textBoxKeyword.TabIndex = 6;
            this.textBoxKeyword.TextChanged += new System.EventHandler(this.textBoxKeyword_TextChanged);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "찾기";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "돌아가기";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(14, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 19);
            this.label3.Text = "검색어 :";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.CB_SiDo);
            this.panel2.Controls.Add(this.CB_SiGunGu);
            this.panel2.Controls.Add(this.CB_UbMD);
            this.panel2.Controls.Add(this.CB_Ri);
            this.panel2.Controls.Add(this.JibearnSearch);
            this.panel2.Controls.Add(this.AttributeSearch);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.BT_ADDSEARCH);
            this.panel2.Controls.Add(this.TB_JIBearn_S);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.TB_JIBearn_F);
            this.panel2.Controls.Add(this.CK_Mountain);
            this.panel2.Controls.Add(this.btn_StartSearch);
            this.panel2.Controls.Add(this.textBoxKeyword);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.CB_FieldList);
            this.panel2.Controls.Add(this.listViewPOIs);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 294);
            // 
            // btn_StartSearch
            // 
            this.btn_StartSearch.Location = new System.Drawing.Point(192, 50);
            this.btn_StartSearch.Name = "btn_StartSearch";
            this.btn_StartSearch.Size = new System.Drawing.Size(45, 21);
            this.btn_StartSearch.TabIndex = 9;
            this.btn_StartSearch.Text = "검색";
            this.btn_StartSearch.Click += new System.EventHandler(this.btn_StartSearch_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 18);
            this.label1.Text = "필드선택 :";
            // 
            // CB_FieldList
            // 
            this.CB_FieldList.Location = new System.Drawing.Point(75, 26);
            this.CB_FieldList.Name = "CB_FieldList";
            this.CB_FieldList.Size = new System.Drawing.Size(162, 22);
            this.CB_FieldList.TabIndex = 1;
            // 
            // listViewPOIs
            // 
            this.listViewPOIs.Columns.Add(this.columnHeader1);
            this.listViewPOIs.Dock = DockStyle.Bottom;
            this.listViewPOIs.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.listViewPOIs.FullRowSelect = true;
            this.listViewPOIs.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewPOIs.Location = new System.Drawing.Point(0, 211);
            this.listViewPOIs.Name = "listViewPOIs";
            this.listViewPOIs.Size = new System.Drawing.Size(240, 83);
            this.listViewPOIs.TabIndex = 0;
            this.listViewPOIs.View = View.List;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ColumnHeader";
            this.columnHeader1.Width = 300;
            // 
            // CB_SiDo
            // 
            this.CB_SiDo.Location = new System.Drawing.Point(69, 85);
            this.CB_SiDo.Name = "CB_SiDo";
            this.CB_SiDo.Size = new System.Drawing.Size(168, 22);
            this.CB_SiDo.TabIndex = 12;
            this.CB_SiDo.SelectedIndexChanged += new System.EventHandler(this.Select_Cido);
            // 
            // CB_SiGunGu
            // 
            this.CB_SiGunGu.Location = new System.Drawing.Point(69, 110);
            this.CB_SiGunGu.Name = "CB_SiGunGu";
            this.CB_SiGunGu.Size = new System.Drawing.Size(168, 22);
            this.CB_SiGunGu.TabIndex = 13;
            this.CB_SiGunGu.SelectedIndexChanged += new System.EventHandler(this.Select_CiGunGu);
            // 
            // CB_UbMD
            // 
            this.CB_UbMD.Location = new System.Drawing.Point(69, 135);
            this.CB_UbMD.Name = "CB_UbMD";
            this.CB_UbMD.Size = new System.Drawing.Size(168, 22);
            this.CB_UbMD.TabIndex = 14;
            this.CB_UbMD.SelectedIndexChanged += new System.EventHandler(this.Select_UbMD);
            // 
            // CB_Ri
            // 
            this.CB_Ri.Location = new System.Drawing.Point(69, 160);
            this.CB_Ri.Name = "CB_Ri";
            this.CB_Ri.Size = new System.Drawing.Size(167, 22);
            this.CB_Ri.TabIndex = 15;
            // 
            // CK_Mountain
            // 
            this.CK_Mountain.Location = new System.Drawing.Point(14, 184);
            this.CK_Mountain.Name = "CK_Mountain";
            this.CK_Mountain.Size = new System.Drawing.Size(49, 20);
            this.CK_Mountain.TabIndex = 16;
            this.CK_Mountain.Text = "산";
            // 
            // TB_JIBearn_F
            // 
            this.TB_JIBearn_F.Location = new System.Drawing.Point(69, 184);
            this.TB_JIBearn_F.Name = "TB_JIBearn_F";
            this.TB_JIBearn_F.Size = new System.Drawing.Size(47, 21);
            this.TB_JIBearn_F.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(117, 185);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 18);
            this.label4.Text = "-";
            // 
            // TB_JIBearn_S
            // 
            this.TB_JIBearn_S.Location = new System.Drawing.Point(126, 184);
            this.TB_JIBearn_S.Name = "TB_JIBearn_S";
            this.TB_JIBearn_S.Size = new System.Drawing.Size(49, 21);
            this.TB_JIBearn_S.TabIndex = 21;
            // 
            // BT_ADDSEARCH
            // 
            this.BT_ADDSEARCH.Location = new System.Drawing.Point(181, 184);
            this.BT_ADDSEARCH.Name = "BT_ADDSEARCH";
            this.BT_ADDSEARCH.Size = new System.Drawing.Size(55, 21);
            this.BT_ADDSEARCH.TabIndex = 22;
            this.BT_ADDSEARCH.Text = "검색";
            this.BT_ADDSEARCH.Click += new System.EventHandler(this.BT_ADDSEARCH_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 19);
            this.label5.Text = "시/도 :";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 17);
            this.label6.Text = "시/군/구 :";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 137);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 17);
            this.label7.Text = "읍/면/동 :";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 162);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 17);
            this.label8.Text = "리 :";
            // 
            // AttributeSearch
            // 
            this.AttributeSearch.Location = new System.Drawing.Point(6, 1);
            this.AttributeSearch.Name = "AttributeSearch";
            this.AttributeSearch.Size = new System.Drawing.Size(111, 16);
            this.AttributeSearch.TabIndex = 31;
            this.AttributeSearch.Text = " 속성으로 검색";
            this.AttributeSearch.CheckedChanged += new System.EventHandler(this.Select_AttributeSearch);
            // 
            // JibearnSearch
            // 
            this.JibearnSearch.Location = new System.Drawing.Point(133, 1);
            this.JibearnSearch.Name = "JibearnSearch";
            this.JibearnSearch.Size = new System.Drawing.Size(101, 16);
            this.JibearnSearch.TabIndex = 32;
            this.JibearnSearch.Text = " 주소로 검색";
            this.JibearnSearch.CheckedChanged += new System.EventHandler(this.Select_AddSearch);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pictureBox1.Location = new System.Drawing.Point(0, 77);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(239, 1);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pictureBox2.Location = new System.Drawing.Point(1, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(239, 1);
            // 
            // FormPOIFinder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "FormPOIFinder";
            this.Text = "FIND Road & POI";
            this.WindowState = FormWindowState.Maximized;
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
