/*
 * Maps an AxisType to the matching Unity Input Manager axis name, and returns an empty string for
 * any other value.
 */
namespace EvtaRio.Library
{
	public class AxisName
	{
		public const string HORIZONTAL = "Horizontal";
		public const string VERTICAL = "Vertical";

		public AxisName () {}

		public static string GetAxisName(AxisType pAxis)
		{
			switch(pAxis)
			{
			case AxisType.HORIZONTAL:
				return HORIZONTAL;
			case AxisType.VERTICAL:
				return VERTICAL;
			default:
				return string.Empty;
			}
		}
	}
}
