/*
 * Draws a circular dial into an off-screen bitmap and copies that bitmap onto the panel whenever
 * it paints. Each CreateBuffer overload reads the current Width and Height, replaces the bitmap,
 * and draws the following: a circle, two perpendicular diameters and a thick needle, all turned by
 * the negated velocityBearing in radians, plus a one-letter label near the needle tip. The
 * three-argument overload also draws a red triangle rotated by deg. OnPaint only blits the stored
 * bitmap, and CreateBuffer triggers no repaint itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NaviControl
{
    public class NaviPanel : Panel
    {
        //Constants
        private const int VERT_MARGIN = 1;

        //Attributes
        private Bitmap bufferBmp;
        /// <summary>
        /// Recomputed on every CreateBuffer call from the current size. Setting centre.Y to radius
        /// + 1 keeps the dial's top edge at y = 1, whatever the height.
        /// </summary>
        private Point centre;
        private int radius;

        //Temporary variables for Arrow Calculation
        private double rotp1ArrowX;
        /// <summary>
        /// Rotated triangle vertices in panel pixels, overwritten on each three-argument
        /// CreateBuffer call.
        /// </summary>
        private double rotp1ArrowY;
        private double rotp2ArrowX;
        private double rotp2ArrowY;
        private double rotp3ArrowX;
        private double rotp3ArrowY;

        private System.ComponentModel.IContainer components = null;

        #region Attributes
        //Attributes
        private double p1ArrowX = 0;
        /// <summary>
        /// Triangle vertices relative to the centre, in pixels: the tip is 30 above it, and the
        /// base sits 18 below and spans 24 wide.
        /// </summary>
        private double p1ArrowY = -30;
        private double p2ArrowX = -12;
        private double p2ArrowY = 18;
        private double p3ArrowX = 12;
        private double p3ArrowY = 18;
        #endregion

        #region Constructor
        public NaviPanel()
        {
            InitializeComponent();

            // Gives OnPaint a bitmap at the construction-time size before the first CreateBuffer
            // call.
            bufferBmp = new Bitmap(this.Width, this.Height);
            centre = new Point();
        }
        #endregion

        /// <summary>
        /// When disposing, releases the component container and the current buffer bitmap before
        /// the base panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (bufferBmp != null))
            {
                bufferBmp.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Example for a 100x80 panel: radius = min(96, 76) / 2 = 38 and centre = (50, 39). With
        /// bearing 0, the needle runs from (50, 40) up to (50, 14), and the horizontal diameter
        /// spans x 12 to 88 at y 40.
        /// </summary>
        internal void CreateBuffer(double velocityBearing)
        {
            centre.X = this.Width / 2;
            radius = Math.Min (this.Width - 4, this.Height - 4) / 2;
            centre.Y = radius + 1;

            // The new bitmap is assigned before the old one is disposed, so the field never refers
            // to a disposed bitmap.
            Bitmap oldBmp = this.bufferBmp;
            this.bufferBmp = new Bitmap(this.Width, this.Height);
            if (oldBmp != null)
                oldBmp.Dispose();
            Graphics g = Graphics.FromImage(this.bufferBmp);

            //Draw background
            g.Clear(Color.White);


            //Create pen
            Pen pen = new Pen(Color.Black);

            //Calculate Values
            double sin = Math.Sin(-velocityBearing);
            // The angle is negated, so positive bearings turn the dial counterclockwise on screen.
            // At bearing π/2, sin = -1 and cos = 0, so the needle end lands at x = centre.X -
            // (radius - 12), pointing left.
            double cos = Math.Cos(-velocityBearing);

            //Draw the Circle
            g.DrawEllipse(pen, this.centre.X - radius, 1, radius * 2, radius * 2);

            //Draw Lines
            g.DrawLine(pen, this.centre.X, this.centre.Y + 1, 
                (int)(centre.X - (radius * sin)), 
                (int)(centre.Y + (radius * cos)) + 1);

            // This diameter stays perpendicular to the half-line drawn before it. At bearing 0 it
            // is horizontal.
            g.DrawLine(pen, (int)(centre.X - (radius * cos)), 
                (int)(centre.Y - (radius * sin)) + 1,
                (int)(centre.X + (radius * cos)), 
                (int)(centre.Y + (radius * sin)) + 1);

            pen.Width = 3;
            // The needle is shortened by 12 pixels so it stops short of the label.
            g.DrawLine(pen, centre.X, centre.Y + 1,
                (int)(centre.X + ((radius - 12) * sin)), 
                (int)(centre.Y - ((radius - 12) * cos)) + 1);

            // Draw the label
            using (Font font = new Font("Arial", 10, FontStyle.Bold))
            {
                Brush brush = new SolidBrush(Color.Black);
                // The letter sits radius - 8 along the needle direction. The -3 and -10 offsets
                // move the glyph's top-left corner so the letter lands roughly on that point.
                g.DrawString("N", font, brush,
                        (float)(centre.X + (radius - 8) * sin) - 3,
                        (float)(centre.Y - (radius - 8) * cos - 10 + 1));
            }
        }

        /// <summary>
        /// naviStyle chooses the label "N" or "H". After the dial is drawn, the red triangle is
        /// rotated by deg about the centre.
        /// </summary>
        internal void CreateBuffer(double deg, double velocityBearing, bool naviStyle)
        {
            centre.X = this.Width / 2;
            radius = Math.Min(this.Width - 4, this.Height - 4) / 2;
            centre.Y = radius + 1;
            
            Bitmap oldBmp = this.bufferBmp;
            this.bufferBmp = new Bitmap(this.Width, this.Height);
            if (oldBmp != null)
                oldBmp.Dispose();
            Graphics g = Graphics.FromImage(this.bufferBmp);

            //Draw background
            g.Clear(Color.White);

            //Create pen
            Pen pen = new Pen(Color.Black);

            //Calculate Values
            double sin = Math.Sin(-velocityBearing);
            double cos = Math.Cos(-velocityBearing);

            //Draw the Circle
            g.DrawEllipse(pen, this.centre.X - radius, 1, radius * 2, radius * 2);

            //Draw Lines
            g.DrawLine(pen, this.centre.X, this.centre.Y + 1,
                (int)(centre.X - (radius * sin)),
                (int)(centre.Y + (radius * cos)) + 1);

            g.DrawLine(pen, (int)(centre.X - (radius * cos)),
                (int)(centre.Y - (radius * sin)) + 1,
                (int)(centre.X + (radius * cos)),
                (int)(centre.Y + (radius * sin)) + 1);

            pen.Width = 3;
            g.DrawLine(pen, centre.X, centre.Y + 1,
                (int)(centre.X + ((radius - 12) * sin)),
                (int)(centre.Y - ((radius - 12) * cos)) + 1);                

            //Draw the label
            if (naviStyle)
                using (Font font = new Font("Arial", 10, FontStyle.Bold))
                {
                    Brush brush = new SolidBrush(Color.Black);
                    g.DrawString("N", font, brush,
                            (float)(centre.X + (radius - 8) * sin) - 3,
                            (float)(centre.Y - (radius - 8) * cos - 10 + 1));
                }
            else
                if (!naviStyle)
                    using (Font font = new Font("Arial", 10, FontStyle.Bold))
                    {
                        Brush brush = new SolidBrush(Color.Black);
                        g.DrawString("H", font, brush,
                                (float)(centre.X + (radius - 8) * sin) - 3,
                                (float)(centre.Y - (radius - 8) * cos - 10 + 1));
                    } 

            //Calculate Individual Arrow sides
            pen.Width = 2;
            pen.Color = Color.Red;

            // Example with deg = 0 and centre (50, 39): the vertices come out as (50, 9), (62, 57)
            // and (38, 57). The tip points up, and the base is mirrored left to right.
            rotp1ArrowX = centre.X - p1ArrowX * Math.Cos(deg) - p1ArrowY * Math.Sin(deg);
            rotp1ArrowY = centre.Y + p1ArrowX * Math.Sin(deg) + p1ArrowY * Math.Cos(deg);

            rotp2ArrowX = centre.X - p2ArrowX * Math.Cos(deg) - p2ArrowY * Math.Sin(deg);
            rotp2ArrowY = centre.Y + (-1) * p2ArrowX * Math.Sin(deg) + p2ArrowY * Math.Cos(deg);

            rotp3ArrowX = centre.X - p3ArrowX * Math.Cos(deg) - p3ArrowY * Math.Sin(deg);
            rotp3ArrowY = centre.Y + (-1) * p3ArrowX * Math.Sin(deg) + p3ArrowY * Math.Cos(deg);

            //Draw the Arrow
            g.DrawLine(pen, (int)rotp1ArrowX, (int)rotp1ArrowY,
                            (int)rotp2ArrowX, (int)rotp2ArrowY);
            g.DrawLine(pen, (int)rotp2ArrowX, (int)rotp2ArrowY,
                            (int)rotp3ArrowX, (int)rotp3ArrowY);
            g.DrawLine(pen, (int)rotp3ArrowX, (int)rotp3ArrowY,
                            (int)rotp1ArrowX, (int)rotp1ArrowY);
            
        }       

        /// <summary>
        /// Draws the stored bitmap at the origin without redrawing it. The visible dial changes
        /// only after CreateBuffer runs and the panel repaints.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //draw buffer
            e.Graphics.DrawImage(bufferBmp, 0, 0);

            base.OnPaint(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
    }
}
