/*
 * Builds a rectangular line grid from two map clicks and then lets the user rotate the map in
 * fixed steps. OnMouseDown collects an upper-left corner, then a lower-right one that must lie
 * right of and below it, asking for confirmation each time. After the second point is accepted,
 * CreateGrid copies an empty polyline shapefile into the project folder and adds it as a layer. It
 * runs a SetGrid dialog, fills the layer with horizontal and vertical lines spaced by
 * Form1.gridinterval, and appends the file path to the project's .gsp file. It then shows a button
 * panel whose handlers rotate the map. State is shared with the rest of the program through Form1
 * statics: checkPoints, rotvalue, _pointMapAngleCenter, check_Grid and the panel controls.
 */
using System;
using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using NorteZa.Geometry;
using NorteZa.Carto;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using NorteZa.Driver;
using NorteZa.Driver.Shape;
using System.IO;
namespace geoSync3
{
    class GridRotation : ToolClass
    {
        private bool count = true;
        private MapControl _mapcontrol;
        protected Form _frm;
        protected Panel _pls;
        protected Button _bt1s, _bt2s, _bt3s, _bt4s, _Okeys;


        private System.Drawing.Image position = null;
        private double firstX = 0, firstY =0;
        private double g_dist = 0;
        private int debug = 0;

        private System.Drawing.Image locationimage = null;
        private List<IPoint> linepoint;
        private bool checkPO = false;


        /// <summary>
        /// Number of corner points the user has confirmed so far. At 1 the first corner is stored;
        /// at 2 the grid is built.
        /// </summary>
        private int DD = 0;
        /// <summary>
        /// Confirmed first click, the upper-left corner. CreateGrid takes the grid's left and top
        /// edges from it.
        /// </summary>
        private IPoint PO1 = new PointClass();
        /// <summary>
        /// Confirmed second click, the lower-right corner. CreateGrid takes the grid's right and
        /// bottom edges from it.
        /// </summary>
        private IPoint PO2 = new PointClass();
        //프로젝트 명
        string projectpath2 = null;

        public GridRotation(MapControl mapcontrol, Form frm)
        {
            _frm = frm;
            _mapcontrol = mapcontrol;
            projectpath2 = Form1.projectpath;
            
            linepoint = new List<IPoint>();

            // Each image is read fully into a MemoryStream before the Bitmap is built, so the
            // Bitmap keeps no handle on the file itself.
            locationimage = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\location.png")));
            position = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\position.bmp")));
        }


        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            IPoint ip = new PointClass();
            // The click's screen position is turned into map coordinates and then back to screen
            // coordinates. The marker is then drawn at the map point's pixel.
            ip = _mapcontrol.PointToMapPoint(e.X, e.Y);

            System.Drawing.Point sp = _mapcontrol.MapToScreen(ip.X, ip.Y);
            // The 30×30 marker is offset by 15 pixels on each axis so it is centred on the click.
            _mapcontrol.DrawImage(position, sp.X - 15, sp.Y - 15, 30, 30, Color.White);
            

            // Once the second corner has been accepted, Form1.checkPoints stays true, so later
            // clicks only draw the marker.
            if (!Form1.checkPoints)
            {
                if (DD < 3)
                {
                    string POname = null;
                    if (DD == 0)
                    {
                        POname = "좌 상단\n";

                    }
                    if (DD == 1)
                    {
                        POname = "우 하단\n";
                        // The flag is raised before the check below so a valid second click blocks
                        // further point picking. Both the failed-check path and the "No" answer
                        // clear it again.
                        Form1.checkPoints = true;
                        
                    }

                    IPoint newPO = _mapcontrol.PointToMapPoint(e.X, e.Y);
                    if (DD == 1)
                    {
                        // The second corner must have a larger X and a smaller Y than the first.
                        // For example, a first corner of (100, 500) accepts (300, 200) and rejects
                        // (50, 200) or (300, 600).
                        if (PO1.X < newPO.X && PO1.Y > newPO.Y)
                        {
                          

                        }
                        else
                        {
                            Form1.checkPoints = false;
                            MessageBox.Show("올바른 좌표가 아닙니다. 격자를 형성할 우 하단을 다시 선택해 주세요");
                            // Returning here leaves DD at 1, so the next click is treated as
                            // another attempt at the lower-right corner.
                            return;
                         
                        }
                        
                    }
                    DialogResult dr = MessageBox.Show(POname + "X :" + Convert.ToString(newPO.X) + ", Y :" + Convert.ToString(newPO.Y) + " 로 하시겠습니까?", "확인",
                              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes )
                    {
                        // DD only advances on "Yes". Declining leaves it unchanged, so the same
                        // corner is asked for again.
                        DD++;
                        if (DD == 1)
                        {
                            Form1.PO = newPO;
                            PO1 = newPO;
                            MessageBox.Show(" 격자를 형성할 우 하단을 선택해주세요");


                            
                        }
                        if (DD == 2)
                        {
                            PO2 = newPO;

                            // The grid is built as soon as the second corner is confirmed, inside
                            // this mouse handler.
                            CreateGrid();
                        }
                        
                       
                    }
                    else
                    {
                        Form1.checkPoints = false;
                        checkPO = false;
                        _mapcontrol.MapRefresh();
                    }
                }
            }
           


        }

        public void CreateGrid()
        {
            bool isExists;
            try
            {
                // Any grid files left from an earlier run are removed first. Errors are swallowed,
                // so a file that cannot be deleted is simply left in place.
                isExists = System.IO.File.Exists("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
                if (isExists)
                {
                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shx");
                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.dbf");
                   
                }
            }
            catch
            {

            }




            IEnvelope envelope = _mapcontrol.Map.FullEnvelope;

          
           // The grid's edges come from the two confirmed corners: left and top from PO1, right
           // and bottom from PO2.
           double right = PO2.X;
           double top = PO1.Y;
           double left = PO1.X;
           double bottom = PO2.Y;


            

            FileInfo create = new FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty_polyline.shp");
            // FileInfo.CopyTo without an overwrite flag throws if the target exists. The deletion
            // above is what lets these copies succeed on a repeat run.
            create.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
            create = new FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty_polyline.shx");
            create.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shx");
            create = new FileInfo("\\Program Files\\\\geoSync3\\\\maps\\\\empty_polyline.dbf");
            create.CopyTo("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.dbf");


            //레이어 스케일 오류가 있어서 한 번 줌인을 실행시킨 뒤 진행해야 함
            ICommand zoomIn = new CommandZoomIn(2);
            zoomIn.OnCreate(_mapcontrol);
            zoomIn.OnClick();

            IDataFactory m_factory = new ShapeDataFactory("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\maps\\\\");
            IFeatureClass m_pFeatureClass = (IFeatureClass)m_factory.Open("empty_polyline.shp", true);
            IFeatureLayer m_pFeatureLayer = new FeatureLayerClass(m_pFeatureClass);

            string Path = "\\My Documents\\\\My Project\\\\";

            m_factory = new ShapeDataFactory(Path);
            string filea = "";
            filea = projectpath2 + "_GridPolyline.shp";

            // The project-folder copy, not the template, is what gets added to the map and edited
            // below.
            m_pFeatureClass = (IFeatureClass)m_factory.Open(filea, true);
            m_pFeatureLayer = new FeatureLayerClass(m_pFeatureClass);


            Form1.managermode = false;
            // The new layer must be on the map before the search loop below, which finds it by its
            // caption.
            _mapcontrol.Map.AddLayer(m_pFeatureLayer);


                //격자 만들어주기

                //레이어 검색할 때 가장 첫번째 모두 결과 담을 변수 
                 int gridLayerIndex = 0;
                //레이어 검색할 때 결과값  담을 변수 int형
                int temp = 0;
                //레이어 검색할 때 결과값  담을 변수 String형
                string layerCaption;
                // Finds the first layer whose caption contains "GridPolyline". gridLayerIndex keeps
                // its index, so a later GetLayer(gridLayerIndex) reads the same layer. If none
                // matches, gridLayerIndex stays 0.
                for (; temp < _mapcontrol.Map.LayerCount; temp++)
                {
                    if (_mapcontrol.Map.GetLayer(temp).Type != LayerType.FeatureLayer)
                        continue;
                    IFeatureLayer layer = (IFeatureLayer)_mapcontrol.Map.GetLayer(temp);

                    layerCaption = layer.Caption;
                    //GridPolyline 레이어를 찾아서 nowma에 임시로 담기
                    if (layerCaption.IndexOf("GridPolyline") != -1)
                    {
                   
                        gridLayerIndex = temp;
                        // The SetGrid dialog is modal, so execution waits here until it closes. If
                        // it closes with checkGrid false, the new layer and its three files are
                        // removed and no lines are drawn.
                        SetGrid grid = new SetGrid(layer);
                        grid.ShowDialog();
                        if (!grid.checkGrid)
                        {

                            try
                            {
                                isExists = System.IO.File.Exists("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
                                if (isExists)
                                {

                                    // The layer is removed by its index before its files are
                                    // deleted.
                                    _mapcontrol.Map.RemoveAtLayer(temp);
                                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
                                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shx");
                                    System.IO.File.Delete("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.dbf");

                                  
                                }
                            }
                            catch
                            {

                            }

                            return;
                        }
                        break;
                    }
                }
                // FileMode.Append adds the grid shapefile path as a new line at the end of the
                // project's .gsp file, creating the file if it is absent.
                FileStream fileStream = new FileStream("\\My Documents\\\\My Project\\\\" + Form1.project_filename + ".gsp", FileMode.Append, FileAccess.Write);
                StreamWriter wr = new StreamWriter(fileStream, System.Text.Encoding.UTF8);
                wr.WriteLine("\\My Documents\\\\My Project\\\\" + projectpath2 + "_GridPolyline.shp");
                wr.Flush();
                wr.Close();
                fileStream.Close();

                // This reads the same layer that the search loop matched.
                IFeatureLayer layer2 = (IFeatureLayer)_mapcontrol.Map.GetLayer(gridLayerIndex);
                //가져온 레이어를 클래스로 변환 
                m_pFeatureClass = (IFeatureClass)layer2.Class;
                //이것을 시작하지 않으면 에러 
                m_pFeatureClass.BeginEdit();
                // The same interval sets both the row height and the column width, so the cells
                // are square in map units.
                double tempHeight = Form1.gridinterval;
                double tempCur = top;
                

                IPointCollection pline = new PolylineClass();

                double tempTopTop, tempLEFT;
                // Rows are drawn from top downward, one interval at a time, until the current line
                // falls below bottom. For example, with top 100, bottom 75 and interval 10, lines
                // are drawn at 100, 90, 80 and 70, and the loop stops once it reaches 70.
                while (true)
                {
                    IFeature feature;
                    IPointCollection pline2 = new PolylineClass();
                    IPoint m_ptNew2 = new PointClass();
                    feature = m_pFeatureClass.CreateFeature();
                    m_ptNew2.X = left;
                    m_ptNew2.Y = tempCur;
                    pline2.AddPoint(m_ptNew2);
                    IPoint m_ptNew3 = new PointClass();
                    m_ptNew3.X = right;
                    m_ptNew3.Y = tempCur;
                    pline2.AddPoint(m_ptNew3);
                    feature.Shape = pline2;
                    feature.Save();

                    pline2 = new PolylineClass();
                    feature = m_pFeatureClass.CreateFeature();
                    // The next row line lies one interval below the current one, and it becomes
                    // the starting line of the next pass.
                    tempTopTop = tempCur - tempHeight;
                    m_ptNew2.X = left;
                    m_ptNew2.Y = tempTopTop;
                    pline2.AddPoint(m_ptNew2);

                    m_ptNew2 = new PointClass();
                    m_ptNew2.X = right;
                    m_ptNew2.Y = tempTopTop;
                    pline2.AddPoint(m_ptNew2);


                    feature.Shape = pline2;
                    feature.Save();
                    tempCur = tempTopTop;


                    

                        // The check comes after drawing, so the last row line drawn lies at or
                        // below bottom.
                        if (bottom > tempCur)
                        {
                            break;
                        }
                    
                }



                tempLEFT = left;
                double tempXCur;
                 // Columns are drawn from left rightward in the same way until the current line
                 // passes right. For example, with left 0, right 25 and interval 10, lines are
                 // drawn at 0, 10, 20 and 30.
                 while(true)
                 {


                    IFeature featur;

                    IPointCollection tempppline = new PolylineClass();


                    IPoint tempm_pt = new PointClass();
                    featur = m_pFeatureClass.CreateFeature();
                    tempm_pt.X = tempLEFT;
                    tempm_pt.Y = top;
                    tempppline.AddPoint(tempm_pt);
                    IPoint tempm_pt3 = new PointClass();
                    tempm_pt3.X = tempLEFT;
                    tempm_pt3.Y = bottom;
                    tempppline.AddPoint(tempm_pt3);
                    featur.Shape = tempppline;
                    featur.Save();

                    tempppline = new PolylineClass();
                    featur = m_pFeatureClass.CreateFeature();
                    // Each column line spans the full height of the grid, from top to bottom.
                    tempXCur = tempLEFT + tempHeight;
                    tempm_pt.X = tempXCur;
                    tempm_pt.Y = top;
                    tempppline.AddPoint(tempm_pt);

                    tempm_pt = new PointClass();
                    tempm_pt.X = tempXCur;
                    tempm_pt.Y = bottom;
                    tempppline.AddPoint(tempm_pt);
                    featur.Shape = tempppline;
                    featur.Save();
                    tempLEFT = tempXCur;

                    
                     if (right < tempLEFT)
                    {
                        break;
                    }
                     
                    

                }



                // This closes the edit session opened by BeginEdit and writes the created
                // features.
                m_pFeatureClass.SaveEdit();
                Form1.check_Grid = true;

                CreateControls2();
                layercheck();
                // The map is narrowed to 419 pixels so the 60-pixel button panel placed at x = 419
                // fits beside it. OkeyClick restores the width to 480.
                _mapcontrol.Size = new Size(419, 294);
                _mapcontrol.MapRefresh();

        }

        /// <summary>
        /// Builds the rotation panel and its five buttons, stacked vertically. The buttons sit at y
        /// = 1, 51, 101 and 151, each 50 pixels high, and the exit button sits at 201 with a height
        /// of 70, ending at the panel's height of 271.
        /// </summary>
        private void CreateControls2()
        {


            _pls = new Panel();
            _bt1s = new Button();
            _bt2s = new Button();
            _bt3s = new Button();
            _bt4s = new Button();
            _Okeys = new Button();

      



            _pls.Width = 60;

            _pls.Height = 271;

            _pls.BackColor = Color.FromArgb(217, 187, 240);
            _pls.Visible = true;
            _pls.Location = new Point(419, 37);
            _frm.Controls.Add(_pls);
            // Child index 0 puts the panel at the top of the form's z-order, so it draws over the
            // map control.
            _frm.Controls.SetChildIndex(_pls, 0);


           
            _bt1s.Text = "+45";
            _bt1s.Location = new Point(0, 1);
            _bt1s.Visible = true;
            _bt1s.Width = 60;
            _bt1s.Height = 50;
            _bt1s.Click += new EventHandler(Btn1Click);
            _pls.Controls.Add(_bt1s);


            _bt2s.Text = "-45";
            _bt2s.Location = new Point(0, 1 + 50);
            _bt2s.Visible = true;
            _bt2s.Width = 60;
            _bt2s.Height = 50;
            _bt2s.Click += new EventHandler(Btn2Click);
            _pls.Controls.Add(_bt2s);

            _bt3s.Text = " +1";
            _bt3s.Location = new Point(0, 51 + 50);
            _bt3s.Visible = true;
            _bt3s.Width = 60;
            _bt3s.Height = 50;
            _bt3s.Click += new EventHandler(Btn3Click);
            _pls.Controls.Add(_bt3s);

            _bt4s.Text = " -1";
            _bt4s.Location = new Point(0, 51 + 100);
            _bt4s.Visible = true;
            _bt4s.Width = 60;
            _bt4s.Height = 50;
            _bt4s.Click += new EventHandler(Btn4Click);
            _pls.Controls.Add(_bt4s);

            _Okeys.Text = "종료";
            _Okeys.Location = new Point(0, 51 + 150);
            _Okeys.Visible = true;
            _Okeys.Width = 60;
            _Okeys.Height = 70;
            _Okeys.Click += new EventHandler(OkeyClick);
            _pls.Controls.Add(_Okeys);

            // The panel and buttons are stored in Form1 statics so code outside this class can
            // reach them.
            Form1._pls = _pls;
            Form1._bt1s = _bt1s;
            Form1._bt2s = _bt2s;
            Form1._bt3s = _bt3s;
            Form1._bt4s = _bt4s;
            Form1._Okeys = _Okeys;
        }

        /// <summary>
        /// Sets AngleLock on every layer whose name lacks "_GridPolyline" and leaves the grid layer
        /// as it is. Each layer is cast with "as IFeatureLayer" before the property is set.
        /// </summary>
        public void layercheck()
        {

            int layerCount = _mapcontrol.Map.LayerCount;
            for (int i = 0; i < layerCount; i++)
            {
                string comp = _mapcontrol.Map.GetLayer(i).Name;
                if (comp.IndexOf("_GridPolyline") > -1)
                {


                }
                else
                {
                    ((_mapcontrol.Map.GetLayer(i)) as IFeatureLayer).AngleLock = true;

                }

            }
        }

        /// <summary>
        /// Closes the rotation panel, restores the map width and clears Form1.check_Grid. It
        /// unlocks the first layer whose name contains "_GridPolyline" and then resets the rotation
        /// center.
        /// </summary>
        protected virtual void OkeyClick(object sender, EventArgs e)
        {
            _pls.Visible = false;
            _bt1s.Visible = false;
            _bt2s.Visible = false;
            _bt3s.Visible = false;
            _bt4s.Visible = false;
            _Okeys.Visible = false;
            _frm.Controls.Remove(_pls);
            _pls.Enabled = false;

            // The count is taken before the loop and is used as its bound.
            int layerCount = _mapcontrol.Map.LayerCount;

            _mapcontrol.Size = new Size(480, 294);

        


            Form1.check_Grid = false;
            _mapcontrol.MapRefresh();
            for (int i = 0; i < layerCount; i++)
            {
                string comp = _mapcontrol.Map.GetLayer(i).Name;
                if (comp.IndexOf("_GridPolyline") > -1)
                {
                    ((_mapcontrol.Map.GetLayer(i)) as IFeatureLayer).AngleLock = false;
                    break;

                }


            }
            // Clearing the shared center first makes the following branch always run. The rotation
            // center is therefore rebuilt from the current view's center.
            Form1._pointMapAngleCenter = null;
            if (Form1._pointMapAngleCenter == null)
            {
                Form1._pointMapAngleCenter = _mapcontrol.Map.Envelope.CenterAt;
                _mapcontrol.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
                _mapcontrol.MapRefresh();
            }
        }

        /// <summary>
        /// Adds 45 degrees and keeps the result in the range 1–360. For example, 360 becomes 45 and
        /// 330 becomes 375, which then drops to 15.
        /// </summary>
        protected virtual void Btn1Click(object sender, EventArgs e)
        {
            if (Form1.rotvalue == 360 ) Form1.rotvalue = 45;
            else if (Form1.rotvalue < 360 ) Form1.rotvalue =  Form1.rotvalue + 45;
            if (Form1.rotvalue > 360) Form1.rotvalue = Form1.rotvalue - 360;
            // The rotation center is set on the first rotation only. After that, the stored
            // Form1._pointMapAngleCenter is reused by all four step buttons until OkeyClick
            // recomputes it.
            if (Form1._pointMapAngleCenter == null)
            {
                Form1._pointMapAngleCenter = _mapcontrol.Map.Envelope.CenterAt;
                _mapcontrol.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
            }
            _mapcontrol.Map.MapAngle =  Form1.rotvalue;
            _mapcontrol.MapRefresh();

        }

        /// <summary>
        /// Subtracts 45 degrees and wraps below zero. For example, 360 becomes 315, 90 becomes 45
        /// and 30 becomes 345.
        /// </summary>
        protected virtual void Btn2Click(object sender, EventArgs e)
        {
            if (Form1.rotvalue == 360) Form1.rotvalue = 315;
            else if (Form1.rotvalue >= 45)  Form1.rotvalue =  Form1.rotvalue - 45;
            else Form1.rotvalue = ( Form1.rotvalue + 360) - 45;
            if (Form1.rotvalue > 360) Form1.rotvalue = Form1.rotvalue - 360;
            if (Form1._pointMapAngleCenter == null)
            {
                Form1._pointMapAngleCenter = _mapcontrol.Map.Envelope.CenterAt;
                _mapcontrol.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
            }
            _mapcontrol.Map.MapAngle =  Form1.rotvalue;
            _mapcontrol.MapRefresh();
        }
        /// <summary>
        /// Adds 1 degree. For example, 359 becomes 360 and 360 wraps to 1.
        /// </summary>
        protected virtual void Btn3Click(object sender, EventArgs e)
        {
            if (Form1.rotvalue == 360) Form1.rotvalue = 1;
            else if ( Form1.rotvalue < 360)  Form1.rotvalue++;
            if (Form1.rotvalue > 360) Form1.rotvalue = Form1.rotvalue - 360;
            if (Form1._pointMapAngleCenter == null)
            {
                Form1._pointMapAngleCenter = _mapcontrol.Map.Envelope.CenterAt;
                _mapcontrol.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
            }
            _mapcontrol.Map.MapAngle = Form1.rotvalue;
            _mapcontrol.MapRefresh();
        }
        protected virtual void Btn4Click(object sender, EventArgs e)
        {
            // Steps back by 1. A value of 0 becomes 359, and 1 becomes 0.
            if (Form1.rotvalue == 360) Form1.rotvalue = 359;
            else if (Form1.rotvalue >= 1)  Form1.rotvalue--;
            else Form1.rotvalue = ( Form1.rotvalue + 360) - 1;
            // After the branch above, this check only matters if rotvalue was already above 360 on
            // entry.
            if (Form1.rotvalue > 360) Form1.rotvalue = Form1.rotvalue - 360;
            if (Form1._pointMapAngleCenter == null)
            {
                Form1._pointMapAngleCenter = _mapcontrol.Map.Envelope.CenterAt;
                _mapcontrol.Map.SetMapAngleCenter(Form1._pointMapAngleCenter.X, Form1._pointMapAngleCenter.Y);
            }


            _mapcontrol.Map.MapAngle = Form1.rotvalue;
            _mapcontrol.MapRefresh();
        }





    }
}
