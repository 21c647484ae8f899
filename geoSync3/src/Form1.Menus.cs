/*
 * Handles the main form's menu and toolbar clicks. Each handler either runs a modal dialog
 * (waypoint manager, GPS setup, coordinate system, offset) and copies its results into form
 * fields, or installs a new map tool as mapControl1.CurTool and sets button images and Enabled
 * flags to match. Navigation state lives in shared fields (nav_sw, start_navi, nav_X, nav_Y,
 * nav_point, NaviCheck, navistyle), written here and by Map_Search2 and read by the overlay
 * drawing in mapControl1_AfterMapRefresh. The survey pause handlers toggle gps_pause together with
 * gpsConnect.PauseFeature and start or stop the basic thread. GetDeg2 and GetHeadUpDegree turn map
 * coordinates into angles in degrees.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;


//My custom Imports
using NorteZa.MapControls;
using NorteZa.MapControls.Tools;
using NorteZa.Carto;
using NorteZa.Geometry;

namespace geoSync3
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Opens the waypoint manager on the current nav_point list. CHECKNAVI and CHECKNAVIGATION
        /// are copied back whether the dialog was confirmed or not. The point list and the
        /// navigation flags change only through the branches below.
        /// </summary>
        private void SearchPoint_Manger_Click(object sender, System.EventArgs e)
        {
            NaviControl.WayPointManager way_manager = new NaviControl.WayPointManager(nav_point);
            way_manager.CHECKNAVI = NaviCheck;
            way_manager.ShowDialog();
            NaviCheck = way_manager.CHECKNAVI;
            navistyle = way_manager.CHECKNAVIGATION;

            if (way_manager.CheckOK)
            {
                string s_det = way_manager.DATA;
                nav_point = way_manager.LISTSAVE;
                if (way_manager.USENAVI)
                {
                    string det = way_manager.DATA;
                    char[] cat1 = { ',' };
                    string[] array1 = det.Split(cat1);

                    if (array1[1] == "True")
                    {
                        start_navi = true;
                        nav_sw = true;
                        nav_X = Convert.ToDouble(array1[2]);
                        nav_Y = Convert.ToDouble(array1[3]);
                    }
                    else if (array1[1] == "False")
                    {
                       
                        // Fields 2 to 4 and 5 to 7 are degree, minute and second triples. They are
                        // converted to decimal degrees and then projected on a connection of its
                        // own, so the receiver's current position in gpsConnect stays as it is.
                        double det1 = gpsConnect.DMS2WGS(Convert.ToDouble(array1[2]), Convert.ToDouble(array1[3]), Convert.ToDouble(array1[4]));
                        double det2 = gpsConnect.DMS2WGS(Convert.ToDouble(array1[5]), Convert.ToDouble(array1[6]), Convert.ToDouble(array1[7]));
                        geoGPS.GPSConnection target = new geoGPS.GPSConnection(1.1);
                        // The third argument, 0, is passed as the height. Only the resulting
                        // DLocalX and DLocalY are read back.
                        target.ConvertXYZ(det1, det2, 0);
                        nav_X = target.DLocalX;
                        nav_Y = target.DLocalY;
                        start_navi = true;
                        nav_sw = true;
                    }
                    nav_point = way_manager.LISTSAVE;
                }
                else
                {
                    // Navigation was switched off in the dialog, so both flags are cleared and the
                    // map is refreshed to match the cleared state.
                    nav_sw = false;
                    start_navi = false;
                    nav_point = way_manager.LISTSAVE;
                    mapControl1.MapRefreshNoRePaint();
                }
            }
            else
            {
                // The dialog was cancelled. Edits to the point list are still kept, but only when
                // navigation is off. Any exception in this step is swallowed.
                try
                {
                    if (way_manager.USENAVI == false)
                    {
                        nav_sw = false;
                        start_navi = false;
                        nav_point = way_manager.LISTSAVE;
                        mapControl1.MapRefreshNoRePaint();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 기능초기화
        /// </summary>
		private void Normal_Pointer_Click(object sender, System.EventArgs e)
		{
			// Resets aa2 and installs the plain pointer tool. When MAPR is set, it also greys out
			// and disables the zoom, move, memo, object-information and quick-mark controls and
			// the matching menu items.
			aa2=0;
			 
			Normal_Mouse();
			if(MAPR)
			{
				Zoom_Out_Quick.Image=geoSync3.Properties.Resources.zoomout_off;
				Zoom_In_Quick.Image=geoSync3.Properties.Resources.zoomin_off;
                Zoom_Out_Quick.Enabled=false;
                Zoom_In_Quick.Enabled=false;
                GridView.Enabled = false;
                View_Move.Image=geoSync3.Properties.Resources.move_off;
                View_Move.Enabled=false;
				Quick_Memo.Image=geoSync3.Properties.Resources.memo_off;
				Quick_Memo.Enabled=false;
				Quick_Cam.Image=geoSync3.Properties.Resources.ObjectInformation_off;
				Quick_Cam.Enabled=false;
				Full_ZoomIn.Enabled=false;
				Full_ZoomOut.Enabled=false;
				View_ZoomIn.Enabled=false;
				View_ZoomOut.Enabled=false;
				Select_Feature_Information_M.Enabled=false;
				Shape_Select.Enabled=false;
				Quick_quick_mark.Image=geoSync3.Properties.Resources.quickstart_off;
				Quick_quick_mark.Enabled=false;
			}
		}

        /// <summary>
        /// 마우스 기능 초기화
        /// </summary>
        private void Normal_Mouse()
		{
            // Resets every tool button to its released image and marks the pointer as pressed. On
            // each call it creates a fresh NormalPointer and calls OnCreate on it before making it
            // the current tool.
            View_Move.Image = geoSync3.Properties.Resources.move;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor_down;
            mouse_state.Image = geoSync3.Properties.Resources.mouse_cursor;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo;
            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
            
			
			tool1=new NormalPointer(mapControl1,gpsConnect,datwnd);
			tool1.OnCreate(mapControl1);
			mapControl1.CurTool=tool1;
		}

		private void Sky_Plot_Click(object sender, System.EventArgs e)
		{
			gpsConnect.SkyPlot();
		}

		private void Quick_Memo_Click(object sender, System.EventArgs e)
		{
			// mouse_state and Quick_Memo are set again after the tool is installed, so the memo
			// button ends up showing its plain image, not memo_down.
			mouse_state.Image = geoSync3.Properties.Resources.mouse_memo;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo_down;
			
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            View_Move.Image = geoSync3.Properties.Resources.move;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
            // The layer chosen in the combo box is cast explicitly to IFeatureLayer. A selected
            // layer of another type throws InvalidCastException here.
            ITool Tool_gun_syup = new Memo(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), mapControl1, gpsConnect, datwnd);



			Tool_gun_syup.OnCreate(mapControl1);
			mapControl1.CurTool = Tool_gun_syup;


            mouse_state.Image = geoSync3.Properties.Resources.mouse_memo;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo;

			
			// Each new memo tool starts counting feature names from zero again.
			feat_name_count=0;
		}

		private void GPSSET_Click(object sender, System.EventArgs e)
		{
			// The device name is taken before the settings dialog opens. The satellite status
			// delegate is rebuilt only when SetGPS changes the device.
			string device_b=gpsConnect.DEVICES;

			
			gpsConnect.SetGPS();
			if(device_b!=gpsConnect.DEVICES)//gps변경시 버상 셋팅
			{
                datwnd_sat = new sat_datwnd(update_satStatus);
			}
		}

		/// <summary>
		/// Runs the coordinate system dialog. The map label and scale change only when CoordSelect
		/// differs from the last value seen in checkcoordi.
		/// </summary>
		private void coordinate_Click(object sender, System.EventArgs e)
		{
			gpsConnect.SetCoordinate();
			int coor=gpsConnect.CoordSelect;
			
			if(checkcoordi==coor)
			{
				;
			}
			else
			{
				// checkcoordi is updated before the try block. If the refresh below fails, picking
				// the same system again does nothing.
				checkcoordi=coor;
				// A CoordSelect above -1 takes the TM branch with scale 0.0625. Otherwise the
				// WGS84 branch runs, where the "Latitude/Longitude" system name shows a short
				// label.
				if(gpsConnect.CoordSelect>-1)//TM
				{
					try
					{
						coord="좌표계:"+gpsConnect.SYSTEMNAME+","+gpsConnect.ZONENAME;

                        mapControl1.Map.MapScale = 0.0625;
						mapControl1.MapRefresh();
						

					}
					catch
					{
					}
				}
				else//WGS84
				{
					try
					{
                        if (gpsConnect.SYSTEMNAME == "Latitude/Longitude") { coord = "좌표계:WGS84"; }
                        else { coord = "좌표계:" + gpsConnect.SYSTEMNAME + "," + gpsConnect.ZONENAME; }
						mapControl1.Map.MapScale = 6.87492e-06;
                        mapControl1.MapRefresh();
						
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Each Information handler sets datwnd_type to its own code before calling
		/// DatWnd_ADD_REMOVE: GPS 1, attribute 2, offset 3, navigation 4, machine 5, WGS84 6, TM 7.
		/// The code must be set before the call.
		/// </summary>
		private void Information_WGS84_Click(object sender, System.EventArgs e)
        {
            datwnd_type = 6;
            DatWnd_ADD_REMOVE();
        }

		private void Information_TM_Click(object sender, System.EventArgs e)
		{
			datwnd_type=7;
			DatWnd_ADD_REMOVE();
		}

		private void Information_GPS_Click(object sender, System.EventArgs e)
		{
			datwnd_type=1;
			DatWnd_ADD_REMOVE();
		}

		private void Attribute_Information_Click(object sender, System.EventArgs e)
		{
			datwnd_type=2;
			DatWnd_ADD_REMOVE();
		}

		private void Information_OffSet_Click(object sender, System.EventArgs e)
		{
			datwnd_type=3;
			DatWnd_ADD_REMOVE();

		}

		private void Information_Navigation_Click(object sender, System.EventArgs e)
		{
			datwnd_type=4;
			DatWnd_ADD_REMOVE();
		}

		private void Information_Machine_Click(object sender, System.EventArgs e)
		{
			datwnd_type=5;
			DatWnd_ADD_REMOVE();
		}

		/// <summary>
		/// Both branches call PauseFeature, so the same call pauses and resumes in gpsConnect while
		/// gps_pause records which state is current. Pausing starts the basic thread and resuming
		/// stops it.
		/// </summary>
		private void Pause()
		{
			if(!gps_pause)
			{
				gpsConnect.PauseFeature();
				gps_pause=true;
				BasicThread_Start();
			}
			else
			{
				gpsConnect.PauseFeature();
				gps_pause=false;
				BasicThread_Stop();
			}
		}

		/// <summary>
		/// The toolbar version of Pause. While paused, memo entry is allowed and the stop controls
		/// are disabled. Resuming reverses this and sets Survey_State back to fea_1.
		/// </summary>
		private void Quick_Pause_Survey_Click(object sender, System.EventArgs e)
		{
			if(!gps_pause)
			{
				gpsConnect.PauseFeature();
				gps_pause=true;
                Quick_Start_Survey.Image = geoSync3.Properties.Resources.start_off;
                Quick_Pause_Survey.Image = geoSync3.Properties.Resources.pause_down;
                Quick_Stop_Survey.Image = geoSync3.Properties.Resources.stop_off;
                Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start_off;
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
				Survey_Stop.Enabled=false;
				Quick_Memo.Enabled=true;
				Quick_Stop_Survey.Enabled=false;
                Survey_State.Image = geoSync3.Properties.Resources.fea_2;
				BasicThread_Start();
				
			}
			else
			{
				gpsConnect.PauseFeature();
                Quick_Start_Survey.Image = geoSync3.Properties.Resources.start_down;
                Quick_Pause_Survey.Image = geoSync3.Properties.Resources.pause;
                Quick_Stop_Survey.Image = geoSync3.Properties.Resources.stop;
                Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start_off;
                Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
                Quick_Memo.Enabled = false;
				Quick_Stop_Survey.Enabled=true;
				Survey_Stop.Enabled=true;
				gps_pause=false;

				// The first resume after a continue request sets datastart and locks the satellite
				// button and project removal. continueCheck is cleared, so this happens only once.
				if(continueCheck)
				{
					continueCheck=false;
					datastart=true;
                    
					Sattellite.Enabled=false;
					Sattellite.Image=geoSync3.Properties.Resources.sattellite_off;

					// Only the connect control that matches the current connection state
					// (gps_start) is disabled.
					if(gps_start)
					{
						GPS_DisConnect.Enabled=false;
					}
					else
					{
						Gps_Connect.Enabled=false;
					}
					ProjectRemove.Enabled=false;
				}
                Survey_State.Image = geoSync3.Properties.Resources.fea_1;
				BasicThread_Stop();
			}
		}

		private void Sattellite_Click_Menu_State()
		{
			// Button state after the satellite connects: the sky plot and settings open, connect
			// is disabled and disconnect is enabled.
			Sattellite.Image=geoSync3.Properties.Resources.sattellite_down;
			Sky_Plot.Enabled=true;
			Setting.Enabled=true;
			Gps_Connect.Enabled=false;
			GPS_DisConnect.Enabled=true;
			Quick_quick_mark.Enabled=true;
		}

		private void NewProject_Click_State()
		{
            // Enables the survey start, memo, background map, offset and picture controls once a
            // project exists.
            Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart;
            Quick_Start_Survey.Image = geoSync3.Properties.Resources.start;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo;

            Quick_Memo.Enabled = true;

			BackMapOpen.Enabled=true;
			Quick_Start_Survey.Enabled=true;
			Survey_Start.Enabled=true;
			Offset_Set.Enabled=true;
			Take_Picture.Enabled=true;
		}

		private void LayerAdd_State()
		{
            // Enables every map, survey and measuring control once a layer has been added. The
            // image assignments come first, so each control shows its released image as it becomes
            // enabled.
            Quick_Start_Survey.Image = geoSync3.Properties.Resources.start;
            Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start;
            Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart;
            Quick_Memo.Image = geoSync3.Properties.Resources.memo;
            Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            Zoom_Out_Quick.Image = geoSync3.Properties.Resources.zoomout;
            View_Move.Image = geoSync3.Properties.Resources.move;
            Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
            Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;

            Select_Feature_Information_M.Enabled = true;
            Quick_Continue_Start.Enabled = true;
            Quick_quick_mark.Enabled = true;
            Quick_Memo.Enabled = true;
            Zoom_In_Quick.Enabled = true;
            Zoom_Out_Quick.Enabled = true;
            View_Move.Enabled = true;
            Normal_Pointer.Enabled = true;
            Quick_Cam.Enabled = true;

			continue_feature.Enabled=true;
			Layer_Remove.Enabled=true;
			Layer_Setting.Enabled=true;

			Offset_Set.Enabled=true;
			
			Survey_Start.Enabled=true;
			Shape_Select.Enabled=true;
			VIEW_CENTER_GPS.Enabled=true;
			VIEW_CENTER_USER.Enabled=true;
			View_ZoomIn.Enabled=true;
			View_ZoomOut.Enabled=true;
			Full_ZoomIn.Enabled=true;
			Full_ZoomOut.Enabled=true;


			Distance.Enabled=true;
			Area_Calculator.Enabled=true;
            Navigation.Enabled = true;
		}

        /// <summary>
        /// Called after a target has been found by attribute while nav_sw is set. It reopens the
        /// waypoint manager with that point passed in as "name,style,X,Y" under the found name
        /// (way_point_name), then clears nav_sw so the dialog opens only once for each pick.
        /// </summary>
        public void Map_Search2(MapControl mapControl_b)
        {
            if (nav_sw)
            {
                // The target's style and coordinates come from fields set when it was found, with
                // the found name in front.
                string s = way_point_name + "," + nav_style_XY + "," + nav_X + "," + nav_Y;
                NaviControl.WayPointManager way_manager = new NaviControl.WayPointManager(nav_point,s);
                way_manager.CHECKNAVI = NaviCheck;
                way_manager.ShowDialog();
              
                NaviCheck = way_manager.CHECKNAVI;
                nav_point = way_manager.LISTSAVE;
                navistyle = way_manager.CHECKNAVIGATION;
                if (way_manager.USENAVI)
                {
                    start_navi = true;
                    nav_point = way_manager.LISTSAVE;
                }
                else
                {
                    start_navi = false;
                    nav_point = way_manager.LISTSAVE;
                    // The refresh goes to the map control passed in by the caller, not to
                    // mapControl1.
                    mapControl_b.MapRefreshNoRePaint();
                }
                nav_sw = false;
            }

        }

		private void Offset_Set_Click(object sender, System.EventArgs e)
		{
			// Runs the offset dialog and copies USEOFFSET into offset_mode. In point mode, the
			// after-refresh drawing uses offset_mode to decide whether to mark the current GPS
			// position.
			gpsConnect.OffSet();
			
				if(gpsConnect.OFFSETLASER)
				{
					;
				}
				else
				{
					;
				}

			if(gpsConnect.USEOFFSET)
			{
				offset_mode=true;
			}
			else
			{
				offset_mode=false;
			}
			int aa;
			
		}

		/// <summary>
		/// Returns the bearing in degrees of (x,y) as seen from (xs,ys), measured clockwise from
		/// the +Y axis. fir sorts the offset into nine cases: 0 to 3 are the quadrants, 4 means the
		/// two points coincide, and 5 to 8 lie on an axis.
		/// </summary>
		private double GetDeg2(double x,double y,double xs,double ys)
		{
			int fir=0;
			double gsrd=0, gnrdng=0;
			double tg=0;
			gnrdng=y-ys;
			gsrd=x-xs;
													
			// The tests use exact floating-point equality. A tiny nonzero offset therefore goes to
			// a quadrant case, not an axis case.
			if((gnrdng==0)&&(gsrd==0))
			{
				fir=4;
			}
			else if((gnrdng==0)&&(gsrd>0))
			{
				fir=5; 
			}
			else if((gnrdng==0)&&(gsrd<0))
			{
				fir=6;
			}
			else if((gsrd==0)&&(gnrdng>0))
			{
				fir=7;
			} 
			else if((gsrd==0)&&(gnrdng<0))
			{
				fir=8;
			}
			else if((gnrdng>0)&&(gsrd>0))
			{
				fir=0;
			}
			else if((gnrdng<0)&&(gsrd>0))
			{
				fir=1;
			}
			else if((gnrdng<0)&&(gsrd<0))
			{
				fir=2;
				 
			}
			else if((gnrdng>0)&&(gsrd<0))
			{
				fir=3;
			}
			// Only the quadrant cases divide, and in those gsrd is nonzero, so the division never
			// has a zero divisor.
			if(fir<4)
			{
				tg=Math.Abs(gnrdng/gsrd);
				tg=Rad2Deg(Math.Atan(tg));
			}
			// Worked example with tg = 45: dx 1, dy 1 gives 45; dx 1, dy -1 gives 135; dx -1, dy
			// -1 gives 225; dx -1, dy 1 gives 315. Coincident points give the sentinel -9999.
			switch(fir)
			{
				case 0:
					return 90-tg;					
				case 1:
					return 90+tg;
				case 2:
					return (270-tg);
				case 3:
					return(270+tg);
				case 4:
					return -9999;
				case 5:
					return 90;
				case 6:
					return 270;
				case 7:
					return 0;
				case 8:
					return 180;
				default:
					return -9999;
			}			
		}

		//a=거리1,b=거리2,c=거리3
		//cos값이 (a^2+b^2-c^2)/2ab 이런식으로 나온다.
		//fa=acos(cos)
		private double GetHeadUpDegree(double now_locationX,double now_locationY,double pre_locationX,double pre_locationY,double nav_locationX,double nav_locationY)
		{
			// navi_count runs 1, 2, …, 10 and then jumps to 16, because reaching 10 sets it to 15
			// before the increment. After that it only grows and never returns to 10.
			if(navi_count==10)
			{
				navi_count=15;
			}
			navi_count++;
			
			// a, b and c are the sides of the triangle formed by the previous point, the current
			// location and the target. a and c use the pre_pointX/pre_pointY fields, while the
			// cross product below uses the pre_location parameters.
			double a =Math.Pow(Math.Pow((pre_pointX-now_locationX),2)+Math.Pow((pre_pointY-now_locationY),2),0.5);
			double b = Math.Pow(Math.Pow((nav_locationX-now_locationX),2)+Math.Pow((nav_locationY-now_locationY),2),0.5);
			double c =Math.Pow(Math.Pow((pre_pointX-nav_locationX),2)+Math.Pow((pre_pointY-nav_locationY),2),0.5);

			// Scaling all three sides by 1000 cancels out in the cosine ratio, so the angle stays
			// the same.
			a = a*1000;
			b = b*1000;
			c = c*1000;

			// Law of cosines for the angle at the current location. If a or b is zero (0/0), or
			// rounding pushes the ratio outside -1 to 1, Acos returns NaN.
			double pre_cos_ss = (Math.Pow((a),2)+Math.Pow((b),2)-Math.Pow((c),2))/(2*a*b);

			double pre_angle1 = Math.Acos(pre_cos_ss);
			// The constant is 180/π, which converts radians to degrees.
			pre_angle1 = pre_angle1 * 57.295779513082321;

			double pre_y_z;
			// Z component of the cross product of (target − now) and (previous − now). Its sign
			// says which side of the travel line the target lies on.
			pre_y_z = (nav_locationX - now_locationX)*(pre_locationY - now_locationY)-(nav_locationY - now_locationY)*( pre_locationX - now_locationX);
			double head_angle=0;

			// Worked example: with a 30-degree angle, a non-negative cross product gives 210 and a
			// negative one gives 150.
			if(pre_y_z>=0.0000)
				head_angle = (180+pre_angle1);

			else if(pre_y_z <0.0000)
				head_angle = (180-pre_angle1);

			// A NaN angle is replaced by the last good heading stored in pre_angle. If pre_y_z
			// itself is NaN, neither branch above runs, and 0 is both stored and returned.
			if(head_angle.ToString()!="NaN")
				pre_angle=head_angle;
			else if(head_angle.ToString()=="NaN")
				head_angle=pre_angle;

			return head_angle;
		}

		private void Antenna_Hight_Click(object sender, System.EventArgs e)
		{
			/*안테나 높이 조정함*/
			gpsConnect.AttennaSetting();
		}

		private void layerselect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}

        private void mapControl1_AfterMapRefresh(MapEventArgs e)
        {
            // Overlay for the feature being surveyed. shpstyle 0 draws the collected points, 1
            // draws a polyline and 2 draws a polygon.
            if (shpstyle_draw == true)
            {
                Point draw_screen_xy;
                Brush brush_black = new SolidBrush(Color.YellowGreen);
                if (shpstyle == 0)
                {
                    // Each collected point is drawn, shifted by offset_X and offset_Y, as a 7×7
                    // red square spanning -3 to +3 pixels around its screen position. A point
                    // whose drawing fails is skipped.
                    for (int is_not = 0; is_not < draw_point_point.Count; is_not++)
                    {
                        try
                        {
                            draw_screen_xy = mapControl1.MapToScreen(draw_point_point[is_not].X + offset_X, draw_point_point[is_not].Y + offset_Y);
                            mapControl1.DrawPoint(new Pen(Color.Red), new SolidBrush(Color.Red), new Rectangle((draw_screen_xy.X - 3), (draw_screen_xy.Y - 3), 7, 7));
                            // The aqua marker for the current GPS position sits inside the loop.
                            // It is drawn once per collected point, and not at all when the list
                            // is empty.
                            if (offset_mode == true)
                            {
                                draw_screen_xy = mapControl1.MapToScreen(gpsConnect.DLocalX+offset_X, gpsConnect.DLocalY+offset_Y);
                                mapControl1.DrawPoint(new Pen(Color.Red), new SolidBrush(Color.Aqua), new Rectangle((draw_screen_xy.X - 3), (draw_screen_xy.Y - 3), 7, 7));
                            }
                        }
                        catch
                        {
                        }
                    }
                    
                    // start_th is set only after the point-mode overlay has been drawn.
                    start_th = true;
                }
                else if (shpstyle == 1)
                {
                    debug_count2++;

                    // Line and polygon modes subtract line_offset from the last collected point,
                    // while point mode adds its offset. The 30×30 location image is centred by
                    // shifting it 15 pixels on each axis.
                    draw_screen_xy = mapControl1.MapToScreen(ptColl.GetPoint(ptColl.PointCount - 1).X- line_offset_X, ptColl.GetPoint(ptColl.PointCount - 1).Y- line_offset_Y);
                    mapControl1.DrawImage(locationimage, draw_screen_xy.X - (30 / 2), draw_screen_xy.Y - (30 / 2), (30), (30), Color.White);

                    mapControl1.DrawLine(new Pen(Color.Red), pts);
                }

                else if (shpstyle == 2)
                {
                    draw_screen_xy = mapControl1.MapToScreen(ptColl.GetPoint(ptColl.PointCount - 1).X - line_offset_X, ptColl.GetPoint(ptColl.PointCount - 1).Y - line_offset_Y);
                    mapControl1.DrawImage(locationimage, draw_screen_xy.X - (30 / 2), draw_screen_xy.Y - (30 / 2), (30), (30), Color.White);

                    // Despite its name, brush_black holds a YellowGreen fill, used only for the
                    // polygon.
                    mapControl1.DrawPolygon(new Pen(Color.Red), brush_black, pts);
                }
            }

            // The navigation and click overlays are drawn after every refresh, whether or not a
            // feature is being drawn. The scale bar appears only when view_scale is set.
            navigation_draw2();


            click_draw();

            if (view_scale == true)
                View_Scale();
        }

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
		
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
		
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			Form2 fom=new Form2();
			fom.ShowDialog();
		}

		private void Quick_Cam_Click(object sender, System.EventArgs e)
		{
			// checkLayer is false for layers whose name contains "_point", "_polyline" or
			// "_polygon", and true otherwise. The selection tool is then bound to that layer.
			IFeatureLayer f=(IFeatureLayer)layerControlForCombox1.GetLayer();
			if(f==null)
				MessageBox.Show("레이어를 선택해 주세요");
			else
			{
				if(f.Name.IndexOf("_point")!=-1 || f.Name.IndexOf("_polyline")!=-1 || f.Name.IndexOf("_polygon")!=-1)
				{
					checkLayer = false;
				}
				else
				{
					checkLayer = true;
				}

				ITool Tool_gun_syup=new Select_Feature_Information(mapControl1,this,(IFeatureLayer)layerControlForCombox1.GetLayer(),gpsConnect);
				Tool_gun_syup.OnCreate(mapControl1);
				mapControl1.CurTool = Tool_gun_syup;
                View_Move.Image = geoSync3.Properties.Resources.move;
                Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
                // mouse_state is assigned several times, and the last assignment wins. Point, line
                // and polygon layers get their own cursor image; any other geometry type keeps
                // mouse_zoomin.
                mouse_state.Image = geoSync3.Properties.Resources.mouse_move;
                Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
                mouse_state.Image = geoSync3.Properties.Resources.mouse_zoomin;
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation_down;
                switch (f.GeometryType)
                {
                    case GeometryType.Point:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_point_locate;
                        break;

                    case GeometryType.Polyline:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_length;
                        break;

                    case GeometryType.Polygon:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_area;
                        break;
                }
                

			}
		}

		

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
            BasicThread_Stop();
		}

        /// <summary>
        /// Repeats the steps of Quick_Cam_Click for the menu entry. Any change to one of them needs
        /// the same change in the other.
        /// </summary>
        private void Select_Feature_Information_M_Click(object sender, System.EventArgs e)
        {
            IFeatureLayer f = (IFeatureLayer)layerControlForCombox1.GetLayer();
            if (f == null)
                MessageBox.Show("레이어를 선택해 주세요");
            else
            {

                if (f.Name.IndexOf("_point") != -1 || f.Name.IndexOf("_polyline") != -1 || f.Name.IndexOf("_polygon") != -1)
                {
                    checkLayer = false;
                }
                else
                {
                    checkLayer = true;
                }

                ITool Tool_gun_syup = new Select_Feature_Information(mapControl1, this, (IFeatureLayer)layerControlForCombox1.GetLayer(), gpsConnect);
                Tool_gun_syup.OnCreate(mapControl1);
                mapControl1.CurTool = Tool_gun_syup;
                View_Move.Image = geoSync3.Properties.Resources.move;
                Normal_Pointer.Image = geoSync3.Properties.Resources.cursor;
                mouse_state.Image = geoSync3.Properties.Resources.mouse_move;
                Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
                mouse_state.Image = geoSync3.Properties.Resources.mouse_zoomin;
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation_down;
                switch (f.GeometryType)
                {
                    case GeometryType.Point:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_point_locate;
                        break;

                    case GeometryType.Polyline:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_length;
                        break;

                    case GeometryType.Polygon:
                        mouse_state.Image = geoSync3.Properties.Resources.mouse_measure_area;
                        break;
                }


            }
        }

        /// <summary>
        /// 현장촬영
        /// </summary>
        private void Take_Picture_Click(object sender, System.EventArgs e)
        {
            // Toggles picture mode on run_cameramode. When no layer is selected, only a message is
            // shown, but CAMERACHECK has already been set to true.
            if (this.run_cameramode == false)
            {
                this.CAMERACHECK = true;


                if ((IFeatureLayer)layerControlForCombox1.GetLayer() == null)
                {
                    MessageBox.Show("선택된 레이어가 없습니다.\r\n레이어를 선택해 주시고 다시 버튼을 눌러주세요.");
                    
                }
                else
                {
                    // The satellite connection is made before the picture tool is installed.
                    Sattellite_Connect();
                    
                    ITool tool = new PictureView(this, (IFeatureLayer)layerControlForCombox1.GetLayer(), project_filename);
                    tool.OnCreate(this.mapControl1);
                    this.mapControl1.CurTool = tool;
                    // The worker thread is started only after the modal message box closes, so the
                    // tool is already active when its callback runs.
                    gpscon = new Thread(tempgpsconnect);
                    MessageBox.Show("사진촬영 할 객체를 선택하세요.\n사진촬영을 취소 하고 싶으신 경우\n취소버튼을 눌러주세요");
                    gpscon.Start();
                    Take_Picture.Text = "사진촬영 정지";
                    Sattellite.Image = geoSync3.Properties.Resources.sattellite_off;
                    Quick_Start_Survey.Image = geoSync3.Properties.Resources.start_off;
                    Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start_off;
                    Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart_off;
                    Quick_Memo.Image = geoSync3.Properties.Resources.memo_off;
                    Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation_off;
                    View_Move.Image = geoSync3.Properties.Resources.move_off;

                    // Disables every control that could start a survey, change the project or
                    // layer, or switch tools while pictures are being taken.
                    Sattellite.Enabled = false;
                    Quick_Start_Survey.Enabled = false;
                    Quick_Continue_Start.Enabled = false;
                    Quick_quick_mark.Enabled = false;
                    Quick_Memo.Enabled = false;
                    Quick_Cam.Enabled = false;
                    continue_feature.Enabled = false;
                    Survey_Start.Enabled = false;
                    Gps_Connect.Enabled = false;
                    ProjectRemove.Enabled = false;
                    Project_Load.Enabled = false;
                    Create_Project.Enabled = false;
                    Layer_Remove.Enabled = false;
                    BackMapOpen.Enabled = false;
                    Navigation.Enabled = false;
                    Select_Feature_Information_M.Enabled = false;
                    Distance.Enabled = false;
                    Area_Calculator.Enabled = false;
                    menuItem3.Enabled = false;
                    menuItem4.Enabled = false;
                    menuItem2.Enabled = false;
                    View_Move.Enabled = false;
                    Zoom_In_Quick.Enabled = false;
                    Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin_off;
                    GridView.Enabled = false;
                    MapRotation.Enabled = false;
                    MapClear.Enabled = false;
                    

                    this.run_cameramode = true;
                    camcomplete = false;
                }
            }
            else if (this.run_cameramode == true)
            {
                // Stopping picture mode sets camcomplete and re-enables the same controls that the
                // start branch disabled, restoring their images.
                this.CAMERACHECK = false;
                camcomplete = true;
                this.run_cameramode = false;
                Take_Picture.Text = "사진촬영 시작";
                Sattellite.Image = geoSync3.Properties.Resources.sattellite_down;
                Quick_Start_Survey.Image = geoSync3.Properties.Resources.start;
                Quick_Continue_Start.Image = geoSync3.Properties.Resources.continue_start;
                Quick_quick_mark.Image = geoSync3.Properties.Resources.quickstart;
                Quick_Memo.Image = geoSync3.Properties.Resources.memo;
                Quick_Cam.Image = geoSync3.Properties.Resources.ObjectInformation;
                View_Move.Image = geoSync3.Properties.Resources.move;
                Sattellite.Enabled = true;
                Quick_Start_Survey.Enabled = true;
                Quick_Continue_Start.Enabled = true;
                Quick_quick_mark.Enabled = true;
                Quick_Memo.Enabled = true;
                Quick_Cam.Enabled = true;
                continue_feature.Enabled = true;
                Survey_Start.Enabled = true;
                Gps_Connect.Enabled = true;
                ProjectRemove.Enabled = true;
                Project_Load.Enabled = true;
                Create_Project.Enabled = true;
                Layer_Remove.Enabled = true;
                BackMapOpen.Enabled = true;
                Navigation.Enabled = true;
                Select_Feature_Information_M.Enabled = true;
                Distance.Enabled = true;
                Area_Calculator.Enabled = true;
                menuItem3.Enabled = true;
                menuItem4.Enabled = true;
                menuItem2.Enabled = true;
                View_Move.Enabled = true;
                GridView.Enabled = true;
                MapRotation.Enabled = true;
                MapClear.Enabled = true;
                Zoom_In_Quick.Enabled = true;
                Zoom_In_Quick.Image = geoSync3.Properties.Resources.zoomin;
            }
        }

        /// <summary>
        /// Runs on the gpscon thread. Invoke runs test on the form's UI thread and blocks until it
        /// returns, so this thread exists only to make that one call.
        /// </summary>
        private void tempgpsconnect()
        {
            gpsconnectt gt = new gpsconnectt(test);
            Invoke(gt);
        }
	}
}
