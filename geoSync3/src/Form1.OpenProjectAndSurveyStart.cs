/*
 * Loads a saved project into the map and starts a survey session. Project_Load_Click first appends
 * the outgoing project's coordinate-system line and rotation record to its .gsp file. It then
 * reads the chosen .gsp line by line. Each existing file path becomes a map layer styled from the
 * .set file beside it, and a rotation record that follows a grid polyline path becomes a coloured
 * grid layer plus a map angle. The view is then fitted to the merged extent of matching vector
 * layers. Quick_Start_Survey_Click builds the coordinate-system string that the next load writes
 * back, and the SSF helpers open and close the survey file named after the loaded project.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorteZa.MapControls.Tools;
using NorteZa.Geometry;
using NorteZa.Carto;
using NorteZa.Carto.Render;
using System.Drawing;
using System.IO;
using NorteZa.Style;
using NorteZa.Driver;
using NaviControl;





namespace geoSync3
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Handles the project-open command, in order: reset rotation and zoom UI, save the
        /// outgoing project's trailing records, pick a .gsp, rebuild the map from its lines, fit
        /// the view, then apply any grid rotation. Choosing the already open project or cancelling
        /// the dialog leaves the current map in place, but the save step has already run by then.
        /// </summary>
        private void Project_Load_Click(object sender, EventArgs e)
        {
            // Map rotation is switched off for the new project, so the zoom buttons get their
            // normal images back and are re-enabled, and the rotation toggle reads ON again.
            RA = new RotationAngle();

            MAPR = false;
            checkSub = false;
          
            MapRotation.Text = "Map 회전 ON";
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            Zoom_Out_Quick.Enabled = true;
            Zoom_In_Quick.Enabled = true;
            GridView.Enabled = true;

            // With the grid option on, Popen is raised before OkeyClick runs. OkeyClick is called
            // with a null sender and null arguments.
            if (check_Grid == true)
            {
                Popen = true;
                OkeyClick(null, null);
            }
            // A new LayerController is created per load, and again per layer below, so every layer
            // reads the values of its own .set file (or the defaults when it has none).
            sc = new LayerController();

            
       
            // project_count is false only before the first load of this session. On every later
            // load, the outgoing project's .gsp in the My Project folder is opened for append and
            // gets two lines: coord, then a record 로테이션$angle#width#R,G,B#PontS. With no grid
            // loaded the fields are 0 and null, which gives 로테이션$0###, the exact line the reader
            // below skips.
            if (project_count)
            {
                FileStream fs = new FileStream("\\My Documents\\\\My Project\\\\" + Form1.project_filename + ".gsp", System.IO.FileMode.Append, System.IO.FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.WriteLine(coord);
                sw.Flush();
                sw.WriteLine("로테이션$" + rotvalue + "#" + lineS + "#" + RGB + "#" + PontS);
                sw.Flush();
                sw.Close();
                fs.Close();

                

            }


            // Set before the dialog opens, so the next call appends even if this dialog is
            // cancelled.
            project_count = true;

        

            // i counts vector layers added from .shp, .gsf and .dxf files; raster .kvr layers are
            // not counted. It decides below whether layer extents are gathered.
            int i = 0;

            // grid becomes 1 once a _GridPolyline.shp path has been read. Only after that is a
            // rotation record turned into a grid layer.
            int grid = 0;

            

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Project Files(*.gsp)|*.gsp";
            dlg.FilterIndex = 1;

            // count counts grid layers built from rotation records. A positive count makes the
            // final step rotate the map.
            int count = 0;
            // gridTxt keeps the full path of the last grid polyline file read, which the next
            // rotation record opens.
            string gridTxt = null;
            // state 1 silences the missing-file message. A rotation record with angle 0 sets it,
            // and a record with any other angle clears it.
            int state = 0;

            if (dlg.ShowDialog() == DialogResult.OK)
            {

                string[] path2 = new string[2];

                path2 = GetFileDirAndName(dlg.FileName);
                string spath = Form1.ProjectName + ".gsp";


                // Compares the second element returned by GetFileDirAndName with the open
                // project's name plus .gsp, using case-sensitive string equality.
                if (spath == path2[1])
                {
                    MessageBox.Show("현재 열려 있는 프로젝트입니다 다시 선택해 주세요");

                }
                else
                {

                    // Navigation state from the previous project is reset. A fresh empty waypoint
                    // list is handed to a new WayPointManager with navigation checking off, and
                    // its items are cleared. Any exception there is swallowed, so the load goes
                    // on.
                    menuItem3.Enabled = true;

                    start_navi = false;
                    naviCount = 0;
                    point_count = 0;
                    nav_point = new List<string>();

                    try
                    {
                        WayPointManager m_userway;

                        m_userway = new WayPointManager(nav_point);
                        NaviCheck = false;
                        m_userway.CHECKNAVI = NaviCheck;

                        m_userway.itemClear();
                    }
                    catch
                    {

                    }
                    
                    menuItem3.Enabled = true;
                    
                    GridView.Enabled = true;

                    String openFilename = dlg.FileName;
                    // Each line of the .gsp is a layer file path, a coordinate-system line, a
                    // rotation record or blank. The reader stays open for the whole loop and is
                    // closed after it.
                    FileStream fs = new FileStream(openFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    StreamReader sw = new StreamReader(fs, System.Text.Encoding.Default);
                    sw.BaseStream.Seek(0, SeekOrigin.Begin);

                    String projectName = Path.GetFileNameWithoutExtension(openFilename);
                    // A new Map named after the file name without extension replaces the previous
                    // map on the control, so the old project's layers are no longer shown. The
                    // layer combo box is pointed at the control so it works on the new map.
                    Map map = new Map(projectName);

                    this.mapControl1.Map = map;
                    mapControl1.MapRefresh();
                    layerControlForCombox1.Map = mapControl1;


                    // A zoom-in command built with argument 2 is attached to the control and run
                    // once at load.
                    ICommand zoom_In = new CommandZoomIn(2);
                    zoom_In.OnCreate(this.mapControl1);
                    zoom_In.OnClick();

                    // dataroot is rebuilt here to collect the path of every existing layer file
                    // read below.
                    dataroot = new DataRoot();
                    // A project without a grid keeps no rotation record of the project before.
                    rotvalue = 0;
                    RGB = null;
                    lineS = null;
                    PontS = null;
                    // gridLayer starts null, so the first rotation record adds its grid without
                    // removing anything.
                    ILayer gridLayer = null;

                    string temp = "";

                    bool checkuser = false;

                    // Peek returns -1 only at end of stream, so every line is read, including a
                    // last line with no newline.
                    while (sw.Peek() > -1)
                    {
                        temp = sw.ReadLine();

                        // Blank lines and the empty rotation record 로테이션$0### load nothing.
                        if (temp == "")
                        {
                            checkuser = true;
                        }
                        else if (temp == "로테이션$0###")
                        {
                            checkuser = true;

                        }
                        else
                        {


                            // The coordinate-system line written from coord starts with 좌표계 and a
                            // colon. It carries no layer and is skipped.
                            string[] temp2 = temp.Split(':');
                            
                            if (temp2[0]== "좌표계")
                            {
                                
                                continue;
                            }

                            // Any line containing jpg is skipped, even when that text is only part
                            // of a folder name.
                            if(temp.IndexOf("jpg")>-1)
                            {

                                continue;
                            }

                            // A line that is not an existing file is either a rotation record or a
                            // layer file missing from the device. A rotation record is recognised
                            // by its 로테이션$ marker only after a grid polyline path has been read.
                            // Before that, a zero-angle record is skipped and any other line falls
                            // through to the missing-file message.
                            if (!System.IO.File.Exists(temp))
                            {
                           

                                if (grid == 1)
                                {
                                    // A rotation record has no directory part, so GetFileName
                                    // leaves it whole.
                                    string b = System.IO.Path.GetFileName(temp);

               
                                    if (b.IndexOf("로테이션$") > -1)
                                    {
                                        // state is reset for each record and set to 1 only for
                                        // angle 0. After a zero-angle record, later missing files
                                        // go unreported until a record with another angle arrives.
                                        state = 0;


                                        string a = System.IO.Path.GetFileName(gridTxt);
                                        string dir2 = System.IO.Path.GetDirectoryName(gridTxt);


                                        // Example 로테이션$30#2#255,0,0#x: splitting on $ keeps the
                                        // part after the marker, and splitting that on # gives 30,
                                        // 2, 255,0,0 and x. So rotvalue is 30, the line width is 2
                                        // and the colour bytes are 255, 0 and 0. A record with
                                        // fewer than four fields, or a colour part over 255,
                                        // throws here outside any try.
                                        string[] recodr = b.Split('$');
                                        string[] recodr2 = recodr[1].Split('#');




                                        // The angle must be a whole number; a value such as 12.5
                                        // makes Convert.ToInt32 throw FormatException.
                                        rotvalue = Convert.ToInt32(recodr2[0]);

                                        if (rotvalue == 0)
                                        {
                                            state = 1;
                                        }
                                      

                                        lineS = recodr2[1];
                                        RGB = recodr2[2];

                                        string[] RGB2 = RGB.Split(',');

                                        byte R = Convert.ToByte(RGB2[0]);
                                        byte G = Convert.ToByte(RGB2[1]);
                                        byte B = Convert.ToByte(RGB2[2]);

                                        PontS = recodr2[3];


                                        // The grid layer is opened from the path remembered in
                                        // gridTxt, not from the record line, using the shapefile
                                        // driver on that file's own directory. Its renderer takes
                                        // the record's colour and width for line symbol 0.
                                        IDataFactory factory = new NorteZa.Driver.Shape.ShapeDataFactory(dir2);
                                        IFeatureClass radf = (IFeatureClass)factory.Open(a, true);

                                        IFeatureLayer alayer = new FeatureLayerClass(radf);

                                        // A later rotation record replaces the grid layer of an earlier one.
                                        if (gridLayer != null)
                                            mapControl1.Map.RemoveAtLayer(gridLayer);
                                        gridLayer = alayer;
                                        mapControl1.Map.AddLayer(alayer);

                                        IFeatureLayerSimpleRender farender = new FeatureLayerSimpleRenderClass();
                                        
                                        farender.PolylineStyle.SetLineSymbolColor(0, Color.FromArgb(R, G, B));
                                        farender.PolylineStyle.SetLineSymbolWidth(0, System.Convert.ToInt32(lineS));


                                        alayer.Render = farender;

                                        // count records that a grid was built, which later
                                        // triggers the map angle. The continue skips the
                                        // missing-file check for this record.
                                        map_load = true;
                                        count++;
                                        

                            



                                        continue;
                                    }


                                }


                                
                                // Reached only when no grid path has been read yet, so a
                                // zero-angle record that early is dropped silently.
                                if (temp.IndexOf("로테이션$0##")>-1)
                                {
                                    continue;
                                }

                                // Any other line that is not an existing file is reported by name,
                                // unless state is 1.
                                if (state == 0)
                                {

                                    MessageBox.Show(temp + " 파일이 장비에 없습니다.");
                                }

                            }
                            else
                            {
                                // For an existing file, settings come from a .set file with the
                                // same base name in the same folder; for example \Data\roads.shp
                                // uses \Data\roads.set. A fresh LayerController is loaded for each
                                // file.
                                dataroot.AddRoot(temp);  //해당 리스트에 shp 파일을 추가한다.

                                string filename2 = System.IO.Path.GetFileName(temp);
                                string dir = System.IO.Path.GetDirectoryName(temp);

                                string filename1 = System.IO.Path.GetFileNameWithoutExtension(temp);

                                string FilePath = filename1 + ".set";
                                string FilePath2 = dir;
                                // fpath is a form field, so after the loop it holds the .set path
                                // of the last existing layer file.
                                fpath = System.IO.Path.Combine(FilePath2, FilePath);
                                sc = new LayerController();
                                int result = sc.LoadLayerSettings(fpath);


                                    // The grid polyline test must come before the general .shp
                                    // test, because a grid file name also contains .shp. The grid
                                    // file is not added here. It is only remembered, and it
                                    // becomes a layer when a later rotation record supplies its
                                    // style.
                                    if (filename2.IndexOf("_GridPolyline.shp") > -1)
                                    {
                                        grid = 1;
                                        gridTxt = temp;

                                    }
                                    else if (filename2.IndexOf(".shp") > -1)
                                    {
                                        // Shapefile layer: labels use the field named in the
                                        // settings, or index -1 when the setting reads Nothing,
                                        // and duplicate labels are turned off. MaxVisibleScale is
                                        // copied as it is, while the label scale is first passed
                                        // through view_value. The layer is added to the map before
                                        // its renderer is built and assigned.
                                        IDataFactory factory = new NorteZa.Driver.Shape.ShapeDataFactory(dir);
                                        IFeatureClass radf = (IFeatureClass)factory.Open(filename2, true);


                                        IFeatureLayer alayer = new FeatureLayerClass(radf);

                                        alayer.FeatureLayerIsAllowSameLabel = false;

                                        
                                        IFeatureClass ifc = (IFeatureClass)alayer.Class;

                                        if (sc.LabelViewField.ToString() == "Nothing")
                                        {
                                            alayer.LableFieldIndex = -1;
                                        }
                                        else
                                        {
                                            int fieldIndex = ifc.Fields.FindField(sc.LabelViewField.ToString());
                                            alayer.LableFieldIndex = fieldIndex;
                                        }
                                        alayer.LabelFontSize = sc.LabelSize;
                                        
                                        alayer.MaxVisibleScale = sc.MaxVisible; 
                                        
                                        double label = view_value(sc.LabelScale);
                                        alayer.MaxLabelVisibleScale = label;//Hidden Scale


                                        mapControl1.Map.AddLayer(alayer);

                                        IFeatureLayerSimpleRender farender = new FeatureLayerSimpleRenderClass();

                                        // The geometry type is matched by its string name.
                                        // Polygons take the polygon colour as fill and the
                                        // polyline colour and thickness as outline. Polylines take
                                        // the polyline colour and thickness. Other types keep the
                                        // renderer's defaults.
                                        if (alayer.GeometryType.ToString() == "Polygon")
                                        {
                                            farender.PolygonStyle.FillColor = Color.FromArgb(sc.PolygonColorR, sc.PolygonColorG, sc.PolygonColorB);
                                            farender.PolygonStyle.OutLineColor = Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB);
                                            farender.PolygonStyle.OutLineWidth = sc.PolylineThickness;

                                        }
                                        else if (alayer.GeometryType.ToString() == "Polyline")
                                        {
                                            farender.PolylineStyle.SetLineSymbolColor(0, Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB));
                                            farender.PolylineStyle.SetLineSymbolWidth(0, sc.PolylineThickness);

                                        }

                                        alayer.Render = farender;

                                        map_load = true;
                                        // Each vector layer added raises i, which turns on extent
                                        // fitting after the loop.
                                        i++;
                                    }
                                    else if (filename2.IndexOf(".gsf") > -1)
                                    {
                                        // GSF layers are opened with the KSP driver and styled
                                        // like shapefiles, with one extra case. A point layer
                                        // whose file name contains -point gets the bitmap point
                                        // symbol from the program folder; other point layers keep
                                        // the default symbol.
                                        bool check_point = false;
                                        IDataFactory factory = new NorteZa.Driver.KSP.KSPDataFactory(dir);
                                        IFeatureClass radf = (IFeatureClass)factory.Open(filename2, true);

                                        IFeatureLayer alayer = new FeatureLayerClass(radf);

                                        if (filename2.IndexOf("-point") > -1)
                                        {
                                            check_point = true;

                                        }

                                        alayer.FeatureLayerIsAllowSameLabel = false;


                                        IFeatureClass ifc = (IFeatureClass)alayer.Class;

                                        if (sc.LabelViewField.ToString() == "Nothing")
                                        {
                                            alayer.LableFieldIndex = -1;
                                        }
                                        else
                                        {
                                            int fieldIndex = ifc.Fields.FindField(sc.LabelViewField.ToString());
                                            alayer.LableFieldIndex = fieldIndex;
                                        }
                                        alayer.LabelFontSize = sc.LabelSize;
                                        alayer.MaxVisibleScale = sc.MaxVisible;

                                        double label = view_value(sc.LabelScale);
                                        alayer.MaxLabelVisibleScale = label;//Hidden Scale



                                        mapControl1.Map.AddLayer(alayer);


                                        IFeatureLayerSimpleRender farender = new FeatureLayerSimpleRenderClass();

                                        if (alayer.GeometryType.ToString() == "Polygon")
                                        {
                                            farender.PolygonStyle.FillColor = Color.FromArgb(sc.PolygonColorR, sc.PolygonColorG, sc.PolygonColorB);
                                            farender.PolygonStyle.OutLineColor = Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB);
                                            farender.PolygonStyle.OutLineWidth = sc.PolylineThickness;
                                        }
                                        else if (alayer.GeometryType.ToString() == "Polyline")
                                        {
                                            farender.PolylineStyle.SetLineSymbolColor(0, Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB));
                                            farender.PolylineStyle.SetLineSymbolWidth(0, sc.PolylineThickness);
                                        }
                                        else if (alayer.GeometryType.ToString() == "Point")
                                        {
                                            if (check_point == true)
                                            {
                                                farender.PointStyle.SetSymbol(0, new PointSymbolBmpClass(new StringBuilder("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\point4.bmp")));
                                            }
                                        }

                                        alayer.Render = farender;

                                        map_load = true;
                                        i++;

                                    }
                                    else if (filename2.IndexOf(".kvr") > -1)
                                    {
                                        // KVR files become raster layers opened from their full
                                        // path. They set map_load but not i, so a project holding
                                        // only rasters falls back to the full map extent.
                                        IKRasterLayer krl = KRasterLayerClass.Open(dir + "\\" + filename2);

                                        mapControl1.Map.AddLayer(krl);

                                        map_load = true;
                                    }

                                    else if (filename2.IndexOf(".dxf") > -1)
                                    {
                                        // DXF files are opened through the OGR driver and styled
                                        // like the others. The bitmap point symbol is assigned
                                        // again after the geometry test, so every DXF renderer
                                        // gets it whatever the layer's geometry type.
                                        IDataFactory factory = new NorteZa.Driver.Ogr.OgrDataFactory(dir);
                                        IFeatureClass radf = (IFeatureClass)factory.Open(filename2, true);

                                        IFeatureLayer alayer = new FeatureLayerClass(radf);

                                        alayer.FeatureLayerIsAllowSameLabel = false;


                                        IFeatureClass ifc = (IFeatureClass)alayer.Class;

                                        if (sc.LabelViewField.ToString() == "Nothing")
                                        {
                                            alayer.LableFieldIndex = -1;
                                        }
                                        else
                                        {
                                            int fieldIndex = ifc.Fields.FindField(sc.LabelViewField.ToString());
                                            alayer.LableFieldIndex = fieldIndex;
                                        }
                                        alayer.LabelFontSize = sc.LabelSize;
                                        alayer.MaxVisibleScale = sc.MaxVisible;

                                        double label = view_value(sc.LabelScale);
                                        alayer.MaxLabelVisibleScale = label;//Hidden Scale


                                        mapControl1.Map.AddLayer(alayer);

                                        IFeatureLayerSimpleRender farender = new FeatureLayerSimpleRenderClass();

                                        if (alayer.GeometryType.ToString() == "Polygon")
                                        {
                                            farender.PolygonStyle.FillColor = Color.FromArgb(sc.PolygonColorR, sc.PolygonColorG, sc.PolygonColorB);
                                            farender.PolygonStyle.OutLineColor = Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB);
                                            farender.PolygonStyle.OutLineWidth = sc.PolylineThickness;
                                        }
                                        else if (alayer.GeometryType.ToString() == "Polyline")
                                        {
                                            farender.PolylineStyle.SetLineSymbolColor(0, Color.FromArgb(sc.PolylineColorR, sc.PolylineColorG, sc.PolylineColorB));
                                            farender.PolylineStyle.SetLineSymbolWidth(0, sc.PolylineThickness);
                                        }
                                        else if (alayer.GeometryType.ToString() == "Point")
                                        {
                                            farender.PointStyle.SetSymbol(0, new PointSymbolBmpClass(new StringBuilder("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\point4.bmp")));
                                        }

                                        farender.PointStyle.SetSymbol(0, new PointSymbolBmpClass(new StringBuilder("\\\\\\\\\\\\Program Files\\\\geoSync3\\\\point4.bmp")));

                                        alayer.Render = farender;

                                        map_load = true;
                                        i++;

                                    }

                            }
                        }
                    }

                    sw.Close();
                    fs.Close();


                    // All three name fields take the file name without extension. projectpath
                    // later names the .ssf survey file, and project_filename names the .gsp that
                    // the next load appends to.
                    project_filename = projectName;
                    projectpath = projectName;
                    ProjectName = projectName;

                    // Extent fitting collects the bounds of each layer whose caption's second
                    // underscore-separated token is point, polyline, polygon or point(Quick), then
                    // merges them. A layer that is not a feature layer, or whose caption has no
                    // underscore, throws inside the try and is passed over.
                    double maxXX = 0;
                    double maxYY = 0;
                    double minXX = 0;
                    double minYY = 0;
                    int count1 = 0;

                    IEnvelope env = null;

                    List<IPoint> max = new List<IPoint>();
                    List<IPoint> min = new List<IPoint>();

                    if (i > 0)   
                    {
                        
                        int i1 = 0;

                        while(i1<mapControl1.Map.LayerCount)
                        {
                            try
                            {
                                IFeatureLayer featureLayer = (IFeatureLayer)mapControl1.Map.GetLayer(i1);
                                string fnames = featureLayer.Caption;

                                string[] fileKey = fnames.Split('_');

                                // env is reassigned for every feature layer, so after the loop it
                                // is the envelope object of the last feature layer visited. Its
                                // bounds are overwritten below with the merged values.
                                env = ((IFeatureLayer)this.mapControl1.Map.GetLayer
                                    (i1)).Envelope;



                                if (fileKey[1] == "point" || fileKey[1] == "polyline" || fileKey[1] == "polygon" || fileKey[1] == "point(Quick)")
                                {
                                    
                                    {
                                        
                                        IPoint ppa = new PointClass();
                                        ppa.X = env.MaxX;
                                        ppa.Y = env.MaxY;
                                        max.Add(ppa);

                                        IPoint ppa2 = new PointClass();
                                        ppa2.X = env.MinX;
                                        ppa2.Y = env.MinY;
                                        min.Add(ppa2);




                                    }
                                }

                            }
                            catch
                            {


                            }

                            i1++;

                        }


                        
                        // Merging keeps the largest MaxX and MaxY and the smallest MinX and MinY.
                        // For example, envelopes (0,0)-(10,5) and (-2,3)-(8,12) merge to
                        // (-2,0)-(10,12). With no matching layer, max[0] throws, count1 stays 0
                        // and the full extent is used instead.
                        try
                        {
                            maxXX = max[0].X;
                            maxYY = max[0].Y;

                            minXX = min[0].X;
                            minYY = min[0].Y;

                            count1++;

                            for (int z = 1; z < max.Count; z++)
                            {
                                if (maxXX < max[z].X)
                                {

                                    maxXX = max[z].X;
                                }

                                if (maxYY < max[z].Y)
                                {
                                    maxYY = max[z].Y;
                                }
                            }


                            for (int z = 1; z < min.Count; z++)
                            {
                                if (minXX > min[z].X)
                                {

                                    minXX = min[z].X;
                                }

                                if (minYY > min[z].Y)
                                {
                                    minYY = min[z].Y;
                                }
                            }

                            env.MaxX = maxXX;
                            env.MaxY = maxYY;

                            env.MinX = minXX;
                            env.MinY = minYY;


                        }
                        catch
                        {

                        }

                    }

                    // count1 is 1 only when at least one matching layer was merged. Otherwise, or
                    // when no vector layer was loaded, the view shows the map's full envelope.
                    if (i > 0)
                    {
                        if (count1 > 0)
                        {
                            mapControl1.Map.Envelope = env;
                            mapControl1.MapRefresh();
                        }
                        else
                        {
                            mapControl1.Map.Envelope = mapControl1.Map.FullEnvelope;
                            mapControl1.MapRefresh();
                        }

                    }
                    else
                    {

                        mapControl1.Map.Envelope = mapControl1.Map.FullEnvelope;
                        mapControl1.MapRefresh();
                    }

                    

                  
                    

                    View_Scale();
                    LayerAdd_State();
                    NewProject_Click_State();

                
                    BasicThread_Start();

                    // When a grid was built, the map is rotated by the angle of the last rotation
                    // record read, about the centre of the envelope just set. The extent must be
                    // fixed first because the centre is read from it.
                    if (count > 0)
                    {
                        layercheck();


                        IPoint a = mapControl1.Map.Envelope.CenterAt;

                        mapControl1.Map.SetMapAngleCenter(a.X, a.Y);

                        mapControl1.Map.MapAngle = rotvalue;
                        mapControl1.MapRefresh();
                    }

                }
            }
        }


        /// <summary>
        /// Shows the pressed image for the satellite button.
        /// </summary>
        private void sattellite_down(object sender, MouseEventArgs e)
        {
            Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
        }

        /// <summary>
        /// Shows the pressed start image; the matching mouse-up handler leaves the image as it is.
        /// </summary>
        private void Quick_Start_Survey_MouseDown(object sender, MouseEventArgs e)
        {
            Quick_Start_Survey.Image = geoSync3.Properties.Resources.start_down;
        }

        private void Quick_Start_Survey_MouseUp(object sender, MouseEventArgs e)
        {
           
        }



        private void Sattellite_Down(object sender, MouseEventArgs e)
        {

        }

        private void Sattellite_Up(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Shows the pressed image for the stop button.
        /// </summary>
        private void Stop_Down(object sender, MouseEventArgs e)
        {
            Quick_Stop_Survey.Image = geoSync3.Properties.Resources.stop_down;
        }

        /// <summary>
        /// Shows the pressed image for the memo button.
        /// </summary>
        private void Memo_Down(object sender, MouseEventArgs e)
        {
            Quick_Memo.Image = geoSync3.Properties.Resources.memo_down;
        }

        /// <summary>
        /// Restores the normal zoom-in image on release; Project_Load_Click also resets it.
        /// </summary>
        private void ZoomIn_Up(object sender, MouseEventArgs e)
        {
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
        }

        /// <summary>
        /// Shows the pressed zoom-out image; ZoomOut_Up puts the normal one back.
        /// </summary>
        private void ZoomOut_Down(object sender, MouseEventArgs e)
        {
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout_down;
        }


        private void ZoomOut_Up(object sender, MouseEventArgs e)
        {
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
        }

        /// <summary>
        /// Shows the pressed image for the data-window previous button.
        /// </summary>
        private void DatWnd_Pre_Down(object sender, MouseEventArgs e)
        {
            DatWnd_PreView.Image = geoSync3.Properties.Resources.DatWnd_PreView_Down;
        }

        /// <summary>
        /// Restores the normal image for the data-window previous button.
        /// </summary>
        private void DatWnd_Pre_Up(object sender, MouseEventArgs e)
        {
            DatWnd_PreView.Image = geoSync3.Properties.Resources.DatWnd_PreView;
        }

        /// <summary>
        /// Shows the pressed image for the data-window next button.
        /// </summary>
        private void DatWnd_Nex_Down(object sender, MouseEventArgs e)
        {
            DatWnd_Next1.Image = geoSync3.Properties.Resources.DatWnd_Next_Down;
        }

        /// <summary>
        /// Restores the normal image for the data-window next button.
        /// </summary>
        private void DatWnd_Nex_Up(object sender, MouseEventArgs e)
        {
            DatWnd_Next1.Image = geoSync3.Properties.Resources.DatWnd_Next;
        }

        /// <summary>
        /// Starts a survey. The marking flags are cleared and Quick_Start is raised before
        /// Survey_Start_Func and Edit_Begin_Start_Shp run. Then coord is filled with the
        /// coordinate-system line, which the next project load appends to the .gsp and the loader
        /// skips by its 좌표계 prefix.
        /// </summary>
        private void Quick_Start_Survey_Click(object sender, EventArgs e)
        {
            
            aa2 = 0;
            check_P = false;
            quickmark_mode = false;
            Quick_Start = true;

            Survey_Start_Func();

            Edit_Begin_Start_Shp();

            // A negative CoordSelect gives 좌표계:WGS84 for latitude/longitude, and otherwise the
            // system and zone joined by a comma. In this branch the map is also set to a fixed
            // scale. An exception from any step silently stops the rest of the block.
            if (gpsConnect.CoordSelect < 0)
            {   
                try
                {
                    if(gpsConnect.SYSTEMNAME == "Latitude/Longitude")
                    {
                        coord = "좌표계:WGS84";
                    }
                    else
                    {
                        coord = "좌표계:" + gpsConnect.SYSTEMNAME + "," + gpsConnect.ZONENAME;
                    }
                    
                    

                    mapControl1.Map.MapScale = 0.000000572916666767820400000000000;
                    mapControl1.MapRefresh();
                }
                catch
                {
                    
                }

            }
            else
            {
                // With a selected coordinate system, the label always includes the zone; there is
                // no WGS84 case and no change of scale.
                coord = "좌표계:" + gpsConnect.SYSTEMNAME + "," + gpsConnect.ZONENAME;
            }


            // With the grid option on and check_G not set, the layer check runs, extra controls
            // are created and the map control is resized to 419 by 294 pixels.
            if (check_Grid)
            {
                if (!check_G)
                {

                    layercheck();

                        CreateControls2();

                    mapControl1.Size = new System.Drawing.Size(419, 294);

                    mapControl1.MapRefresh();

                }

            }

            // With map rotation on, zooming, moving, memo, camera, selection, quick mark, grid
            // view and the normal pointer are disabled and shown with their off images.
            // Project_Load_Click clears MAPR, so right after a load this block is skipped.
            if (MAPR)
            {

                Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout_off;
                Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin_off;

                Zoom_Out_Quick.Enabled = false;
                Zoom_In_Quick.Enabled = false;
                GridView.Enabled = false;
     

                View_Move.Image = geoSync3.Properties.Resources.move_off;
                View_Move.Enabled = false;

                Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
                Quick_Memo.Enabled = false;

                Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation_off;
                Quick_Cam.Enabled = false;

                Full_ZoomIn.Enabled = false;
                Full_ZoomOut.Enabled = false;
                View_ZoomIn.Enabled = false;
                View_ZoomOut.Enabled = false;
                Select_Feature_Information_M.Enabled = false;
                Shape_Select.Enabled = false;

                Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart_off;
                Quick_quick_mark.Enabled = false;

                GridView.Enabled = false;
                Normal_Pointer.Enabled = false;
                Normal_Pointer.Image = geoSync3.Properties.Resources.cursor_off;
                

                

            }




        }


        /// <summary>
        /// Menu route to the same start as the quick button. Passing a null sender and null
        /// arguments works because that handler reads neither.
        /// </summary>
        private void Survey_Start_Click(object sender, EventArgs e)
        {
            Quick_Start_Survey_Click(null, null);
        }

        /// <summary>
        /// Opens the survey file named after the loaded project, projectpath plus .ssf, in the My
        /// Project folder. Initssf marks that a file is already open. The first call only
        /// initialises one; later calls end the current feature, then the file, and then initialise
        /// a new one.
        /// </summary>
        private void Init_SSF()
        {
          
            if (Initssf == false)
            {
                Initssf = true;
                gpsConnect.InitializeSSFFile("\\My Documents\\\\My Project\\\\", projectpath + ".ssf");
            }
            else
            {
     
                gpsConnect.EndFeature();
                gpsConnect.EndSSF();
                gpsConnect.InitializeSSFFile("\\My Documents\\\\My Project\\\\", projectpath + ".ssf");    
            }
        }

        private void Start_SSF(string shp_style)
        {
        }

        /// <summary>
        /// Ends only the current feature, leaving the survey file open, and clears endfeature.
        /// </summary>
        private void EndFeature_SSF()
        {
            gpsConnect.EndFeature();
            endfeature = false;
        }

        /// <summary>
        /// Ends the feature before the survey file, the same order Init_SSF uses before reopening.
        /// </summary>
        private void End_SSF()
        {
            gpsConnect.EndFeature();
            gpsConnect.EndSSF();
        }




    }
}
