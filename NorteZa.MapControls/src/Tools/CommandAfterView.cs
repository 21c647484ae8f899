namespace NorteZa.MapControls.Tools
{
	/// <summary>
	/// Summary description for CommandAfterView.
	/// </summary>
	public class CommandAfterView : CommandClass
	{
        /// <summary>
        /// Needs Map, which ICommand.OnCreate sets before any click.
        /// </summary>
        protected internal override void OnClick()
        {
            Map.AfterView();
        }

		public CommandAfterView()
		{
		}
	}
}
