/*
 * Measures a running distance along points clicked on the map. The first click sets the start, and
 * each later click draws a red segment from the previous point. Its length in map units is added
 * to a total that is kept for the tool's lifetime, rounded to two decimals and written in blue
 * with an "m" suffix at the click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NorteZa.MapControls;

namespace NorteZa.MapControls.Tools{
    public class ToolDistance : ToolClass
    {
        private Point pt1 = new Point();
        private Point pt2 = new Point();
        private double Distance;
        public ToolDistance()
        { 
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            NorteZa.Carto.Map  map=Map.Map ;
            // Pixel (0,0) doubles as "not set", so a click exactly at the origin is treated as no
            // point.
            if (pt1.X == 0 && pt1.Y == 0)
            {
                pt1.X = e.X;
                pt1.Y = e.Y;
            }
            else
            {
                if (pt2.X == 0 && pt2.Y == 0)
                {
                    pt2.X = e.X;
                    pt2.Y = e.Y;

                }
                else
                {
                    // After two points, each click shifts pt2 into pt1, so segments chain end to
                    // end.
                    pt1.X = pt2.X;
                    pt1.Y = pt2.Y;
                    pt2.X = e.X;
                    pt2.Y = e.Y;
                }
                Map.DrawLine(new Pen(Color.Red), pt1, pt2);
                double temp = 0;
                // Uses Map.Distance when the map has no Pro set, otherwise plain Euclidean
                // distance between the converted coordinates.
                if (Map.Map.Pro == null)
                {
                    temp = map.Distance(Map.PointToMapPoint(pt1.X, pt1.Y),
                                              Map.PointToMapPoint(pt2.X, pt2.Y));
                }
                else
                {
                    double x1 = Map.PointToMapPoint(pt1.X, pt1.Y).X;
                    double y1 = Map.PointToMapPoint(pt1.X, pt1.Y).Y;
                    double x2 = Map.PointToMapPoint(pt2.X, pt2.Y).X;
                    double y2 = Map.PointToMapPoint(pt2.X, pt2.Y).Y;
                    temp = Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));
                }
                Distance = Distance + temp;
                // The total itself is rounded each time, e.g. 3.456 becomes 3.46, and adding 1.2
                // then gives 4.66.
                Distance = Math.Round(Distance, 2);
                Brush anyBrush = new SolidBrush(Color.Blue);
                Map.DrawString(Distance.ToString() + "m",
                               new Font("Arial", 10, FontStyle.Regular),
                               anyBrush,
                               e.X, e.Y);
            }
        }
    }
}
