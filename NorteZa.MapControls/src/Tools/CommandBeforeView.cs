/*
 * A click calls BeforeView on the command's map control.
 */
namespace NorteZa.MapControls.Tools
{
	public class	CommandBeforeView : CommandClass
	{
		protected internal override void OnClick()
		{
			Map.BeforeView();
		}
	}
}
