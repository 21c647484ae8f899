/*
 * Zoom-out tool: the dragged rectangle's center becomes the new map center, and the scale grows by
 * the inverse of the rectangle's share of the current extent width, so a smaller rectangle zooms
 * out further. An optional positive scale caps the result.
 */
using System;
using NorteZa.Geometry;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa;

namespace NorteZa.MapControls.Tools
{
    public class ToolZoomOut:ToolTrack
    {
        //缩小限制比例尺
        private double _scale; //最大比例尺无限制
        /// <summary>
        /// A positive value is a ceiling on the resulting MapScale; 0 from the parameterless
        /// constructor leaves it uncapped.
        /// </summary>
        public ToolZoomOut(double scale)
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

        public ToolZoomOut()
        {
            try
            {
                _scale = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 缩小功能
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
                // A zero-width rectangle is ignored, which also keeps the division below from
                // dividing by zero.
                if (rect.MinX == rect.MaxX)
                {
                    return;
                }
                IPoint point = new PointClass();
                point.X = (rect.MaxX + rect.MinX) / 2;
                point.Y = (rect.MaxY + rect.MinY) / 2;
                double width = (rect.MaxX - rect.MinX) / (Map.Map.Envelope.MaxX - Map.Map.Envelope.MinX);
                // A rectangle 200 wide in an extent 1000 wide gives 0.2, so a scale of 50000
                // becomes 250000, lowered to _scale if that is smaller.
                double scale = Map.Map.MapScale / width;
                if (_scale > 0 && scale > _scale)
                {
                    scale = _scale;
                }
                // The center is moved before the scale is applied, then the map is redrawn.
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
