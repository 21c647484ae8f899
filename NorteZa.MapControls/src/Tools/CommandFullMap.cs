/*
 * A click sets the map's envelope to its full envelope, then calls MapRefresh so the control
 * redraws at that extent.
 */
namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// 全图显示
	/// </summary>
	public class	CommandFullMap : CommandClass
	{
		protected internal override void OnClick()
		{
			NorteZa.Carto.Map map = base.Map.Map;
			map.Envelope = (map.FullEnvelope);
			this.Map.MapRefresh();
		}
	}
}
