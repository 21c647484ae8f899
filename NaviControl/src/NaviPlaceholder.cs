/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace NaviControl
{
	public class NaviPlaceholder
	{
		public NaviPlaceholder()
		{
		}
	}
}
