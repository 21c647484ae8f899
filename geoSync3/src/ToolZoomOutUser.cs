/*
 * Zoom-out tool that repaints a given label each time the base tool finishes handling a mouse
 * release.
 */
using System.Windows.Forms;
using NorteZa.MapControls.Tools;

namespace geoSync3
{
    public class ToolZoomOutUser : ToolZoomOut    
    {
        Label _labDistanceScale;
        public ToolZoomOutUser(Label labDistanceScale)
        {
            _labDistanceScale = labDistanceScale;
        }
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
        }

        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            // When no map is attached, the label is not repainted.
            if (Map.Map == null) return;
            this._labDistanceScale.Refresh();
        }
    }
}
