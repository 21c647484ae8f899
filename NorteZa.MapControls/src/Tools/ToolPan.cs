/*
 * Pans the map by dragging. Mouse down records the press point, each move while pressed redraws
 * through Map.MapRefresh with the pixel offset from that point, and mouse up converts the final
 * offset into map units, shifts the envelope and does a full refresh. The press and offset fields
 * are shared across the three handlers, and each handler shows any exception in a message box
 * instead of passing it on.
 */
using System;
using NorteZa.Geometry;


namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// Summary description for ToolPan.
	/// </summary>
	public class ToolPan : ToolClass
	{
        private System.Drawing.Point staPT;  
        private int stax, stay;
        private int oldx, oldy;
        private bool isMouseDown;
        private int x,y;

		public ToolPan()
		{
            try
            {
                stax = 0;
                stay = 0;
                oldx = 0;
                oldy = 0;
                isMouseDown = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
		}

        protected override void OnToolCreate(MapControl Map)
        {
            try
            {
                base.OnToolCreate(Map);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                staPT.X = e.X;
                staPT.Y = e.Y;
                stax = e.X;
                stay = e.Y;
                // oldx and oldy are zeroed on mouse up, so after a completed drag this subtracts
                // nothing and the start equals the press point.
                stax -= oldx;
                stay -= oldy;
                // Cleared so a press and release with no move shifts the envelope by zero.
                x = 0;
                y = 0;
                isMouseDown = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (isMouseDown)
                {
                    // Pressing at (100,100) and moving to (130,90) gives x=30 and y=-10.
                    x = e.X - stax;
                    y = e.Y - stay;
                    Map.MapRefresh(x, y);

                    oldx = x;
                    oldy = y;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (isMouseDown == true)
                {
                    stax = 0;
                    stay = 0;
                    oldx = 0;
                    oldy = 0;
                    double MapW = Map.Map.Envelope.MaxX - Map.Map.Envelope.MinX;
                    double MapH = Map.Map.Envelope.MaxY - Map.Map.Envelope.MinY;
                    IEnvelope newenv = new EnvelopeClass();
                    // With MapW 1000 and Width 500, each pixel is 2 map units: x=30 lowers MinX
                    // and MaxX by 60, and y=-10 lowers MinY and MaxY by 20.
                    newenv.MinX = Map.Map.Envelope.MinX - MapW / Map.Size.Width * x;
                    newenv.MaxX = Map.Map.Envelope.MaxX - MapW / Map.Size.Width * x;
                    newenv.MinY = Map.Map.Envelope.MinY + MapW / Map.Size.Width * y;
                    newenv.MaxY = Map.Map.Envelope.MaxY + MapW / Map.Size.Width * y;
                    Map.Map.Envelope = newenv;
                    Map.MapRefresh();
                    isMouseDown = false;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
	}
}
