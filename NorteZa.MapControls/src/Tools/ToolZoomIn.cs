/*
 * Zoom-in tool: the rectangle dragged through ToolTrack becomes the new map center, and the scale
 * shrinks by the ratio of the rectangle's width to the current extent width. An optional positive
 * scale acts as the smallest scale allowed.
 */
using System;
using NorteZa.Geometry;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa;

namespace NorteZa.MapControls.Tools
{
    public class ToolZoomIn:ToolTrack
    {
        //固定比例尺
        private double _scale;
        /// <summary>
        /// A positive value is a floor on the resulting MapScale; the parameterless constructor
        /// uses 0, meaning no floor.
        /// </summary>
        public ToolZoomIn(double scale)
        {
            try
            {
                this._scale = scale;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public ToolZoomIn()
        {
            try
            {
                _scale=0;//比例尺无限小
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 放大功能
        /// </summary>
        /// <param name="geo"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        protected override void Stop(IGeometry geo, int x, int y)
        {
            try
            {

                if (geo == null)
                {
                    return;
                }
                IEnvelope rect = (IEnvelope)geo;
                // A zero-width rectangle is ignored so the scale is never set to zero.
                if (rect.MinX == rect.MaxX)
                {
                    return;
                }
                IPoint point = new PointClass();
                point.X = (rect.MaxX + rect.MinX)/2;
                point.Y = (rect.MaxY + rect.MinY)/2;
                // A rectangle 200 map units wide in an extent 1000 wide gives 0.2, so a scale of
                // 50000 becomes 10000, raised to _scale if that is larger.
                double width=(rect.MaxX-rect.MinX)/(Map.Map.Envelope.MaxX-Map.Map.Envelope.MinX);
                double scale = Map.Map.MapScale*width;
                if (_scale > 0 && scale < _scale)
                {
                    scale = _scale;
                }
                // The center of the rectangle is set before the new scale, then the map is
                // redrawn.
                Map.Map.CenterAt = point;
                Map.Map.MapScale = scale;

                Map.MapRefresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
