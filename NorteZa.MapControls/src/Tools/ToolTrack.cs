/*
 * Base class for map tools that track a dragged rectangle. A mouse press records the start pixel,
 * and is refused with a message while the map is refreshing. Each move redraws the map and draws a
 * red rubber-band rectangle from the start to the cursor. On release, the last rectangle is turned
 * into a map envelope and passed to the virtual Stop, or Stop receives null if no rectangle was
 * drawn. Subclasses override Stop, and exceptions in the handlers are shown in message boxes
 * instead of being propagated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NorteZa.Geometry;
using Rectangle = System.Drawing.Rectangle;

namespace NorteZa.MapControls.Tools
{
    public class ToolTrack:ToolClass
    {
        internal protected int StaX;
        internal protected int StaY;
        private Boolean isMouseDown;//鼠标的状态
        /// <summary>
        /// Holds the last drawn Rectangle, boxed. It is null when no drawing move has happened
        /// since the press, so a plain click reaches Stop with null.
        /// </summary>
        private object DrawObj;      //创建的矩型

        public ToolTrack()
        {
            try
            {
                this.isMouseDown = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // While the map is still refreshing the press is refused, but the start point is
                // still recorded.
                if (Map.IsMapRefresh)
                {
                    isMouseDown = false;
                    MessageBox.Show("Loading...");
                }
                else
                {
                    isMouseDown = true;
                    DrawObj = null;
                }
                StaX = e.X;
                StaY = e.Y;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves that keep the start X draw nothing, so a purely vertical drag leaves
                // DrawObj null and ends as Stop(null).
                if (this.isMouseDown && StaX != e.X)
                {
                    // Redrawing the map first wipes the previous rubber band before the new one is
                    // drawn.
                    Map.MapRefresh(0, 0);
                    this.DrawObj = this.DrawRectangle(e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.isMouseDown)
                {
                    if (this.DrawObj != null)
                    {
                        // The boxed Rectangle is unboxed and converted to a map envelope.
                        Stop(GetEnvelope((Rectangle)DrawObj), e.X, e.Y);
                    }
                    else
                    {
                        Stop(null, e.X, e.Y);
                    }
                    isMouseDown = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        protected override void OnToolUpdated(object sender, EventArgs e)
        {
            
        }

        protected virtual void Stop(IGeometry geo, int x, int y) 
        { 

 

        }
        /// <summary>
        /// 创建追踪矩型
        /// </summary>
        /// <param name="x">当前X</param>
        /// <param name="y">当前Y</param>
        /// <returns> 返回一个矩型</returns>
        private Rectangle DrawRectangle(int x, int y)
        {
            Rectangle rect = new Rectangle();
            try
            {
                // Width and height go negative when the drag runs up or left. Dragging from
                // (100,80) to (60,50) gives Rectangle(100,80,-40,-30); GetEnvelope sorts the
                // corners afterwards.
                rect = new Rectangle(StaX, StaY, x - StaX, y - StaY);
                this.Map.DrawRectangle(new Pen(Color.Red, 1), rect);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return rect;
        }

        /// <summary>
        /// 得到矩型的ENVELOPE
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        private IEnvelope GetEnvelope(Rectangle rect)
        {
            IEnvelope env = null;
            try
            {
                // Both screen corners are converted and then compared axis by axis, so MinX ≤ MaxX
                // and MinY ≤ MaxY hold whatever the drag direction. For corners at map Y 500 and
                // 300, MinY becomes 300.
                IPoint min = Map.PointToMapPoint(rect.X, rect.Y);
                IPoint max = Map.PointToMapPoint(rect.X + rect.Width, rect.Y + rect.Height);
                env = new EnvelopeClass();
                if (min.X < max.X)
                {
                    env.MinX = min.X;
                    env.MaxX = max.X;
                }
                else
                {
                    env.MinX = max.X;
                    env.MaxX = min.X;
                }
                if (min.Y < max.Y)
                {
                    env.MinY = min.Y;
                    env.MaxY = max.Y;
                }
                else
                {
                    env.MinY = max.Y;
                    env.MaxY = min.Y;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // If a conversion throws, this returns null or a partly filled envelope after the
            // message box.
            return env;
        }
    }
}
