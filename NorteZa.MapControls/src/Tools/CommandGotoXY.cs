/*
 * Recentres the map on a point typed into a modal FrmXY, keeping the current envelope's width and
 * height, then refreshes.
 */
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools.Frm;


namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// Summary description for CommandGotoXY.
	/// </summary>
    public class CommandGotoXY : CommandClass
    {
        protected internal override void OnClick()
        {
            NorteZa.Carto.Map map = Map.Map;
            
            FrmXY frmxy = new FrmXY();
            frmxy.ShowDialog();
            double x = frmxy.X;
            double y = frmxy.Y;
            // FrmXY leaves X and Y at 0 unless valid input was accepted, so (0,0) is taken as no
            // input.
            if ((x == 0) && (y == 0))
                return;
            double W = map.Envelope.MaxX - map.Envelope.MinX;
            double H = map.Envelope.MaxY - map.Envelope.MinY;
            IEnvelope newenv = new EnvelopeClass();
            // Half-span in map units: with W 400 and Width 800, (400/800)*(800/2) = 200, so MinX =
            // x-200 and MaxX = x+200.
            newenv.MinX = x - W / Map.Size.Width * (Map.Size.Width / 2);
            newenv.MaxX = x + W / Map.Size.Width * (Map.Size.Width / 2);
            newenv.MinY = y - H / Map.Size.Height * (Map.Size.Height / 2);
            newenv.MaxY = y + H / Map.Size.Height * (Map.Size.Height / 2);
            map.Envelope = newenv;
            Map.MapRefresh();
        }
    }
}
