/*
 * Implements a map tool that, on a click, searches the given layer around the clicked screen point
 * and shows the first feature found, with its attributes and measurements, in a panel laid over
 * the form. The constructor copies Form1.checkLayer into selectmap, and CreateControls2 builds one
 * of two panel layouts from it: a detail view with two text boxes, a picture and two labels, or a
 * table view with a ListView and two labels. Each OnMouseDown rereads the flag, runs a buffered
 * spatial search on the layer and fills the matching controls. Lengths, perimeters and areas come
 * either from CoordinateSystemClass.Distance and the projection in ProjCalculate, or from plain
 * planar sums, depending on the GPS connection's CoordSelect. The close buttons hide the panel
 * again and refresh the map.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using geoGPS;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;
using NorteZa.Carto;
using NorteZa.MapControls;

namespace geoSync3
{
	/// <summary>
	/// 객체 정보를 선택한다
	/// </summary>
	internal class Select_Feature_Information : NorteZa.MapControls.Tools.ToolClass
	{
		#region 멤버필드

		
		internal List<IFeature> list;
		/// <summary>
		/// GPS connection shared with the caller: its CoordSelect picks which measurement rules
		/// apply, and its ConvertToWGS call fills CONVERTLAT and CONVERTLON for point readouts.
		/// </summary>
		GPSConnection gpsConnect2;
		private IFeatureLayer _layer = null;
		protected int StaX;
		protected int StaY;
		protected PictureBox picSd;
		/// <summary>
		/// Copy of Form1.checkLayer; true selects the table layout. It is taken at construction,
		/// where it decides which controls exist, and taken again on each click.
		/// </summary>
		public  bool selectmap=false;
		protected bool isMouseDown;
		private MapControl _mapcontrol;		
		protected Panel _pl;
		protected ListView LV;
		protected DataGrid DG;
		protected Button _bt3;
		protected Form _frm;
		protected TextBox _txtb;
		protected TextBox _txtb2;
		protected Label _lab;
		protected Label _lab2;
		protected Label _lab3;
		protected Label _lab4;
		protected Label _lab5;
		protected PictureBox _picb2;
		public List<IPoint> linepoint;
		protected MapControl _Map;
		
		

		#endregion

		#region 생성자

		public Select_Feature_Information(MapControl mapcontrol, Form frm, IFeatureLayer layer, GPSConnection gpsConnect)
		{
			gpsConnect2 = gpsConnect;
			_mapcontrol = mapcontrol;
			_frm = frm;
			_layer = layer;
			linepoint = new List<IPoint>();
			list = new List<IFeature>();
			selectmap = Form1.checkLayer;
			// Must run after selectmap is set, since the flag decides which controls are created:
			// LV exists only in the table layout, and _txtb, _txtb2 and _picb2 only in the detail
			// layout.
			CreateControls2();
			
		}

		#endregion
		
		#region OnMouseDown



		/// <summary>
		/// 객체 정보 보기
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			// The flag is reread here, but the controls were built for its value at construction,
			// so each branch relies on that layout being the one that was built.
			selectmap = Form1.checkLayer;
			if(!selectmap)
			{
				IPoint spoint;
				ISpatialFilter Sfilter;
				IFeature f = null;
				IFeatureCursor fc = null;
				IFeatureClass fclass = null;
				IFeatureLayer flayer = null;
				string layername;

				spoint = new PointClass();
				spoint.X = e.X;
				spoint.Y = e.Y;
   
				// The filter is the click point in screen coordinates with a 20 pixel buffer, so
				// features within about 20 pixels of the cursor match.
				Sfilter = new SpatialFilterClass();
				Sfilter.Geometry = spoint;
				Sfilter.Buffer = 20;
				Sfilter.QType = QueryType.Pixel;

				f = null;
				fc = null;
				fclass = null;
				flayer = null;

				list = new List<IFeature>();
				if (_layer == null)
				{
					MessageBox.Show("선택된 레이어가 없습니다.\r\n레이어를 선택해 주시고\r\n다시 예상 거리/면적 메뉴를\r\n선택해 주세요.");
				}
				else
				{
					flayer = _layer;
					layername = flayer.Name;
					fclass = (IFeatureClass)flayer.Class;
					fc = fclass.Search(Sfilter);
					fc.Flush();
					// Only the first feature the cursor yields is shown; any others inside the
					// buffer are ignored.
					f = fc.Next();
					if (f == null)
					{
						MessageBox.Show("선택된 객체가 없습니다.");
					}
					else
					{
						_pl.Visible = true;
						// Fields 1 and 2 fill the name and memo boxes, and field 3 is read just
						// below, so the layer needs at least four fields.
						_txtb.Text = f.GetValue(1).ToString();
						_txtb2.Text = f.GetValue(2).ToString();
						string pictName = f.GetValue(3).ToString();
						// Field 3 is loaded as an image file only when its text contains "jpg".
						// The match is a case-sensitive substring test, so "JPG" does not match. A
						// feature without one clears the picture.
						int yes = pictName.IndexOf("jpg");
						// The file is read fully into a MemoryStream first, so the Bitmap does not
						// hold the image file open; GDI+ needs that stream for the Bitmap's
						// lifetime, and it is left undisposed.
						_picb2.Image = yes > -1 ? new System.Drawing.Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(f.GetValue(3).ToString()))) : null;

						IGeometry sgeometry = f.Shape;
						switch (sgeometry.Type)
						{
							case GeometryType.Point:
							IPoint p = (IPoint)sgeometry;
								// A CoordSelect of -1 or less leaves the raw X/Y readout empty;
								// any larger value shows the stored coordinates.
								if( gpsConnect2.CoordSelect > -1)
								{
									_lab4.Text = "X : " + p.X.ToString() +"\r\nY : " + p.Y.ToString();
								}
								else
								{
									_lab4.Text ="";
								}

                            // The converted result lands in CONVERTLAT and CONVERTLON, which are
                            // read right after; this readout is filled whatever CoordSelect is.
                            gpsConnect2.ConvertToWGS(p.X, p.Y, 0);

                            int deg, min;
                            double sec;
                            Deg2DMS(Convert.ToDouble(gpsConnect2.CONVERTLAT), out deg, out min, out sec);
                            
                            string ggg2;

                            // Seconds keep four decimals: 37.123456 gives 37, 7 and 24.4416 from
                            // Deg2DMS and shows as 37º7'24.4416".
                            ggg2 = string.Format("{0:f4}", sec);
							string loc = "위도 : " + deg.ToString() + "º" + min.ToString() + "'" + ggg2 + "\"";

                            Deg2DMS(Convert.ToDouble(gpsConnect2.CONVERTLON), out deg, out min, out sec);
                           
                            ggg2 = string.Format("{0:f4}", sec);
							string loc2 = "경도 : " + deg.ToString() + "º" + min.ToString() + "'" + ggg2 + "\"";
							_lab5.Text = loc +"\r\n"+ loc2;
							break;

							case GeometryType.Polygon:
							double distance2 = 0,distance = 0;
							// With CoordSelect at -1 or less the vertices go through ProjCalculate
							// for the area and through CoordinateSystemClass.Distance for the
							// perimeter; otherwise both use the stored coordinates directly.
							if(gpsConnect2.CoordSelect <= -1)
							{
								IPolygon pgon = (IPolygon)sgeometry;
								// Only part 0 from GetGeometry is measured; any further parts of
								// the polygon are left out of both area and perimeter.
								IPoint[] pts = getPts(pgon.GetGeometry(0));
								NorteZa.Geometry.POINTD[] pt = new NorteZa.Geometry.POINTD[pts.Length];
								for(int i = 0;i < pts.Length;i++)
								{
									double x=0, y=0;
									ProjCalculate(pts[i].X, pts[i].Y, ref x, ref y);
									pt[i].X =  x;
									pt[i].Y =   y;
								}
								GeometryMath gmath = new GeometryMath();
								double ares = gmath.AreaOfPolygon(pt);
								// Abs makes the shown area non-negative whatever sign
								// AreaOfPolygon returns.
								double resAres = (System.Math.Abs(ares));

								string desc = f.GetValue(1).ToString();
								for (int i = 0; i < pts.Length-1;i++)
								{
									distance += NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts[i].X,pts[i].Y,pts[i+1].X,pts[i+1].Y);
								}
								// The closing edge from the last vertex back to the first is
								// added; when the ring already repeats its first point, this edge
								// has zero length.
								distance += NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts[0].X,pts[0].Y,pts[pts.Length-1].X,pts[pts.Length-1].Y);
								string dd1 = "";
								// Unit choice: below 1 the value is multiplied by 100 and shown as
								// cm (0.42 gives 42cm); from 1 up to under 1000 it stays m; from
								// 1000 up it is divided by 1000 as km (1234.567 gives 1.23km after
								// rounding to two places).
								if (distance < 1)
								{
									distance = distance * 100;
									dd1 = "cm";
								}
								else if (distance < 1000 && distance > 0)
								{
									dd1 = "m" ;
								}
								else if (distance > 999)
								{
									distance = distance / 1000;
									dd1 = "km";
								}

								try{_lab5.Text = "둘레 : \r\n" + Math.Round(distance, 2).ToString() + dd1;
									_lab4.Text = "면적 : \r\n" + Math.Round(resAres, 3).ToString() + "㎡";}catch{}
							}
							else
							{
								// Planar branch: vertices are used as stored for the area, and
								// each edge length is sqrt(dx²+dy²), so an edge from (0,0) to
								// (3,4) adds 5.
								IPolygon pgon = (IPolygon)sgeometry;
								IPoint[] pts = getPts(pgon.GetGeometry(0));
								NorteZa.Geometry.POINTD[] pt = new NorteZa.Geometry.POINTD[pts.Length];
								for(int i = 0;i < pts.Length;i++)
								{
									pt[i].X = pts[i].X;
									pt[i].Y = pts[i].Y;

								}
								GeometryMath gmath = new GeometryMath();
								double ares = gmath.AreaOfPolygon(pt);
								double resAres = (System.Math.Abs(ares));

								string desc = f.GetValue(1).ToString();
								for (int i = 0; i < pts.Length-1;i++)
								{
									distance2 += Math.Pow(Math.Pow((pts[i].X - pts[i+1].X),2) + Math.Pow((pts[i].Y - pts[i+1].Y),2),0.5);
								}
								distance2 += Math.Pow(Math.Pow((pts[0].X - pts[pts.Length-1].X),2) + Math.Pow((pts[0].Y - pts[pts.Length-1].Y),2),0.5);
								string dd1 = "";
								if (distance2 < 1)
								{
									distance2 = distance2 * 100;
									dd1 = "cm";
								}
								else if (distance2 < 1000 && distance2 > 0)
								{
									dd1 = "m" ;
								}
								else if (distance2 > 999)
								{
									distance2 = distance2 / 1000;
									dd1 = "km";
								}
								try{_lab5.Text = "둘레 : \r\n" + Math.Round(distance2, 2).ToString() + dd1;
									_lab4.Text = "면적 : \r\n" + Math.Round(resAres, 3).ToString() + "㎡";}catch{}
							}
							break;

							case GeometryType.Polyline:
							string distance1 = "";
							IPolyline pline = (IPolyline)sgeometry;
							// A line's length is the sum of consecutive segments of its first part
							// only; unlike the polygon, no closing edge is added.
							IPoint[] pts2 = getPts(pline.GetGeometry(0));
							distance2 = 0;
							distance = 0;
							// A line has one readout, so the other label is cleared of the last feature's.
							_lab5.Text = "";
							if(gpsConnect2.CoordSelect <= -1)
							{
								for(int i = 0; i < pts2.Length - 1; i++)
								{
									distance +=	NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts2[i].X,pts2[i].Y,pts2[i+1].X,pts2[i+1].Y);
								}

								if (distance < 1)
								{
									distance = distance * 100;
									distance1 = "cm";
								}
								else if (distance < 1000 && distance > 0)
								{
									distance1 = "m" ;
								}
								else if (distance > 999)
								{
									distance = distance / 1000;
									distance1 = "km";
								}
								
								try{_lab4.Text = "길이 : " + Math.Round(distance, 2).ToString() + distance1;}catch{}
							}
							else
							{
								for(int i = 0; i < pts2.Length - 1; i++)
								{
									distance2 +=	Math.Pow(Math.Pow((pts2[i].X - pts2[i+1].X),2) + Math.Pow((pts2[i].Y - pts2[i+1].Y),2),0.5);
								}
								if (distance2 < 1)
								{
									distance2 = distance2 * 100;
									distance1 = "cm";
								}
								else if (distance2 < 1000 && distance2 > 0)
								{
									distance1 = "m" ;
								}
								else if (distance2 > 999)
								{
									distance2 = distance2 / 1000 ;
									distance1 = "km";
								}
								
								try{_lab4.Text = "길이 : " + Math.Round(distance2, 2).ToString() + distance1;}catch{}
							}
							break;
						}

					}
				}
			}
				// 테이블 보기
			else
			{
				// The list view is emptied first, so rows from the previous feature never mix with
				// the new one.
				LV.Items.Clear();
				LV.Columns.Clear();

				IPoint spoint;
				ISpatialFilter Sfilter;
				IFeature f = null;
				IFeatureCursor fc = null;
				IFeatureClass fclass = null;
				IFeatureLayer flayer = null;
				IEnvelope extent = Map.Map.Envelope;
				spoint = new PointClass();
				spoint.X = e.X;
				spoint.Y = e.Y;
   
				Sfilter = new SpatialFilterClass();
				Sfilter.Geometry = spoint;
				// Unlike the detail branch, the buffer here is 30 and QType is not set.
				Sfilter.Buffer = 30;
				f = null;
				fc = null;
				fclass = null;
				flayer = null;

				list = new List<IFeature>();
			   // This branch needs a non-null _layer; a layer of any type other than feature layer
			   // leaves the list empty and the panel as it was.
			   if (_layer.Type == LayerType.FeatureLayer)
					{
						
						flayer = _layer;
						string layername = flayer.Name;
						_pl.Visible = true;
						ColumnHeader chd = new ColumnHeader();
						fclass = (IFeatureClass)_layer.Class;
						fc = fclass.Search(Sfilter);
						fc.Flush();
						f = fc.Next();
						if (f == null)
						{
							MessageBox.Show("선택된 객체가 없습니다.");
							// With no feature the method returns early, after the panel has
							// already been made visible, so it shows an empty list.
							return;
						}
						int width = (450 + 10) / (fclass.Fields.FieldCount);

						LV.View = System.Windows.Forms.View.Details;
						// The two columns are 120 and 330 wide, 450 in all, which fits the
						// 460-wide list view.
						LV.Columns.Add("필드 명", 120, HorizontalAlignment.Center);
						LV.Columns.Add("속성 값", 330, HorizontalAlignment.Center);
						
						// One row per field of the class: the field name, then the first feature's
						// value for it as text.
						for (int i = 0; i < fclass.Fields.FieldCount; i++)
						{
							ListViewItem lvi = new ListViewItem(fclass.Fields.GetField(i).Name);
							string vl = f.GetValue(i).ToString();
							lvi.SubItems.Add(f.GetValue(i).ToString());
                            LV.Items.Add(lvi);
						}
						
						// The readouts of the last feature are cleared; a point leaves them empty.
						_lab4.Text = "";
						_lab5.Text = "";
						IGeometry sgeometry = f.Shape;
						// Only polygons and polylines get readouts here, following the same
						// measurement and unit rules as the detail branch.
						switch (sgeometry.Type)
						{
							case GeometryType.Polygon:
								double distance2 = 0,distance = 0;
								        if(gpsConnect2.CoordSelect <= -1)
										{
											IPolygon pgon = (IPolygon)sgeometry;
											IPoint[] pts = getPts(pgon.GetGeometry(0));
											NorteZa.Geometry.POINTD[] pt = new NorteZa.Geometry.POINTD[pts.Length];
											for(int i = 0;i < pts.Length;i++)
											{
												double x=0, y=0;
												ProjCalculate(pts[i].X, pts[i].Y, ref x, ref y);
												pt[i].X =  x;
												pt[i].Y =   y;
											}
											GeometryMath gmath = new GeometryMath();
											double ares = gmath.AreaOfPolygon(pt);
											double resAres = (System.Math.Abs(ares));

											string desc = f.GetValue(1).ToString();
											for (int i = 0; i < pts.Length-1;i++)
											{
												distance += NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts[i].X,pts[i].Y,pts[i+1].X,pts[i+1].Y);
											}
											distance += NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts[0].X,pts[0].Y,pts[pts.Length-1].X,pts[pts.Length-1].Y);
											string dd1 = "";
											if (distance < 1)
											{
												distance = distance * 100;
												dd1 = "cm";
											}
											else if (distance < 1000 && distance > 0)
											{
												dd1 = "m" ;
											}
											else if (distance > 999)
											{
												distance = distance / 1000;
												dd1 = "km";
											}

											try{_lab5.Text = "둘레 : \r\n" + Math.Round(distance, 2).ToString() + dd1;
												_lab4.Text = "면적 : \r\n" + Math.Round(resAres, 3).ToString() + "㎡";}catch{}
										}
										else
										{
											IPolygon pgon = (IPolygon)sgeometry;
											IPoint[] pts = getPts(pgon.GetGeometry(0));
											NorteZa.Geometry.POINTD[] pt = new NorteZa.Geometry.POINTD[pts.Length];
											for(int i = 0;i < pts.Length;i++)
											{
												pt[i].X = pts[i].X;
												pt[i].Y = pts[i].Y;

											}
											GeometryMath gmath = new GeometryMath();
											double ares = gmath.AreaOfPolygon(pt);
											double resAres = (System.Math.Abs(ares));

											string desc = f.GetValue(1).ToString();
											for (int i = 0; i < pts.Length-1;i++)
											{
												distance2 += Math.Pow(Math.Pow((pts[i].X - pts[i+1].X),2) + Math.Pow((pts[i].Y - pts[i+1].Y),2),0.5);
											}
											distance2 += Math.Pow(Math.Pow((pts[0].X - pts[pts.Length-1].X),2) + Math.Pow((pts[0].Y - pts[pts.Length-1].Y),2),0.5);
											string dd1 = "";
											if (distance2 < 1)
											{
												distance2 = distance2 * 100;
												dd1 = "cm";
											}
											else if (distance2 < 1000 && distance2 > 0)
											{
												dd1 = "m" ;
											}
											else if (distance2 > 999)
											{
												distance2 = distance2 / 1000;
												dd1 = "km";
											}
											try{_lab5.Text = "둘레 : \r\n" + Math.Round(distance2, 2).ToString() + dd1;
												_lab4.Text = "면적 : \r\n" + Math.Round(resAres, 3).ToString() + "㎡";}catch{}
										}
								break;
							case GeometryType.Polyline:
								string distance1 = "";
								IPolyline pline = (IPolyline)sgeometry;
								IPoint[] pts2 = getPts(pline.GetGeometry(0));
								distance2 = 0;
								distance = 0;
								if(gpsConnect2.CoordSelect <= -1)
								{
									for(int i = 0; i < pts2.Length - 1; i++)
									{
										distance +=	NorteZa.CoordinateSystem.CoordinateSystemClass.Distance(pts2[i].X,pts2[i].Y,pts2[i+1].X,pts2[i+1].Y);
									}

									if (distance < 1)
									{
										distance = distance * 100;
										distance1 = "cm";
									}
									else if (distance < 1000 && distance > 0)
									{
										distance1 = "m" ;
									}
									else if (distance > 999)
									{
										distance = distance / 1000;
										distance1 = "km";
									}
									
									try{_lab4.Text = "길이 : " + Math.Round(distance, 2).ToString() + distance1;}catch{}
								}
								else
								{
									for(int i = 0; i < pts2.Length - 1; i++)
									{
										distance2 +=	Math.Pow(Math.Pow((pts2[i].X - pts2[i+1].X),2) + Math.Pow((pts2[i].Y - pts2[i+1].Y),2),0.5);
									}
									if (distance2 < 1)
									{
										distance2 = distance2 * 100;
										distance1 = "cm";
									}
									else if (distance2 < 1000 && distance2 > 0)
									{
										distance1 = "m" ;
									}
									else if (distance2 > 999)
									{
										distance2 = distance2 / 1000 ;
										distance1 = "km";
									}
									
									try{_lab4.Text = "길이 : " + Math.Round(distance2, 2).ToString() + distance1;}catch{}
								}
								break;
						}
					}
			}
				
		}


		/// <summary>
		/// Projects one coordinate pair with a Gauss projection over the KoreanTM system and writes
		/// the result to x and y; both library objects are created and disposed on every call, so
		/// nothing is kept between calls.
		/// </summary>
		internal static void ProjCalculate(double lgt, double ltt, ref double x, ref double y)
		{
			//* T.M Projection Calculator
			ICoordinateSystem csys = new CoordinateSystemClass(CoordinateSystemType.KoreanTM);

			IProjection tm = new Projection_GaussClass(GaussProjectionType.Mid, true);
			
			tm.ProjCal(csys, lgt, ltt , ref x, ref y );

			csys.Dispose();
			tm.Dispose();

		}
		#endregion
		
		#region 이벤트 핸들러 - 사용자정의


		/// <summary>
		/// 닫기버튼 클릭 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void Btn3Click(object sender, System.EventArgs e)
		{
			Map.MapRefresh();

			// Disposing the picture releases the bitmap built in OnMouseDown, and clearing it
			// means the next feature starts with no image.
			if(_picb2.Image != null) _picb2.Image.Dispose();
			_picb2.Image = null;
			_pl.Visible = false;

		}
		/// <summary>
		/// Close handler for the table layout, which has no picture to release.
		/// </summary>
		protected virtual void Btn3Click2(object sender, System.EventArgs e)
		{
			Map.MapRefresh();
			_pl.Visible = false;

		}
		
		
	
		/// <summary>
		/// Takes the close button out of the form's control collection when the tool is updated.
		/// </summary>
		protected override void OnToolUpdated(object sender, System.EventArgs e)
		{
			_frm.Controls.Remove(_bt3);
		}
		/// <summary>
		/// 폴리곤의 각 점의 포인트를 반환한다
		/// </summary>
		/// <param name="geo"></param>
		/// <returns></returns>
		private IPoint[] getPts(IGeometry geo)
		{
			IPointCollection pcol = (IPointCollection)geo;
			// Copies each vertex into an array of PointCount entries, in stored order; the
			// geometry must be castable to IPointCollection, and an empty collection gives an
			// empty array.
			IPoint[] pt = new PointClass[pcol.PointCount];
			for(int i = 0; i < pcol.PointCount; i++)
			{
				pt[i] = new PointClass();
				pt[i] = pcol.GetPoint(i);
			}
			return pt;
		}
		
		#endregion


		private void CreateControls2()
		{
			// Both layouts share the 480 by 534 grey panel and a close button; they differ in
			// which other controls exist and which close handler is wired.
			if(!selectmap)
			{
				_pl = new Panel();
				_bt3 = new Button();
				_txtb = new TextBox();
				_txtb2 = new TextBox();
				_lab = new Label();
				_lab2 = new Label();
				_lab3 = new Label();
				_lab4 = new Label();
				_lab5 = new Label();
				_picb2 = new PictureBox();

				_pl.Width = 480;
				_pl.Height = 534;
				_pl.BackColor = Color.FromArgb(192, 192, 192);
				_pl.Visible = false;

				_frm.Controls.Add(_pl);
				// Child index 0 puts the panel at the top of the form's z-order, so it is drawn
				// above the map once made visible.
				_frm.Controls.SetChildIndex(_pl, 0);
				
				_lab.Location = new Point(6 ,6);
				_lab.Width = 460;
				_lab.Height = 40;
				_lab.Text = "속성정보";

				_pl.Controls.Add(_lab);

				_lab2.Location = new Point(6 ,50);
				_lab2.Width = 100;
				_lab2.Height = 40;
				_lab2.Text = "포인트명";

				_pl.Controls.Add(_lab2);

				_lab3.Location = new Point(6 , 96);
				_lab3.Width = 100;
				_lab3.Height = 40;
				_lab3.Text = "메     모";
				_pl.Controls.Add(_lab3);

				_txtb.Location = new Point(120 ,46);
				_txtb.Width = 340;
				_txtb.Height = 40;
				_txtb.Enabled = false;

				_pl.Controls.Add(_txtb);

				_txtb2.Location = new Point(120 , 92);
				_txtb2.Width = 340;
				_txtb2.Height = 142;
				_txtb2.Enabled = false;

				_pl.Controls.Add(_txtb2);

				_picb2.Location = new Point(40, 160);
				_picb2.Width = 400;
				_picb2.Height = 240;
				// StretchImage scales any picture to the 400 by 240 box regardless of its aspect
				// ratio.
				_picb2.SizeMode = PictureBoxSizeMode.StretchImage;
				_pl.Controls.Add(_picb2);

				_lab4.Location = new Point(6, 460);
				_lab4.Width = 300;
				_lab4.Height = 80;
				_pl.Controls.Add(_lab4);

				// _lab5 sits above _lab4, so the perimeter or latitude/longitude text appears
				// above the area, length or X/Y text.
				_lab5.Location = new Point(6, 400);
				_lab5.Width = 300;
				_lab5.Height = 80;
				_pl.Controls.Add(_lab5);

				_bt3.Text = "닫기";
				_bt3.Location = new Point(320 , 486);
				_bt3.Width = 120;
				_bt3.Height = 40;
				_bt3.Click += new EventHandler(Btn3Click);

				_pl.Controls.Add(_bt3);
			}
			else
			{
				// Table layout: the DataGrid and _lab3 are created but not added to the panel, so
				// only the heading, list view, two labels and close button are shown.
				_pl = new Panel();
				LV = new ListView();
				_lab = new Label();
				DG = new DataGrid();
				_lab3 = new Label();
				_bt3 = new Button();
				_lab4 = new Label();
				_lab5 = new Label();

				_pl.Width = 480;
				_pl.Height = 534;
				_pl.BackColor = Color.FromArgb(192, 192, 192);
				_pl.Visible = false;

				_frm.Controls.Add(_pl);
				_frm.Controls.SetChildIndex(_pl, 0);

				_lab.Location = new Point(6 ,36);
				_lab.Width = 460;
				_lab.Height = 40;
				_lab.Text = "속성정보";

				_pl.Controls.Add(_lab);

				LV.Location = new Point(6, 80);
				LV.Width = 460;
				LV.Height = 300;
				_pl.Controls.Add(LV);

				_lab4.Location = new Point(6, 450);
				_lab4.Width = 300;
				_lab4.Height = 80;
				_pl.Controls.Add(_lab4);

				_lab5.Location = new Point(6, 390);
				_lab5.Width = 300;
				_lab5.Height = 80;
				_pl.Controls.Add(_lab5);

				_bt3.Text = "닫기";
				_bt3.Location = new Point(320 , 460);
				_bt3.Width = 120;
				_bt3.Height = 40;
				_bt3.Click += new EventHandler(Btn3Click2);

				_pl.Controls.Add(_bt3);
			}
		}

		/// <summary>
		/// Splits decimal degrees into whole degrees, whole minutes and fractional seconds by
		/// truncation. The sign is removed first and not returned, so -37.5 and 37.5 both give 37,
		/// 30 and 0.
		/// </summary>
		protected void Deg2DMS(double DecDeg, out int deg, out int min, out double sec)
		{
			deg = 0;
			min = 0;
			sec = 0;

			int a;
			double decDeg = 0;
			double minute = 0 ,second = 0;

			if(DecDeg < 0)
				a = -1;
			else
				a = 1;

			decDeg = DecDeg * a;

			deg = (int)decDeg;

			minute = (decDeg - deg) * 60;
			min = (int)minute;
			second = (minute - min) * 60;
			sec = second;
		}
		/// <summary>
		/// Lists, by field 1, every polygon feature within a 500 pixel buffer of the given screen
		/// point, skipping other geometry types; it uses LV, so it needs the table layout.
		/// </summary>
		public void testM(System.Windows.Forms.MouseEventArgs e)
		{
			LV.Items.Clear();
			LV.Columns.Clear();
			selectmap = Form1.checkLayer;

			IPoint spoint;
			ISpatialFilter Sfilter;
			IFeature f = null;
			IFeatureCursor fc = null;
			IFeatureClass fclass = null;
			IFeatureLayer flayer = null;
			spoint = new PointClass();
			spoint.X = e.X;
			spoint.Y = e.Y;

			Sfilter = new SpatialFilterClass();
			Sfilter.Geometry = spoint;
			_pl.Visible = true;
			Sfilter.Buffer = 500;
			Sfilter.QType = QueryType.Pixel;

			f = null;
			fc = null;
			fclass = null;
			flayer = null;

			
			list = new List<IFeature>();
			if (_layer == null)
			{
				MessageBox.Show("선택된 레이어가 없습니다.\r\n레이어를 선택해 주시고\r\n다시 예상 거리/면적 메뉴를\r\n선택해 주세요.");
			}
			else
			{
				flayer = _layer;
				
				LV.View = System.Windows.Forms.View.Details;
				LV.Columns.Add("필드 명", 120, HorizontalAlignment.Center);
				LV.Columns.Add("속성 값", 330, HorizontalAlignment.Center);

				string layername = flayer.Name;
				fclass = (IFeatureClass)flayer.Class;
				fc = fclass.Search(Sfilter);
				fc.Flush();
				f = fc.Next();
				
				// Unlike OnMouseDown, the cursor is read until Next returns null, so each matching
				// polygon gets its own row.
				while (f != null)
				{
					if (f.Shape.Type == GeometryType.Polygon)
					{
						ListViewItem lvi = new ListViewItem(f.GetValue(1).ToString());
						LV.Items.Add(lvi);
					}
					f = fc.Next();
				}
			}
		}
	}
}
